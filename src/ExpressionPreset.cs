/*
 * An asset wrapping one Expression, so faces can be picked from a character's list by index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Expression", menuName = "Trainer/Create New Expression")]
public class ExpressionPreset : ScriptableObject
{
    public Expression Expression;
}
