/*
 * Serializable player settings: three volumes, language, text speed, resolution and fullscreen.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsData
{
    [SerializeField]
    public float MasterVol;

    [SerializeField]
    public float MusicVol;

    [SerializeField]
    public float SFXVol;

    [SerializeField]
    public Languages Language;

    [SerializeField]
    public TextSpeed TextSpeed;

    [SerializeField]
    public int Resolution;

    [SerializeField]
    public bool IsFullscreen;
}
