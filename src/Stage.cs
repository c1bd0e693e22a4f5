/*
 * One stage of a scene: the character data for the scene, an ordered list of statements, and the
 * music and art shown with it. Callers step an index through the statements. GetStatement returns
 * null past the end, and IsStageEnd reports that same limit. GetSpeakerData returns null when the
 * Speaker has no entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Stage
{
    public string StageId = "New Stage";

    [SerializeField]
    public List<CharacterSceneData> CharacterSceneData = new List<CharacterSceneData>();

    [SerializeField]
    public List<Statement> Statements = new List<Statement>();

    public AudioClip BGM;

    public Sprite Background;

    public Sprite Foreground;

    public Sprite FullArtCG;

    public Character Speaker;

    public Action EffectEnded;

    /// <summary>
    /// Returns the data of the current speaker.
    /// </summary>
    public CharacterSceneData GetSpeakerData() => CharacterSceneData.Find(csd => csd.Character == Speaker);

    public Statement GetStatement(int index)
    {
        if (index < Statements.Count)
        {
            return Statements[index];
        }
        return null;
    }

    public bool IsStageEnd(int index) => index >= Statements.Count;
}
