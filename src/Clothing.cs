/*
 * A wearable, buyable clothing item drawn from one or more prefab parts, each on its own sorting
 * layer. GetObjectCopy copies every part, sets each part's sorting layer and nests the later parts
 * under the first. GetClothingData snapshots the name and the two flags for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Clothing
{
    /// <summary>
    /// Saved data and temporary outfits find items by Name, so with duplicate names the first item
    /// wins.
    /// </summary>
    [HideInInspector]
    public string Name = "New Clothing";
    public ClothingSlot ClothingSlot;

    public List<ClothingPrefab> ClothingPrefabs = new List<ClothingPrefab>();

    public bool IsDefault;
    public bool IsEnabled;
    public bool IsBought;
    public int CostToBuy;

    /// <summary>
    /// With no parts this returns null; with three parts, the first copy is the root and the other
    /// two become its children.
    /// </summary>
    public GameObject GetObjectCopy()
    {
        GameObject instance = null;

        foreach (ClothingPrefab cp in ClothingPrefabs)
        {
            GameObject clothingInstance = cp.Create();

            string SortingLayerName = SortingLayer.layers.First(l => l.value == (int)cp.ClothingLayer).name;
            clothingInstance.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayerName;
            
            if (instance == null)
            {
                instance = clothingInstance;
            }
            else
            {
                clothingInstance.transform.SetParent(instance.transform);
            }
        }

        return instance;
    }

    /// <summary>
    /// Returns null when there is no first part or its prefab lacks a SpriteRenderer, since the
    /// exception is swallowed.
    /// </summary>
    public Sprite GetSprite()
    {
        Sprite sprite = null;
        try
        {
            sprite = ClothingPrefabs[0].Prefab.GetComponent<SpriteRenderer>().sprite;
        }
        catch { }

        return sprite;
    }

    public ClothingData GetClothingData()
    {
        return new ClothingData(Name, IsEnabled, IsBought);
    }
}
