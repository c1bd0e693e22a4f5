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
    /// Index of the current stage in Stages; not saved.
    /// </summary>
    public int StageIndex { get; set; }

    /// <summary>
    /// The stage at the current index.
    /// </summary>
    public Stage CurrentStage => Stages[StageIndex];

    /// <summary>
    /// Takes the scene back to its first stage.
    /// </summary>
    public void Reset()
    {
        StageIndex = 0;
    }
}
