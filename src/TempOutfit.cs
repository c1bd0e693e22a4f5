/*
 * A scene-only variant of an Outfit that keeps its own list of clothing states by name. The list
 * starts with the default items enabled and bought, so a scene can dress a character without
 * changing the asset's flags. GetEnabledOutfit looks each enabled entry up in the outfit by name
 * and copies that item.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TempOutfit : IOutfit
{
    [SerializeReference]
    public Outfit Outfit;

    public List<ClothingData> ClothingData;

    public string Name { get => Outfit.name;}

    public TempOutfit(Outfit outfit)
    {
        // With null, both Outfit and ClothingData stay null; Character.SetClothing checks for a
        // null Outfit and falls back to the character's own.
        if (outfit == null)
        {
            return;
        }

        Outfit = outfit;
        ClothingData = new List<ClothingData>();

        foreach (Clothing clothing in Outfit.Clothing)
        {
            if (clothing.IsDefault)
            {
                ClothingData.Add(new ClothingData(clothing.Name, true, true));
            }
        }
    }

    public GameObject GetEnabledOutfit()
    {
        GameObject gameObject = new GameObject(Outfit.name);

        foreach (ClothingData data in ClothingData)
        {
            if (data.IsEnabled)
            {
                Outfit.Clothing.Find(c => c.Name == data.Name).GetObjectCopy().transform.SetParent(gameObject.transform);
            }
        }

        return gameObject;
    }
}
