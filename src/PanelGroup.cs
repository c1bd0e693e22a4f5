/*
 * Drives a set of tab buttons and their panels. Buttons register through AddButton and forward
 * their pointer events here. Hover and selection are shown by tweening each button's colour.
 * Selecting a tab activates only the panel whose list index equals that button's sibling index and
 * raises TabChanged with it. Start reads the colours from UIManager and selects the First button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PanelGroup : MonoBehaviour
{
    public PanelTabButton First;

    Color hoverColor, selectedColor, defaultColor;

    public List<PanelTabButton> PanelTabButtons = new List<PanelTabButton>();
    public List<GameObject> Panels;
    PanelTabButton selectedTab;
    /// <summary>
    /// The fade duration is read from UIManager on every access.
    /// </summary>
    private float fadeTime { get { return UIManager.FadeTime; } }

    public event Action<GameObject> TabChanged;

    public void AddButton(PanelTabButton button)
    {
        PanelTabButtons.Add(button);
    }

    public void OnTabEnter(PanelTabButton button)
    {
        RectTransform rect = button.GetComponent<RectTransform>();
        // Stops any colour tween already running on this tab before the reset and the new hover
        // tween begin.
        LeanTween.cancel(rect);
        ResetTabs();
        if (button != selectedTab)
        {
            LeanTween.color(rect, hoverColor, fadeTime);
        }
    }

    public void OnTabLeave(PanelTabButton button)
    {
        ResetTabs();
    }

    public void OnTabSelected(PanelTabButton button)
    {
        selectedTab = button;
        ResetTabs();
        LeanTween.color(button.GetComponent<RectTransform>(), selectedColor, fadeTime);
        // The panel is chosen by the button's position among its hierarchy siblings, not its place
        // in the list, so the third child shows Panels[2].
        int tabIndex = button.transform.GetSiblingIndex();
        for (int i = 0; i < Panels.Count; i++)
        {
            if (i == tabIndex)
            {
                Panels[i].SetActive(true);
                TabChanged?.Invoke(Panels[i]);
            }
            else
            {
                Panels[i].SetActive(false);
            }
        }
    }

    private void Start()
    {
        hoverColor = UIManager.Hover;
        selectedColor = UIManager.Selected;
        defaultColor = UIManager.Disabled;
        // Throws if First was never registered through AddButton.
        OnTabSelected(PanelTabButtons.First(b => First == b));
    }

    void ResetTabs()
    {
        foreach (PanelTabButton button in PanelTabButtons)
        {
            // The selected tab is skipped so it keeps its selected colour.
            if (selectedTab != button)
            {
                RectTransform rect = button.GetComponent<RectTransform>();
                LeanTween.cancel(rect);
                LeanTween.color(rect, defaultColor, fadeTime);
            }
        }
    }
}
