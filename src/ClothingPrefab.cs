/*
 * One sprite part of a clothing item: the prefab to copy and the sorting layer it draws on,
 * Clothing unless changed. The prefab must carry a SpriteRenderer, since callers read it.
 */
using System;
using UnityEngine;

[Serializable]
public class ClothingPrefab
{
    public GameObject Prefab;
    public SpriteLayers ClothingLayer = SpriteLayers.Clothing;

    public GameObject Create()
    {
        return MonoBehaviour.Instantiate(Prefab);
    }

    public Sprite GetSprite()
    {
       return Prefab.GetComponent<SpriteRenderer>().sprite;
    }
}
