/*
 * Saved form of an outfit: its asset name plus one ClothingData per item, in the outfit's order,
 * starting empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class OutfitData
{
    public string Name;
    public List<ClothingData> ClothingData = new List<ClothingData>();

    public OutfitData(string name)
    {
        Name = name;
    }
}
