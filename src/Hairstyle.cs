/*
 * An asset holding a hair prefab. Set copies the prefab directly under the instance root and keeps
 * that copy so Remove can destroy it. Only the latest copy is kept, so Remove acts on the result
 * of the last Set.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Its copy draws on the expression layer, not the hairstyle layer.
/// </summary>
[CreateAssetMenu(fileName = "New Hairstyle", menuName = "Trainer/Create New Hairstyle")]
public class Hairstyle : ScriptableObject
{
    public GameObject Style;

    GameObject styleCopy;

    public void Set(GameObject instance)
    {
        styleCopy = UnityEngine.Object.Instantiate(Style);
        styleCopy.transform.SetParent(instance.transform);
        styleCopy.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;
    }

    public void Remove()
    {
        UnityEngine.Object.Destroy(styleCopy);
    }
}
