/*
 * On start, gives every Button under this object, including inactive ones, the same color
 * transitions and fade time taken from the shared values on UIManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGroupComponent : MonoBehaviour
{
    void Start()
    {
        GetComponentsInChildren<Button>(true).ToList().ForEach((b) =>
        {
            b.colors = new ColorBlock()
            {
                normalColor = UIManager.Normal,
                highlightedColor = UIManager.Hover,
                disabledColor = UIManager.Disabled,
                pressedColor = UIManager.Click,
                selectedColor = UIManager.Selected,
                colorMultiplier = 1.0f,
                fadeDuration = UIManager.FadeTime,
            };
        });
    }
}
