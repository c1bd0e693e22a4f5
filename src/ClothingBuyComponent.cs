/*
 * A shop variant of the clothing handler that always shows the outline material and puts the price
 * in the tooltip. On click it fills the shared dialog and opens it, with BuyClothing as the
 * confirm action.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothingBuyComponent : ClothingComponent
{
    public Action<object> BuyClothing;

    public override void Initalize(Outfit o, Clothing c)
    {
        base.Initalize(o, c);
        spriteRenderer.material = outlineMat;
        toolTipText = $"[{c.Name.ToLower()}] - [$]{c.CostToBuy}";
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        string text = $"[buy] [{clothing.Name.ToLower()}] - [$]{clothing.CostToBuy}?";
        DialogBox.SetConfirmButtonText("[buy]");
        DialogBox.SetCancelButtonText("[cancel]");
        DialogBox.SetTextBoxText(text);
        DialogBox.Object = clothing;
        DialogBox.Confirm = BuyClothing;
        DialogBox.Show();
    }
}
