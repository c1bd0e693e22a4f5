/*
 * Holds inspector-set UI colors and a fade time in a single instance that persists across scene
 * loads, read through static properties. Awake keeps the first registered instance and destroys
 * any later duplicate's GameObject. The properties read that instance, so they need an Awake to
 * have run first.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    private static UIManager instance;

    [SerializeField]
    private Color hover;
    [SerializeField]
    private Color click;
    [SerializeField]
    private Color normal;
    [SerializeField]
    private Color selected;
    [SerializeField]
    private Color disabled;
    [SerializeField]
    private float fadeTime;

    public static Color Hover { get { return instance.hover; } }
    public static Color Click { get { return instance.click; } }
    public static Color Normal { get { return instance.normal; } }
    public static Color Selected { get { return instance.selected; } }
    public static Color Disabled { get { return instance.disabled; } }
    public static float FadeTime { get { return instance.fadeTime; } }

    private void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(this.gameObject);
            // Returning here skips DontDestroyOnLoad for the duplicate being destroyed.
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
