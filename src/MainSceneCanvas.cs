/*
 * Builds the main scene's UI in code. CreateCanvas makes a 1920x1080 root and background, then
 * calls one builder for each menu, the dialog box, the tool tip and the notices. Each builder
 * makes its controls with the shared helpers in the Controls region. It then stores the controls
 * in fields of the manager component it adds, so the manager can show, hide and read them at run
 * time. Templates that are copied later, the dressing-room grid and the notice, go under the
 * prefabs object rather than the canvas.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The main scene's canvas: the background, the seven menus, the dialog box, the tool tip and the
/// notices.
/// </summary>
public static partial class MainScene
{
    private static GameObject CreateCanvas(GameObject prefabs)
    {
        GameObject canvas = Root("Canvas");
        Size(canvas, 1920, 1080);

        GameObject background = Child(canvas, "Background");
        Size(background, 1920, 1080);
        background.AddComponent<Image>();

        // The dressing room, the black market and the notices are the only builders passed
        // prefabs, because they make their templates there.
        CreateMainMenu(canvas);
        CreateMap(canvas);
        CreateOffice(canvas);
        CreateHeadmistressOffice(canvas);
        CreateDressingRoom(canvas, prefabs);
        CreateBlackMarket(canvas, prefabs);
        CreateHistoryLog(canvas);
        CreateDialogBox(canvas);
        CreateToolTip(canvas);
        CreateNotices(canvas, prefabs);
        return canvas;
    }

    #region Main Menu
    /// <summary>
    /// Main is made with Child and not AddPanel, so it starts visible. New Game, Options and
    /// Credits are made with AddPanel and start hidden until the manager's toggle methods show
    /// them.
    /// </summary>
    private static void CreateMainMenu(GameObject canvas)
    {
        GameObject menu = AddMenu(canvas, "Main Menu", Menus.Main);
        MainMenuManager manager = menu.AddComponent<MainMenuManager>();
        menu.AddComponent<ButtonGroupComponent>();

        GameObject main = Child(menu, "Main");
        manager.MainMenu = main;
        // Only Resume, Load, New Game and Credits are kept on the manager; the Options and Exit
        // buttons are reached only through their listeners.
        manager.ResumeButton = AddButton(main, "Resume", "[resume]", GameManager.SetPreviousState).gameObject;
        manager.LoadButton = AddButton(main, "Load", "[load]", () => GameManager.Instance.Load()).gameObject;
        manager.NewGameButton = AddButton(main, "New Game", "[new game]", () => manager.ToggleNewGameMenu(true)).gameObject;
        AddButton(main, "Options", "[options]", () => manager.ToggleOptionsMenu(true));
        manager.CreditsButton = AddButton(main, "Credits", "[credits]", () => manager.ToggleCreditsMenu(true)).gameObject;
        AddButton(main, "Exit", "[exit]", GameManager.ExitGame);

        GameObject newGame = AddPanel(menu, "New Game");
        manager.NewGameMenu = newGame;
        AddText(newGame, "Title", "[new game]");
        // Side by side in one container, so that Tab and Shift+Tab move between them.
        GameObject names = Child(newGame, "Names");
        // The three fields are stored on the manager, so StartNewGame can read the names typed
        // into them.
        manager.McName = AddInputField(names, "MC Name", "[your name]");
        manager.GirlName = AddInputField(names, "Girl Name", "[student name]");
        manager.MistressName = AddInputField(names, "Mistress Name", "[headmistress name]");
        // Starts off; each change passes the new bool to manager.ToggleSkipIntro.
        AddToggle(newGame, "Skip Intro", "[skip intro]", false, manager.ToggleSkipIntro);
        AddButton(newGame, "Start", "[start]", manager.StartNewGame);
        AddButton(newGame, "Back", "[back]", () => manager.ToggleNewGameMenu(false));

        GameObject options = AddPanel(menu, "Options");
        manager.OptionsMenu = options;
        AddSlider(options, "Master", "[master volume]");
        AddSlider(options, "Music", "[music volume]");
        AddSlider(options, "SFX", "[sfx volume]");
        // Options are appended in argument order, so Slow is index 0 and Instant is index 3.
        AddDropdown(options, "Text Speed", "[text speed]", "Slow", "Normal", "Fast", "Instant");
        AddDropdown(options, "Language", "[language]", "English", "Español");
        // Filled by MainMenuManager with the screen's modes.
        manager.Resolutions = AddDropdown(options, "Resolution", "[resolution]");
        // Starts on; it is passed null, so AddToggle adds no listener.
        AddToggle(options, "Fullscreen", "[fullscreen]", true, null);
        AddButton(options, "Back", "[back]", () => manager.ToggleOptionsMenu(false));

        GameObject credits = AddPanel(menu, "Credits");
        manager.CreditsMenu = credits;
        AddText(credits, "Text", "[credits text]");
        // The link's label is a child of the Image object that carries OpenHyperLinkComponent.
        GameObject link = Child(credits, "Link");
        link.AddComponent<Image>();
        link.AddComponent<OpenHyperLinkComponent>().Link = "https://example.com/";
        AddText(link, "Text", "[website]");
        AddButton(credits, "Back", "[back]", () => manager.ToggleCreditsMenu(false));
    }
    #endregion

    #region Map
    /// <summary>
    /// Builds the campus image, four hotspots, a date and money bar at the top and a stress bar at
    /// the upper left.
    /// </summary>
    private static void CreateMap(GameObject canvas)
    {
        GameObject map = AddMenu(canvas, "Map", Menus.Map);
        Child(map, "Campus").AddComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Map/campus");

        // Office accepts three times. Headmistress and Dressing Room pass no times, so their
        // ValidEntryTimes list is empty. Black Market passes only Night.
        AddHotspot(map, "Office", "[office]", "Office",
            TimeOfDay.Morning, TimeOfDay.Afternoon, TimeOfDay.Evening);
        AddHotspot(map, "Headmistress", "[headmistress]", "MistressOffice");
        AddHotspot(map, "Dressing Room", "[dressing room]", "DressingRoom");
        GameObject blackMarket = AddHotspot(map, "Black Market", "[black market]", "BlackMarket", TimeOfDay.Night);
        // Added after the hotspot's own components, which it turns off outside the night.
        BlackMarketMapToggle toggle = blackMarket.AddComponent<BlackMarketMapToggle>();
        // Both components are found with GetComponent on the hotspot, so they must already have
        // been added by AddHotspot.
        toggle.MapTriggerComponent = blackMarket.GetComponent<MapTriggerComponent>();
        toggle.SoundDriverComponent = blackMarket.GetComponent<SoundDriverComponent>();

        // A 600x60 strip 600 units above the map's origin, black at 60% opacity. The manager's
        // DateMoneyBarObject is the strip itself.
        GameObject bar = Child(map, "Date Money Bar");
        Size(bar, 600, 60);
        bar.transform.localPosition = new Vector3(0, 600, 0);
        bar.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
        DateMoneyBarManager barManager = bar.AddComponent<DateMoneyBarManager>();
        barManager.DateMoneyBarObject = bar;
        barManager.DateText = AddText(bar, "Date", string.Empty);
        barManager.MoneyText = AddText(bar, "Money", string.Empty);

        // Placed at (-800, 480); its bar and Level text start empty until StressSliderComponent
        // fills them.
        GameObject stress = Child(map, "Stress Bar");
        stress.transform.localPosition = new Vector3(-800, 480, 0);
        StressSliderComponent stressSlider = stress.AddComponent<StressSliderComponent>();
        stressSlider.Slide = AddBar(stress);
        stressSlider.Level = AddText(stress, "Level", string.Empty);
    }

    /// <summary>
    /// A map hotspot that sets the game state named when it is clicked at one of its times (any
    /// time when none are given).
    /// </summary>
    private static GameObject AddHotspot(GameObject map, string name, string toolTip, string state, params TimeOfDay[] times)
    {
        GameObject hotspot = Child(map, name);
        // The sprite path comes from the hotspot name, lower-cased with spaces turned to
        // underscores: "Black Market" loads "Sprites/Map/black_market".
        hotspot.AddComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>($"Sprites/Map/{name.ToLower().Replace(' ', '_')}");
        hotspot.AddComponent<BoxCollider2D>();
        MapTriggerComponent trigger = hotspot.AddComponent<MapTriggerComponent>();
        // The params array is copied into a new list; with no times given, the list is empty.
        trigger.ValidEntryTimes = new List<TimeOfDay>(times);
        trigger.ToolTipText = toolTip;
        trigger.OnClick = new UnityEvent();
        // The lambda captures the state string. Clicking the Headmistress hotspot calls
        // SetGameState("MistressOffice").
        trigger.OnClick.AddListener(() => GameManager.SetGameState(state));
        hotspot.AddComponent<SoundDriverComponent>();
        return hotspot;
    }
    #endregion

    #region Rooms
    /// <summary>
    /// Builds an office with two tabs and two panels. Training is made with Child and starts
    /// visible; Stats is made with AddPanel and starts hidden.
    /// </summary>
    private static void CreateOffice(GameObject canvas)
    {
        GameObject office = AddMenu(canvas, "Office", Menus.Office);
        OfficeMenuPanelManager manager = office.AddComponent<OfficeMenuPanelManager>();
        Child(office, "GirlContainer");

        GameObject panels = Child(office, "Panels");
        PanelGroup group = panels.AddComponent<PanelGroup>();
        GameObject tabs = Child(panels, "Tabs");
        // Tabs and panels are matched by position.
        group.First = AddTab(tabs, "Training", "[training]", group);
        AddTab(tabs, "Stats", "[stats]", group);

        GameObject training = Child(panels, "Training");
        // Each pass makes its own name variable, so each button plays its own scene. Discipline
        // gets the label "[discipline]" and calls PlayTrainingScene("Discipline").
        foreach (SceneTypes type in new[] { SceneTypes.Discipline, SceneTypes.Charm })
        {
            string name = type.ToString();
            AddButton(training, name, $"[{name.ToLower()}]", () => GameManager.PlayTrainingScene(name));
        }

        GameObject stats = AddPanel(panels, "Stats");
        // One labelled bar for each skill, with SkillType telling the slider which skill to show.
        foreach (SkillType type in new[] { SkillType.Discipline, SkillType.Charm })
        {
            GameObject skill = Child(stats, type.ToString());
            SkillSliderComponent slider = skill.AddComponent<SkillSliderComponent>();
            slider.SkillType = type;
            slider.Slide = AddBar(skill);
            slider.Level = AddText(skill, "Level", string.Empty);
        }

        GameObject stress = Child(stats, "Stress");
        StressSliderComponent stressSlider = stress.AddComponent<StressSliderComponent>();
        stressSlider.Slide = AddBar(stress);
        stressSlider.Level = AddText(stress, "Level", string.Empty);

        GameObject corruption = Child(stats, "Corruption");
        CorruptionSliderComponent corruptionSlider = corruption.AddComponent<CorruptionSliderComponent>();
        corruptionSlider.Slide = AddBar(corruption);
        corruptionSlider.Level = AddText(corruption, "Level", string.Empty);

        // List order must match tab order: Training first, Stats second. The manager is handed the
        // same list object as the group.
        group.Panels = new List<GameObject> { training, stats };
        manager.Panels = group.Panels;
        // The office starts with an empty Scenes list.
        manager.Scenes = new List<Scene>();
        BackToMap(office);
    }

    /// <summary>
    /// The tab's OnClick is a new, empty UnityEvent; no listener is added here. The tab is linked
    /// to its panel only through the PanelGroup.
    /// </summary>
    private static PanelTabButton AddTab(GameObject tabs, string name, string label, PanelGroup group)
    {
        GameObject tab = Child(tabs, name);
        tab.AddComponent<Image>();
        PanelTabButton button = tab.AddComponent<PanelTabButton>();
        button.PanelGroup = group;
        button.OnClick = new UnityEvent();
        tab.AddComponent<SoundDriverComponent>();
        AddText(tab, "Text", label);
        return button;
    }

    /// <summary>
    /// Holds only a character container and the back button.
    /// </summary>
    private static void CreateHeadmistressOffice(GameObject canvas)
    {
        GameObject office = AddMenu(canvas, "Headmistress", Menus.Headmistress);
        Child(office, "Character Container");
        BackToMap(office);
    }

    /// <summary>
    /// The manager gets the character container, the organizer and a grid template under prefabs.
    /// Hide Outfit starts off and passes each change to manager.HideLayer.
    /// </summary>
    private static void CreateDressingRoom(GameObject canvas, GameObject prefabs)
    {
        GameObject room = AddMenu(canvas, "Dressing Room", Menus.DressingRoom);
        DressingRoomManager manager = room.AddComponent<DressingRoomManager>();
        manager.CharacterContainer = Child(room, "CharacterContainer");
        manager.Organizer = Organizer(room);
        manager.GridPrefab = GridPrefab(prefabs);
        AddToggle(room, "Hide Outfit", "[hide outfit]", false, manager.HideLayer);
        BackToMap(room);
    }

    /// <summary>
    /// Built the same way as the dressing room, but with a title and no Hide Outfit toggle.
    /// </summary>
    private static void CreateBlackMarket(GameObject canvas, GameObject prefabs)
    {
        GameObject market = AddMenu(canvas, "Black Market", Menus.BlackMarket);
        BlackMarketManager manager = market.AddComponent<BlackMarketManager>();
        AddText(market, "Title", "[black market]");
        manager.CharacterContainer = Child(market, "CharacterContainer");
        manager.Organizer = Organizer(market);
        manager.GridPrefab = GridPrefab(prefabs);
        BackToMap(market);
    }

    /// <summary>
    /// "Menu/Organizer/Panels" with the Outfits and Underwear panels, each with its label first.
    /// </summary>
    private static GameObject Organizer(GameObject room)
    {
        // Returns the Organizer object, not its Panels child, so the managers get
        // room/Menu/Organizer.
        GameObject organizer = Child(Child(room, "Menu"), "Organizer");
        GameObject panels = Child(organizer, "Panels");
        AddText(Child(panels, "Outfits"), "Label", "[outfit]");
        AddText(Child(panels, "Underwear"), "Label", "[underwear]");
        return organizer;
    }

    private static GameObject GridPrefab(GameObject prefabs)
    {
        // The grid is placed under prefabs, so it is a template and not part of the visible room.
        GameObject grid = Child(prefabs, "Grid");
        grid.AddComponent<Image>();
        return grid;
    }

    private static void BackToMap(GameObject menu)
    {
        // Switches state by the name "Map", the same way the map hotspots do.
        AddButton(menu, "Back", "[back]", () => GameManager.SetGameState("Map"));
    }

    private static void CreateHistoryLog(GameObject canvas)
    {
        // The Text label starts empty and gets no reference here.
        GameObject log = AddMenu(canvas, "History Log", Menus.HistoryLog);
        AddText(log, "Title", "[history]");
        AddText(log, "Text", string.Empty);
    }
    #endregion

    #region Dialog, Tool Tip and Notices
    private static void CreateDialogBox(GameObject canvas)
    {
        // 600x300, black at 80% opacity. Confirm is labelled "[buy]".
        GameObject dialog = Child(canvas, "DialogBox");
        Size(dialog, 600, 300);
        dialog.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
        TextMeshProUGUI text = AddText(dialog, "Text", string.Empty);
        // Both buttons pass null, so AddButton adds no listener; click handling is left to
        // DialogBox.
        Button confirm = AddButton(dialog, "Confirm", "[buy]", null);
        Button cancel = AddButton(dialog, "Cancel", "[cancel]", null);

        DialogBox dialogBox = dialog.AddComponent<DialogBox>();
        // The text and the two buttons are handed to the DialogBox under the names textBox,
        // confirmButton and cancelButton, which must match its fields.
        Engine.SetSerialized(dialogBox, "textBox", text);
        Engine.SetSerialized(dialogBox, "confirmButton", confirm);
        Engine.SetSerialized(dialogBox, "cancelButton", cancel);
        // Its texts are set at run time, so they are replaced where they stand.
        dialog.AddComponent<TextReplacerComponent>().LogOriginalText = false;
    }

    private static void CreateToolTip(GameObject canvas)
    {
        // A 300x100 box, black at 80% opacity, with an empty text that is filled at run time.
        GameObject toolTip = Child(canvas, "ToolTip");
        Size(toolTip, 300, 100);
        toolTip.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0.8f);
        AddText(toolTip, "Text", string.Empty);
        toolTip.AddComponent<ToolTip>();
        toolTip.AddComponent<TextReplacerComponent>().LogOriginalText = false;
    }

    private static void CreateNotices(GameObject canvas, GameObject prefabs)
    {
        // The notice is a 400x60 template under prefabs with a CanvasGroup. The Notices container
        // on the canvas is given this template as its Prefab.
        GameObject notice = Child(prefabs, "Notice");
        Size(notice, 400, 60);
        notice.AddComponent<CanvasGroup>();
        AddText(notice, "Text", string.Empty);
        notice.AddComponent<TextReplacerComponent>().LogOriginalText = false;

        Child(canvas, "Notices").AddComponent<VerticalNoticeComponent>().Prefab = notice;
    }
    #endregion

    #region Controls
    /// <summary>
    /// A menu that MenuManager files under its type: hidden until shown, its keys replaced.
    /// </summary>
    private static GameObject AddMenu(GameObject canvas, string name, Menus type)
    {
        // Every menu is full-screen and starts hidden through AddPanel. Unlike the dialog, tool
        // tip and notices, its TextReplacerComponent keeps the default LogOriginalText.
        GameObject menu = AddPanel(canvas, name);
        Size(menu, 1920, 1080);
        menu.AddComponent<MenuTypeComponent>().MenuType = type;
        menu.AddComponent<TextReplacerComponent>();
        return menu;
    }

    /// <summary>
    /// A panel that starts hidden.
    /// </summary>
    private static GameObject AddPanel(GameObject parent, string name)
    {
        GameObject panel = Child(parent, name);
        // Every object made through AddPanel, including each menu, stays inactive until something
        // activates it.
        panel.SetActive(false);
        return panel;
    }

    private static TextMeshProUGUI AddText(GameObject parent, string name, string text)
    {
        // The label is a child object named by the caller, so one parent can hold several texts,
        // such as Title and Text.
        TextMeshProUGUI label = Child(parent, name).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static Button AddButton(GameObject parent, string name, string label, UnityAction onClick)
    {
        GameObject gameObject = Child(parent, name);
        gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        // A null onClick adds no listener; the dialog buttons rely on this.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }

        gameObject.AddComponent<SoundDriverComponent>();
        AddText(gameObject, "Text", label);
        return button;
    }

    private static Toggle AddToggle(GameObject parent, string name, string label, bool isOn, UnityAction<bool> onValueChanged)
    {
        GameObject gameObject = Child(parent, name);
        Toggle toggle = gameObject.AddComponent<Toggle>();
        // isOn is set before the listener is added, so setting the starting value never calls it.
        toggle.isOn = isOn;
        if (onValueChanged != null)
        {
            // A null callback, as for Fullscreen, leaves the toggle with no listener.
            toggle.onValueChanged.AddListener(onValueChanged);
        }

        gameObject.AddComponent<SoundDriverComponent>();
        AddText(gameObject, "Label", label);
        return toggle;
    }

    private static Slider AddSlider(GameObject parent, string name, string label)
    {
        GameObject gameObject = Child(parent, name);
        // Only a label is added; the slider's range and value are left at their defaults.
        Slider slider = gameObject.AddComponent<Slider>();
        AddText(gameObject, "Label", label);
        return slider;
    }

    private static TMP_Dropdown AddDropdown(GameObject parent, string name, string label, params string[] options)
    {
        GameObject gameObject = Child(parent, name);
        TMP_Dropdown dropdown = gameObject.AddComponent<TMP_Dropdown>();
        foreach (string option in options)
        {
            // Options are added after any the dropdown already has. Called with none, as for
            // Resolution, the list stays as created.
            dropdown.options.Add(new TMP_Dropdown.OptionData(option));
        }

        AddText(gameObject, "Label", label);
        return dropdown;
    }

    private static TMP_InputField AddInputField(GameObject parent, string name, string label)
    {
        GameObject gameObject = Child(parent, name);
        // The label text is a separate child; the field's own text starts empty.
        TMP_InputField field = gameObject.AddComponent<TMP_InputField>();
        AddText(gameObject, "Label", label);
        return field;
    }

    /// <summary>
    /// The bar of a stat, scaled on x by its value.
    /// </summary>
    private static Image AddBar(GameObject parent)
    {
        GameObject bar = Child(parent, "Bar");
        // Every bar is 300x20 and uses the "Square" sprite from Resources.
        Size(bar, 300, 20);
        Image image = bar.AddComponent<Image>();
        image.sprite = Resources.Load<Sprite>("Square");
        return image;
    }
    #endregion
}
