/*
 * One line of text with optional effects to run when it starts and ends, plus their Effects type
 * tags.
 */
using System;
using UnityEngine;

[Serializable]
public class Statement
{
    [TextArea(minLines: 3, maxLines: 5)]
    public string Text;

    [SerializeReference]
    public Effect StartingEffect;

    [SerializeReference]
    public Effect EndingEffect;

    public Effects StartType;

    public Effects EndType;
}
