/*
 * Scene type and level that GameManager matches when choosing training scenes.
 */
using System;

[Serializable]
public class CorruptionRequirement
{
    public bool Required;
    public SceneTypes sceneType;
    public int Level;
}
