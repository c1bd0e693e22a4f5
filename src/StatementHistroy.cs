/*
 * A logged line with its stage number; an empty speaker name is stored as "Narration".
 */
using System;

[Serializable]
public class StatementHistroy
{
    public string Name;
    public string Text;
    public int Stage;

    public StatementHistroy(string text, int stage, string name = "")
    {
        if (name == string.Empty)
        {
            Name = "Narration";
        }
        else
        {
            Name = name;
        }
        Stage = stage;
        Text = text;
    }
}
