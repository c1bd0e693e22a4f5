using UnityEngine;

/// <summary>
/// Marks a character instance with the Character it was made from.
/// </summary>
public class CharController : MonoBehaviour
{
    public Character Character;
}
