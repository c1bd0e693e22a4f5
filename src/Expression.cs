/*
 * A face made of brow, eyes and mouth prefabs. Set copies each one into the instance's Expression
 * child and puts it on the expression sorting layer. The eyes copy is kept so that SetBlinking can
 * hand it to BlinkingScript as the open-eye object, so Set must run before SetBlinking.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class Expression
{
    public GameObject Brow;
    public GameObject Eyes;
    public GameObject Mouth;

    public bool CanBlink;

    GameObject browCopy;
    GameObject eyesCopy;
    GameObject mouthCopy;

    public void Set(GameObject instance)
    {
        // If there is no Expression child, Find returns null and SetParent(null) leaves the parts
        // at the scene root.
        Transform expressionTransform = instance.transform.Find("Expression");

        browCopy = UnityEngine.Object.Instantiate(Brow);
        browCopy.transform.SetParent(expressionTransform);
        browCopy.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;

        eyesCopy = UnityEngine.Object.Instantiate(Eyes);
        eyesCopy.transform.SetParent(expressionTransform);
        eyesCopy.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;

        mouthCopy = UnityEngine.Object.Instantiate(Mouth);
        mouthCopy.transform.SetParent(expressionTransform);
        mouthCopy.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;
    }

    public void SetBlinking(Character character, BlinkingScript script)
    {
        script.Initalize(character, eyesCopy);
    }
}
