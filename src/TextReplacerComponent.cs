using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Rewrites bracketed keys in every child TextMeshProUGUI through TextReplacer, on start, enable,
/// visibility and language change.
/// </summary>
public class TextReplacerComponent : MonoBehaviour
{
    /// <summary>
    /// When true, the first text seen with a '[' is kept per box so a later language can be applied
    /// to the key rather than to already replaced text.
    /// </summary>
    public bool LogOriginalText = true;
    private Dictionary<int, string> originalText;

    /// <summary>
    /// Process the TextBoxes and a listener for language change.
    /// The language change will call ProcessTextBoxes but AWake is not called a second time.
    /// </summary>
    private void Start()
    {
        // Start, not Awake, builds the cache, so OnEnable's earlier call is skipped until the
        // dictionary exists.
        OptionsMenuManager.OnLanguageChanged += OnLanguageChanged;
        this.originalText = new Dictionary<int, string>();
        this.ProcessTextBoxes();
    }

    private void OnDestroy()
    {
        OptionsMenuManager.OnLanguageChanged -= OnLanguageChanged;
    }

    /// <summary>
    /// Whenever the script becomes enabled process the textboxes
    /// Note that OnEnable runs before Start, so it waits until Start has set up the dictionary.
    /// </summary>
    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation; with LogOriginalText set the
        // dictionary is still null then, so processing waits for Start.
        if (this.LogOriginalText &&
            this.originalText == null)
        {
            return;
        }

        this.ProcessTextBoxes();
    }

    private void OnLanguageChanged(Languages language)
    {
        this.ProcessTextBoxes();
    }

    /// <summary>
    /// Used for performance updates to minimize the startup times.
    /// </summary>
    private void OnBecameVisible()
    {
        this.ProcessTextBoxes();
    }

    /// <summary>
    /// Process Textboxes will want to update the original text in the dictionary
    /// and then process the textboxes
    /// </summary>
    private void ProcessTextBoxes()
    {
        List<TextMeshProUGUI> allTextBoxes = this.UpdateDictionary();

        if (this.LogOriginalText)
        {
            foreach (TextMeshProUGUI textbox in allTextBoxes)
            {
                // Boxes without a '[' were never cached, so they are left untouched here.
                this.originalText.TryGetValue(textbox.GetInstanceID(), out string original);
                if (original != null)
                {
                    textbox.text = TextReplacer.Replace(original);
                }
            }
        }
        else
        {
            foreach (TextMeshProUGUI textbox in allTextBoxes)
            {
                // Without the cache the current text is replaced in place, so a second language
                // change only sees already replaced text.
                textbox.text = TextReplacer.Replace(textbox.text);
            }
        }
    }

    /// <summary>
    /// Adds any new keys to the dictionary.
    /// </summary>
    /// <returns> Returns an array of TextMeshProUgui text boxes in the the children prefabs.</returns>
    private List<TextMeshProUGUI> UpdateDictionary()
    {
        List<TextMeshProUGUI> allTextBoxes = this.GetComponentsInChildren<TextMeshProUGUI>(true).ToList();

        if (!this.LogOriginalText)
        {
            return allTextBoxes;
        }

        // If the text needs to be replaced and
        // has any new keys we need to keep the original values and reprocess them
        foreach (TextMeshProUGUI textbox in allTextBoxes)
        {
            // Only the first text seen is kept per instance ID; a box whose text changes later
            // still uses its first cached original.
            if (textbox.text.Contains('[') &&
                !this.originalText.Keys.Any(k => k == textbox.GetInstanceID()))
            {
                this.originalText.Add(textbox.GetInstanceID(), textbox.text);
            }
        }

        return allTextBoxes;
    }
}
