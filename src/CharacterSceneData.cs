/*
 * Per-scene settings for one character on stage: an expression preset or a custom expression, a
 * temporary outfit and underwear replacing the character's own, position, facing and folded flags.
 * CustomExpression is read only when Expression is Custom.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterSceneData
{
    public Character Character;
    public ExpressionPresets Expression;
    public TempOutfit TempOutfit;
    public TempOutfit TempUnderwear;
    public Position Position = Position.Center;

    public Expression CustomExpression;

    public bool IsFacingLeft = true;
    public bool IsFolded = true;

    public CharacterSceneData(Character character)
    {
        this.Character = character;
    }
}
