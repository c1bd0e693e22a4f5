/*
 * Replaces each bracketed key in a string, such as [buy], with text from the current language's
 * dictionary, and follows language changes from the options menu.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class TextReplacer
{
    private static Languages language;

    static TextReplacer()
    {
        OptionsMenuManager.OnLanguageChanged += OnLanguageChanged;
    }

    public static string Replace(string text)
    {
        string finalString = text;

        // The lookarounds capture the text between the brackets, and the lazy match stops at the
        // first closing bracket, so "[a] x [b]" yields a and b.
        foreach (Match match in Regex.Matches(text, @"(?<=\[)(.*?)(?=\])"))
        {
            string replaceText = string.Empty;
            // A key missing from the language's dictionary stays in the text as it is.
            if (!LocalizationSystem.GetReplaceDictionary(language).TryGetValue(match.Value, out replaceText))
            {
                continue;
            }

            // The value char stands for a character's display name, taken from the character whose
            // name equals the key.
            if (replaceText == "char")
            {
                replaceText = GameManager.Characters.Find(c => c.name == match.Value).Name;
            }

            if (replaceText.Contains(@"\"))
            {
                replaceText = Regex.Unescape(replaceText);
            }

            // Every occurrence of the key is replaced here, so a key that appears twice is
            // finished on its first match.
            finalString = finalString.Replace($"[{match.Value}]", replaceText);
        }

        return finalString;
    }

    public static void SetLanguage(Languages language)
    {
        TextReplacer.language = language;
    }

    private static void OnLanguageChanged(Languages language)
    {
        TextReplacer.language = language;
    }
}
