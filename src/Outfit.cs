/*
 * A set of clothing items with enabled, bought and default flags. Enable turns one item on and
 * turns off the other items in its slot unless the slot is Any, then raises ClothingChanged;
 * Disable turns off the first item with the same name. GetEnabledOutfit and GetDefaultOutfit each
 * build a new object holding copies of the chosen items. Reset restores the default flags, and
 * GetOutfitData snapshots every item for saving.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "New Outfit", menuName = "Trainer/Create New Outfit")]
public class Outfit : ScriptableObject, IOutfit
{
    public List<Clothing> Clothing = new List<Clothing>();

    [HideInInspector]
    public event Action ClothingChanged;

    public void Enable(Clothing clothing)
    {
        foreach (Clothing c in Clothing)
        {
            if (clothing.ClothingSlot == c.ClothingSlot)
            {
                // Items match by name rather than reference, so a separate object with the same
                // name enables the stored item.
                if (clothing.Name == c.Name)
                {
                    c.IsEnabled = true;
                }
                else
                {
                    //Disables other items that occupy the same slot.
                    if (clothing.ClothingSlot != ClothingSlot.Any)
                    {
                        c.IsEnabled = false;
                    }
                }
            }
        }

        ClothingChanged?.Invoke();
    }

    public void Disable(Clothing clothing)
    {
        // First throws if no item has that name, and then no event is raised.
        Clothing.First(c => clothing.Name == c.Name).IsEnabled = false;
        ClothingChanged?.Invoke();
    }

    public GameObject GetEnabledOutfit()
    {
        // A new object is built on each call, and the caller owns it.
        GameObject gameObject = new GameObject(base.name);

        foreach (Clothing c in Clothing)
        {
            if (c.IsEnabled)
            {
                c.GetObjectCopy().transform.SetParent(gameObject.transform);
            }
        }

        return gameObject;
    }

    public GameObject GetDefaultOutfit()
    {
        GameObject gameObject = new GameObject(base.name);

        foreach (Clothing c in Clothing)
        {
            if (c.IsDefault)
            {
                c.GetObjectCopy().transform.SetParent(gameObject.transform);
            }
        }

        return gameObject;
    }

    public void Reset()
    {
        foreach (Clothing c in Clothing)
        {
            if (c.IsDefault)
            {
                c.IsEnabled = true;
            }
            else
            {
                c.IsEnabled = false;
            }

            // Free items count as bought; an item costing 50, for example, is reset to not bought.
            if (c.CostToBuy == 0)
            {
                c.IsBought = true;
            }
            else
            {
                c.IsBought = false;
            }
        }
    }

    public OutfitData GetOutfitData()
    {
        OutfitData data = new OutfitData(base.name);

        foreach (Clothing c in Clothing)
        {
            data.ClothingData.Add(c.GetClothingData());
        }

        return data;
    }
}
