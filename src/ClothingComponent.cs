/*
 * Adds pointer handling to a clothing item's sprite copy. A click toggles the item in its outfit,
 * hovering shows a tooltip, and UpdateSprite shows whether the item is worn by swapping between
 * the outline and default materials. Initalize must run first, since it sets every field these
 * read.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothingComponent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    protected Clothing clothing;
    protected Outfit outfit;
    protected Material defaultMat;
    protected Material outlineMat;
    protected SpriteRenderer spriteRenderer;
    protected string toolTipText;

    public virtual void Initalize(Outfit o, Clothing c)
    {
        outfit = o;
        clothing = c;
        toolTipText = $"[{clothing.Name.ToLower()}]";
        spriteRenderer = GetComponent<SpriteRenderer>();
        outlineMat = Resources.Load<Material>("WhiteOutline");
        // Each component creates its own default material instead of sharing one.
        defaultMat = new Material(Shader.Find("Sprites/Default"));
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (clothing.IsEnabled)
        {
            // The outfit changes the state, and the material changes only when UpdateSprite is
            // called later.
            outfit.Disable(clothing);
        }
        else
        {
            outfit.Enable(clothing);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ToolTip.Show(toolTipText);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ToolTip.Hide();
    }

    public void UpdateSprite()
    {
        if (clothing.IsEnabled)
        {
            spriteRenderer.material = outlineMat;
        }
        else
        {
            spriteRenderer.material = defaultMat;
        }
    }
}
