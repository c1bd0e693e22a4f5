/*
 * Makes a sprite a clickable map location. Hovering shows a translated tooltip and swaps in an
 * outline material, and a click fires OnClick only when the current time of day is allowed. Start
 * must run before any pointer event, because it caches the renderer and both materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MapTriggerComponent : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public List<TimeOfDay> ValidEntryTimes = new List<TimeOfDay>();
    public string ToolTipText;
    public UnityEvent OnClick;
    private SpriteRenderer spriteRenderer;
    private Material original;
    private Material outline;

    public void OnPointerClick(PointerEventData eventData)
    {
        // An empty ValidEntryTimes list means the location is open at every time of day.
        if (this.ValidEntryTimes.Count == 0 || this.ValidEntryTimes.Contains(GameManager.GameData.DateData.TimeOfDay))
        {
            // Clears the tooltip and outline before the click handlers run.
            this.OnPointerExit(eventData);
            OnClick?.Invoke();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        string tooltip = this.ToolTipText;

        if (this.ValidEntryTimes.Count > 0 &&
            !this.ValidEntryTimes.Contains(GameManager.GameData.DateData.TimeOfDay))
        {
            // The [closed] tag is added before TextReplacer runs, so it is translated along with
            // the rest.
            tooltip += "\n([closed])";
        }

        tooltip = TextReplacer.Replace(tooltip);

        ToolTip.Show(tooltip);
        this.spriteRenderer.material = this.outline;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ToolTip.Hide();
        this.spriteRenderer.material = this.original;
    }

    private void Start()
    {
        this.spriteRenderer = this.GetComponent<SpriteRenderer>();
        this.original = this.spriteRenderer.material;
        this.outline = Resources.Load<Material>("WhiteOutline");

        if (this.ToolTipText == string.Empty)
        {
            this.ToolTipText = this.name;
        }
    }
}
