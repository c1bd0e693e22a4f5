using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a localisation file: a TextAsset named after its FileType, with a header row
/// "key,Language,Language…" and one row a key. A field in double quotes may hold a comma.
/// </summary>
public class CSVLoader
{
    private readonly string[] header;
    private readonly List<string[]> rows = new List<string[]>();

    public CSVLoader(FileType fileType)
    {
        TextAsset file = Resources.Load<TextAsset>(Enum.GetName(typeof(FileType), fileType));
        string[] lines = file.text.Split('\n');

        header = SplitLine(lines[0]);

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() != string.Empty)
            {
                rows.Add(SplitLine(lines[i]));
            }
        }
    }

    /// <summary>
    /// Gives key to text for the column named after the language.
    /// </summary>
    public Dictionary<string, string> GetDictionary(string languageName)
    {
        int column = Array.IndexOf(header, languageName);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();

        foreach (string[] row in rows)
        {
            dictionary[row[0]] = row[column];
        }

        return dictionary;
    }

    private static string[] SplitLine(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;

        foreach (char c in line.TrimEnd('\r'))
        {
            if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ',' && !quoted)
            {
                fields.Add(field.ToString());
                field.Clear();
            }
            else
            {
                field.Append(c);
            }
        }

        fields.Add(field.ToString());

        return fields.ToArray();
    }
}
