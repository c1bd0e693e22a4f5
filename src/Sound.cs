using System;
using UnityEngine;

/// <summary>
/// A named clip with the settings AudioManager plays it with.
/// </summary>
[Serializable]
public class Sound
{
    public string Name;
    public AudioClip AudioClip;
    public float Volume = 1;
    public float Pitch = 1;
    public bool Loop;
}
