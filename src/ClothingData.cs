/*
 * Saved state of one clothing item, matched back to the item by Name when loading or when building
 * a temporary outfit.
 */
using System;

[Serializable]
public class ClothingData
{
    public string Name;
    public bool IsEnabled;
    public bool IsBought;

    public ClothingData(string name, bool isEnabled, bool isBought)
    {
        Name = name;
        IsEnabled = isEnabled;
        IsBought = isBought;
    }
}
