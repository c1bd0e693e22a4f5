/*
 * Creates one CSVLoader of replacement text on the first request, then returns a language's
 * dictionary, looked up by the name of the enum member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationSystem
{
    public static CSVLoader ReplaceCSV;
    private static bool loaded;


    public static Dictionary<string, string> GetReplaceDictionary(Languages language)
    {
        if (!loaded)
        {
            Initalize();
        }

        return ReplaceCSV.GetDictionary(Enum.GetName(typeof(Languages), language));
    }

    private static void Initalize()
    {
        ReplaceCSV = new CSVLoader(FileType.Replace);
        loaded = true;
    }
}
