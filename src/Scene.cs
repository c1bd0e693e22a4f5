using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scene of the story: its stages play in order through the SceneManager.
/// </summary>
[CreateAssetMenu(fileName = "New Scene", menuName = "Trainer/Create New Scene")]
public class Scene : ScriptableObject
{
    /// <summary>
    /// GameManager picks training scenes by its sceneType and Level.
    /// </summary>
    public CorruptionRequirement CorruptionRequirement = new CorruptionRequirement();

    public List<Stage> Stages = new List<Stage>();

    /// <summary>
    /// Index of the stage being played; not saved.
    /// </summary>
    private int stageIndex;

    /// <summary>
    /// Index of the current stage in Stages.
    /// </summary>
    public int StageIndex
    {
        get => stageIndex;
        set => stageIndex = value;
    }

    /// <summary>
    /// The stage at the current index.
    /// </summary>
    public Stage CurrentStage => Stages[stageIndex];

    /// <summary>
    /// Takes the scene back to its first stage.
    /// </summary>
    public void Reset()
    {
        stageIndex = 0;
    }
}
