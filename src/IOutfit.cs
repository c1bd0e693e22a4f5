using UnityEngine;

/// <summary>
/// Something a character can wear: it builds the object of its enabled items.
/// </summary>
public interface IOutfit
{
    GameObject GetEnabledOutfit();
}
