/*
 * A persistent singleton that owns the static game state: GameData, the current and previous
 * GameState, and the save file path. SetGameState records the previous state and raises
 * OnGameStateChanged. Save writes one line per object: GameData first, then each character and
 * each story arc. Load splits each line into a type name and JSON, deserializes it and calls
 * ILoadable.Load so the object copies itself into the live data. Saving does nothing until a game
 * is started or loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    #region Singleton
    private static GameManager instance;

    public static GameManager Instance => instance;
    #endregion

    public static GameData GameData;
    public static event Action<GameState> OnGameStateChanged;
    public static GameState GameState;
    public static GameState PreviousGameState;
    public static bool IsLoaded = false;

    [SerializeField]
    private Scene newGameScene;

    [SerializeField]
    private List<Character> characters;

    [SerializeField]
    private List<Scene> scenes;

    private string saveFile;

    #region Static Public Methods

    // For getting and setting character and scene data
    public static List<Character> Characters => instance.characters;
    public static List<Scene> Scenes => instance.scenes;

    /// <summary>
    /// Saves the game then advances the time.
    /// </summary>
    public static void AdvanceTime()
    {
        GameData.AdvanceTime();
        Save();
        // Re-raising the current state also sets PreviousGameState to it; leaving Office for Map
        // and then advancing time leaves Previous as Map.
        SetGameState(GameState); // Forces mission buttons to update.
    }

    public static void PlayTrainingScene(SceneTypes sceneType) // Start a training scene.
    {
        // The training scene is queued before the start scene begins.
        SceneManager.SceneQueue.Enqueue(GetTrainingScene(sceneType));
        SceneManager.StartScene(GetStartHypnoScene(), 0);

    }

    public static void PlayTrainingScene(string type) // This method is needed to play a training scene button
    {
        // The name's position among the enum names picks the value; an unknown name gives -1, and
        // GetValue throws on it.
        int index = Enum.GetNames(typeof(SceneTypes)).ToList().IndexOf(type);
        PlayTrainingScene((SceneTypes)Enum.GetValues(typeof(SceneTypes)).GetValue(index));
    }


    // Returns a training scene based on level of Corruption
    public static Scene GetTrainingScene(SceneTypes sceneType)
    {
        // With corruption 0, only scenes of the requested type tagged level 0 match; Find returns
        // null if none do.
        int corruption = 0;

        return Scenes.Find(s => s.CorruptionRequirement.sceneType == sceneType && s.CorruptionRequirement.Level == corruption);
    }

    // The begining of every training scene
    private static Scene GetStartHypnoScene()
    {
        int corruption = 0;

        return Scenes.Find(s => s.CorruptionRequirement.sceneType == SceneTypes.HypnoStart && s.CorruptionRequirement.Level == corruption);
    }
    #endregion

    void Awake()
    {
        // The first instance is kept and any later copy is destroyed. The static Characters and
        // Scenes read through this instance, so they need Awake to have run.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        GameData = new GameData();
        saveFile = Path.Combine(Application.persistentDataPath, "save.dat");
    }

    private void Start()
    {
        AudioManager.PlayBGM("Title");

        SetGameState(GameState.Main);
    }

    private void OnDisable()
    {
        // Save returns at once unless a game is loaded.
        Save();
    }

    #region GameState
    public static void SetGameState(GameState gameState)
    {
        PreviousGameState = GameState;
        GameState = gameState;
        OnGameStateChanged?.Invoke(gameState);
    }

    public static void SetGameState(Menus menu)
    {
        // Menu values without a case leave the state unchanged.
        switch (menu)
        {
            case Menus.Map:
                SetGameState(GameState.Map);
                break;

            case Menus.Office:
                SetGameState(GameState.Office);
                break;

            case Menus.Headmistress:
                SetGameState(GameState.MistressOffice);
                break;

            case Menus.DressingRoom:
                SetGameState(GameState.DressingRoom);
                break;
        }
    }

    // GameStates aren't saved within the game data so this just simpilfies restoring the last state.
    public static void SetGameState(string state)
    {
        int index = Enum.GetNames(typeof(GameState)).ToList().IndexOf(state);
        SetGameState((GameState)Enum.GetValues(typeof(GameState)).GetValue(index));
    }

    /// <summary>
    /// Each call makes the state just left the new previous one, so two calls switch back and forth
    /// between two states.
    /// </summary>
    public static void SetPreviousState() => SetGameState(PreviousGameState);
    #endregion

    #region Game Manager Methods

    public static void StartNewGame(bool skipIntro)
    {
        // This deletes every PlayerPrefs key, not only game data.
        PlayerPrefs.DeleteAll();

        Characters.ForEach(c => c.Reset());
        Scenes.ForEach(s => s.Reset());
        StoryManager.ResetStories();

        GameData.NewGame();

        IsLoaded = true;

        if (skipIntro)
        {
            // The intro arc is marked complete while the state is Dialog, and only then does the
            // state move to Map.
            SetGameState(GameState.Dialog);
            StoryManager.SetCompleteStoryArc(StoryManager.StoryArcs.Find(sa => sa.name == "Game Intro"));
            SetGameState(GameState.Map);
        }

        StoryManager.CheckStories();
    }

    // Fully exit game.
    public static void ExitGame()
    {
        Application.Quit();
    }
    #endregion

    #region Load/Save
    public void Load()
    {
        if (!File.Exists(instance.saveFile))
            return;

        string sLoad = File.ReadAllText(instance.saveFile);

        // Each line must have the form "assembly-qualified type name|json", as Save writes it.
        string[] objectsList = sLoad.Split("\n");

        foreach (string o in objectsList)
        {
            string[] parts = o.Split("|");
            // The split at the first comma separates the type name from the assembly part, and
            // GetDataType joins them again for Type.GetType.
            string[] assemblyInfo = parts[0].Split(",", 2);

            object newObject = JsonUtility.FromJson(parts[1], GetDataType(assemblyInfo[0], assemblyInfo[1]));

            (newObject as ILoadable).Load();
        }

        // After loading, the game counts as loaded and opens on the Map.
        IsLoaded = true;
        SetGameState(GameState.Map);
    }

    public static void Save()
    {
        if (!IsLoaded)
            return;

        string stringToSave;

        // GameData is written first, with the type name before the JSON so that Load can split on
        // the bar.
        stringToSave = string.Format("{1}|{0}", JsonUtility.ToJson(GameData), typeof(GameData).AssemblyQualifiedName);

        foreach (Character character in Characters)
            stringToSave = string.Format("{0}\n{1}", stringToSave, character.GetCharacterData());

        foreach (StoryArc storyArc in StoryManager.StoryArcs)
            stringToSave = string.Format("{0}\n{1}", stringToSave, storyArc.GetStoryArcData());

        File.WriteAllText(instance.saveFile, stringToSave);
    }

    private static Type GetDataType(string typeName, string assembly)
    {
        return Type.GetType($"{typeName}, {assembly}");
    }
    #endregion
}
