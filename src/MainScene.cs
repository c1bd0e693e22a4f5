using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's main scene, built in code as Unity would load it from the scene file and the asset
/// files: the objects, their components and serialized values, the listeners and the assets.
/// </summary>
public static partial class MainScene
{
    /// <summary>
    /// Builds the main scene and starts it. Every root is built inactive and filled, then the roots
    /// are activated in an order that lets each Awake find what it needs; prefabs stay under an
    /// inactive root so they never run.
    /// </summary>
    public static void Load()
    {
        // The sorting layers of the project settings, one a SpriteLayers value.
        SortingLayer.layers = Enum.GetValues(typeof(SpriteLayers)).Cast<SpriteLayers>()
            .Select(l => new SortingLayer(l.ToString(), (int)l)).ToArray();

        GameObject prefabs = Root("Prefabs");
        Assets assets = CreateAssets(prefabs);

        GameObject eventSystem = Root("EventSystem");
        eventSystem.AddComponent<EventSystem>();

        GameObject canvas = CreateCanvas(prefabs);
        GameObject gameManager = CreateGameManager(assets);
        GameObject optionsMenuManager = CreateOptionsMenuManager(canvas);
        GameObject audioManager = CreateAudioManager(assets);
        GameObject uiManager = CreateUIManager();
        GameObject storyManager = CreateStoryManager(assets);
        GameObject menuManager = CreateMenuManager(canvas);
        GameObject sceneManager = CreateSceneManager(canvas);

        eventSystem.SetActive(true);
        gameManager.SetActive(true);
        optionsMenuManager.SetActive(true);
        // Added once the manager has loaded the saved options into its controls, so that loading
        // does not call back into its setters.
        AddOptionsListeners(optionsMenuManager.GetComponent<OptionsMenuManager>());
        // After the options, whose Awake raises the volume events that it listens to.
        audioManager.SetActive(true);
        uiManager.SetActive(true);
        storyManager.SetActive(true);
        menuManager.SetActive(true);
        sceneManager.SetActive(true);
        canvas.SetActive(true);
    }

    #region Managers
    private static GameObject CreateGameManager(Assets assets)
    {
        GameObject root = Root("GameManager");
        GameManager gameManager = root.AddComponent<GameManager>();
        Engine.SetSerialized(gameManager, "newGameScene", assets.NewGameScene);
        Engine.SetSerialized(gameManager, "characters", assets.Characters);
        Engine.SetSerialized(gameManager, "scenes", assets.Scenes);
        return root;
    }

    private static GameObject CreateOptionsMenuManager(GameObject canvas)
    {
        GameObject root = Root("OptionsMenuManager");
        OptionsMenuManager options = root.AddComponent<OptionsMenuManager>();
        options.MasterSlider = Get<Slider>(canvas, "Main Menu/Options/Master");
        options.MusicSlider = Get<Slider>(canvas, "Main Menu/Options/Music");
        options.SFXSlider = Get<Slider>(canvas, "Main Menu/Options/SFX");
        options.SpeedDropdown = Get<TMP_Dropdown>(canvas, "Main Menu/Options/Text Speed");
        options.LanguageDropdown = Get<TMP_Dropdown>(canvas, "Main Menu/Options/Language");
        options.ResolutionDropdown = Get<TMP_Dropdown>(canvas, "Main Menu/Options/Resolution");
        options.FullscreenToggle = Get<Toggle>(canvas, "Main Menu/Options/Fullscreen");
        return root;
    }

    private static void AddOptionsListeners(OptionsMenuManager options)
    {
        options.MasterSlider.onValueChanged.AddListener(value => OptionsMenuManager.MasterVolume = value);
        options.MusicSlider.onValueChanged.AddListener(value => OptionsMenuManager.MusicVolume = value);
        options.SFXSlider.onValueChanged.AddListener(value => OptionsMenuManager.SFXVolume = value);
        options.SpeedDropdown.onValueChanged.AddListener(value => OptionsMenuManager.Speed = value);
        options.LanguageDropdown.onValueChanged.AddListener(value => OptionsMenuManager.Language = value);
        options.ResolutionDropdown.onValueChanged.AddListener(value => OptionsMenuManager.Resolution = value);
        options.FullscreenToggle.onValueChanged.AddListener(value => OptionsMenuManager.IsFullscreen = value);
    }

    private static GameObject CreateAudioManager(Assets assets)
    {
        GameObject root = Root("AudioManager");
        Child(root, "BGMSource").AddComponent<AudioSource>();
        Child(root, "SFXObjects");
        root.AddComponent<AudioManager>().Sounds = assets.Sounds;
        return root;
    }

    private static GameObject CreateUIManager()
    {
        GameObject root = Root("UIManager");
        UIManager uiManager = root.AddComponent<UIManager>();
        Engine.SetSerialized(uiManager, "hover", new Color(0.85f, 0.85f, 1f, 1f));
        Engine.SetSerialized(uiManager, "click", new Color(0.6f, 0.6f, 0.8f, 1f));
        Engine.SetSerialized(uiManager, "normal", new Color(1f, 1f, 1f, 1f));
        Engine.SetSerialized(uiManager, "selected", new Color(0.7f, 0.7f, 1f, 1f));
        Engine.SetSerialized(uiManager, "disabled", new Color(0.5f, 0.5f, 0.5f, 1f));
        Engine.SetSerialized(uiManager, "fadeTime", 0.1f);
        return root;
    }

    private static GameObject CreateStoryManager(Assets assets)
    {
        GameObject root = Root("StoryManager");
        Engine.SetSerialized(root.AddComponent<StoryManager>(), "storyArcs", assets.StoryArcs);
        return root;
    }

    private static GameObject CreateMenuManager(GameObject canvas)
    {
        GameObject root = Root("MenuManager");
        string[] menus = { "Main Menu", "Map", "Office", "Headmistress", "Dressing Room", "Black Market", "History Log" };
        Engine.SetSerialized(root.AddComponent<MenuManager>(), "menuObjects",
            menus.Select(m => canvas.transform.Find(m).gameObject).ToList());
        return root;
    }

    /// <summary>
    /// The scene's panel sits under the SceneManager, so a click anywhere on it reaches the manager.
    /// </summary>
    private static GameObject CreateSceneManager(GameObject canvas)
    {
        GameObject root = Root("SceneManager");
        Size(root, 1920, 1080);
        GameObject panel = Child(root, "Scene");
        Size(panel, 1920, 1080);
        panel.AddComponent<Image>().color = Color.clear;
        // Hidden until a scene starts.
        panel.SetActive(false);

        Image foreground = Child(panel, "Foreground").AddComponent<Image>();
        Image fullArtCG = Child(panel, "CG").AddComponent<Image>();
        GameObject left = Child(panel, "Left");
        GameObject center = Child(panel, "Center");
        GameObject right = Child(panel, "Right");
        left.transform.localPosition = new Vector3(-600, -540, 0);
        center.transform.localPosition = new Vector3(0, -540, 0);
        right.transform.localPosition = new Vector3(600, -540, 0);
        GameObject textPanel = Child(panel, "Dialog");
        textPanel.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        RawImage portrait = Child(textPanel, "Portrait").AddComponent<RawImage>();
        TextMeshProUGUI nameBox = AddText(textPanel, "Name", string.Empty);
        TextMeshProUGUI textBox = AddText(textPanel, "Text", string.Empty);

        SceneManager sceneManager = root.AddComponent<SceneManager>();
        Engine.SetSerialized(sceneManager, "background", Get<Image>(canvas, "Background"));
        Engine.SetSerialized(sceneManager, "canvasScene", panel);
        Engine.SetSerialized(sceneManager, "foreground", foreground);
        Engine.SetSerialized(sceneManager, "fullArtCG", fullArtCG);
        Engine.SetSerialized(sceneManager, "leftContainer", left);
        Engine.SetSerialized(sceneManager, "centerContainer", center);
        Engine.SetSerialized(sceneManager, "rightContainer", right);
        Engine.SetSerialized(sceneManager, "portrait", portrait);
        Engine.SetSerialized(sceneManager, "nameBox", nameBox);
        Engine.SetSerialized(sceneManager, "textBox", textBox);
        Engine.SetSerialized(sceneManager, "historyText", Get<TextMeshProUGUI>(canvas, "History Log/Text"));
        return root;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// A root object, inactive until the scene activates it.
    /// </summary>
    private static GameObject Root(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// A child object, parented before it gets any component so that it wakes with its root.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        return gameObject;
    }

    private static void Size(GameObject gameObject, float width, float height)
    {
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }

    private static T Get<T>(GameObject root, string path)
    {
        return root.transform.Find(path).GetComponent<T>();
    }
    #endregion
}
