/*
 * Plays the game's main scene through simulated clicks, key presses, hovering and typing, then
 * checks game state, shown text and saved data. Each test gets its own temporary folder as
 * Application.persistentDataPath, and the constructor loads a fresh main scene before the test
 * body runs. Dispose resets the engine and deletes that folder. The helpers find objects by
 * hierarchy path, failing the test when one is missing, and let time pass after each input so the
 * UI can settle. Every test ends by asserting that Engine.Exceptions is empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs of the game, each played through the main scene as a player would.
/// </summary>
public class JobTests : IDisposable
{
    /// <summary>
    /// Each prefix ends with a slash so a child name can be appended directly: Main + "New Game"
    /// gives "Canvas/Main Menu/Main/New Game".
    /// </summary>
    private const string Main = "Canvas/Main Menu/Main/";
    private const string NewGameMenu = "Canvas/Main Menu/New Game/";
    private const string Options = "Canvas/Main Menu/Options/";
    private const string Map = "Canvas/Map/";
    /// <summary>
    /// The GUID makes the folder unique to each test instance, so saves and options written by one
    /// test never reach another.
    /// </summary>
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "trainer-tests-" + Guid.NewGuid().ToString("N"));

    public JobTests()
    {
        // The folder has to exist before Start points persistentDataPath at it.
        Directory.CreateDirectory(dataPath);
        Start();
    }

    public void Dispose()
    {
        Engine.Reset();
        // The recursive delete also removes the saves and options the test wrote into the folder.
        Directory.Delete(dataPath, true);
    }

    #region Helpers
    /// <summary>
    /// A fresh main scene, as the game starts.
    /// </summary>
    private void Start()
    {
        Engine.Reset();
        // This is set before MainScene.Load because loading reads saved options back from this
        // folder, as the options test shows after its restart.
        Application.persistentDataPath = dataPath;
        // IsLoaded is static, so it would otherwise carry over from an earlier test, or from the
        // first Start in a test that restarts.
        GameManager.IsLoaded = false;
        MainScene.Load();
        // Lets the scene run for 0.2 s of game time, so start-up work is done before the test
        // looks at anything.
        Engine.Run(0.2f);
    }

    /// <summary>
    /// Quits as the player closes the game, which saves.
    /// </summary>
    private static void Quit()
    {
        Application.Quit();
        // One frame follows Quit so the game can respond to it; the options test reads back what
        // was saved at this point.
        Engine.Frame();
    }

    private static GameObject Find(string path)
    {
        GameObject found = GameObject.Find(path);
        // A missing object fails here with its path in the message, rather than surfacing later as
        // a null reference.
        Assert.True(found != null, $"{path} is not shown");
        return found;
    }

    /// <summary>
    /// An object counts as shown only when GameObject.Find returns it for that path.
    /// </summary>
    private static bool Shown(string path) => GameObject.Find(path) != null;

    private static void Click(string path)
    {
        Engine.Click(Find(path));
        // Every click is followed by 0.2 s of game time, so menus and state changes have settled
        // before the next assertion.
        Engine.Run(0.2f);
    }

    private static void Press(params KeyCode[] keys)
    {
        // All the keys are pressed together, so (LeftShift, Tab) acts as Shift+Tab.
        Engine.PressKeys(keys);
        Engine.Run(0.1f);
    }

    private static string Text(string path) => Find(path).GetComponent<TextMeshProUGUI>().text;

    /// <summary>
    /// This throws when nothing is selected, so tests read it only while a field has the focus.
    /// </summary>
    private static string Selected => EventSystem.current.currentSelectedGameObject.name;

    /// <summary>
    /// This matches the object name "girl", not the typed name, so it finds the character whatever
    /// name the player gave her.
    /// </summary>
    private static Character Girl => GameManager.Characters.Find(c => c.name == "girl");

    private static Clothing Item(Outfit outfit, string name) => outfit.Clothing.Find(c => c.Name == name);

    /// <summary>
    /// The three fields are filled in order (player, girl, headmistress), with Tab moving the focus
    /// between them.
    /// </summary>
    private static void NewGame(bool skipIntro)
    {
        Click(Main + "New Game");
        Engine.Type("Alex");
        Press(KeyCode.Tab);
        Engine.Type("Sam");
        Press(KeyCode.Tab);
        Engine.Type("Grey");
        if (skipIntro)
        {
            // Skip Intro is clicked before Start, so it applies to the game that Start begins.
            Click(NewGameMenu + "Skip Intro");
        }

        Click(NewGameMenu + "Start");
    }

    /// <summary>
    /// Clicks through the scenes playing until the game leaves the dialog; gives each line shown,
    /// "Name: Text", once it is typed out.
    /// </summary>
    private static List<string> PlayScenes()
    {
        List<string> lines = new List<string>();
        // The cap of 30 lines makes a dialog that never ends fail the assertions instead of
        // looping forever.
        for (int i = 0; i < 30 && GameManager.GameState == GameState.Dialog; i++)
        {
            // Two seconds lets each line finish typing before it is read; the click on the scene
            // then moves to the next line.
            Engine.Run(2f);
            lines.Add($"{Text("SceneManager/Scene/Dialog/Name")}: {Text("SceneManager/Scene/Dialog/Text")}");
            Engine.Click(Find("SceneManager/Scene"));
        }

        // After the dialog ends, a short run lets the map appear before the caller checks it.
        Engine.Run(0.2f);
        return lines;
    }

    /// <summary>
    /// Visits the headmistress, whose story of the hour moves the clock one step on.
    /// </summary>
    private static void VisitHeadmistress()
    {
        // Each visit moves the time of day one step (Afternoon, Evening, Night) and pays 20, so
        // money goes from 150 to 170 and then to 190.
        Click(Map + "Headmistress");
        PlayScenes();
    }

    /// <summary>
    /// The clothing sprites shown on a character.
    /// </summary>
    private static List<string> Worn(Transform character) =>
        new[] { "Outfit", "Underwear" }.Select(character.Find).Where(t => t.gameObject.activeInHierarchy)
            .SelectMany(t => t.GetComponentsInChildren<SpriteRenderer>()).Select(r => r.sprite.name).ToList();

    /// <summary>
    /// Gives the text of every notice under Canvas/Notices, in hierarchy order.
    /// </summary>
    private static List<string> Notices() =>
        Find("Canvas/Notices").GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToList();

    /// <summary>
    /// The tile of an item in a room's grids.
    /// </summary>
    private static string Tile(string room, string panel, string item) =>
        $"Canvas/{room}/Menu/Organizer/Panels/{panel}/Grid(Clone)/Container/{item}(Clone)";
    #endregion

    /// <summary>
    /// The returned path marks each instantiated copy with "(Clone)": Tile("Black Market",
    /// "Outfits", "Shoes") gives "Canvas/Black
    /// Market/Menu/Organizer/Panels/Outfits/Grid(Clone)/Container/Shoes(Clone)".
    /// </summary>
    [Fact]
    public void TheGameStartsOnTheTitleMenuWithItsMusic()
    {
        AudioSource music = Find("AudioManager/BGMSource").GetComponent<AudioSource>();
        Assert.Equal("title", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(GameState.Main, GameManager.GameState);
        Assert.Equal("Load", Text(Main + "Load/Text"));
        foreach (string button in new[] { "Load", "New Game", "Options", "Credits", "Exit" })
        {
            Assert.True(Shown(Main + button), button);
        }

        Assert.False(Shown(Main + "Resume"));
        // Engine.Render returns the drawn screen as text, so the title menu's button labels appear
        // in it.
        Assert.Contains("New Game", Engine.Render());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ANewGameTakesThreeNamesMovedBetweenWithTabAndStartsWithEnter()
    {
        Click(Main + "New Game");
        // Opening the menu gives the focus straight to the first name field.
        Assert.Equal("MC Name", Selected);
        Engine.Type("Alex");
        Press(KeyCode.Tab);
        Assert.Equal("Girl Name", Selected);
        Press(KeyCode.LeftShift, KeyCode.Tab);
        Assert.Equal("MC Name", Selected);
        // With nothing selected, as after a click on empty space, Tab leaves the focus alone.
        EventSystem.current.SetSelectedGameObject(null);
        Press(KeyCode.Tab);
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        // Clicking a field moves the focus to it, after Tab had left the focus empty.
        Click(NewGameMenu + "Names/Girl Name");
        Engine.Type("Sam");

        // The headmistress's name is empty: Enter gives it the focus instead of starting.
        Press(KeyCode.Return);
        Assert.Equal(GameState.Main, GameManager.GameState);
        Assert.Equal("Mistress Name", Selected);
        Engine.Type("Grey");
        Press(KeyCode.Return);

        // With all three names filled, Enter starts the game on the Welcome scene.
        Assert.Equal(GameState.Dialog, GameManager.GameState);
        Assert.Equal("Welcome", SceneManager.CurrentScene.name);
        // The characters keep the order the names were typed in.
        Assert.Equal(new[] { "Alex", "Sam", "Grey" }, GameManager.Characters.Select(c => c.Name));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkippingTheIntroGoesStraightToTheMapWithItsRewards()
    {
        NewGame(skipIntro: true);

        Assert.Equal(GameState.Map, GameManager.GameState);
        Assert.True(Shown(Map + "Office"));
        Assert.True(StoryManager.StoryArcs[0].Stories.All(s => s.Completed));
        // 150 equals the money after playing the intro, so skipping it gives the same reward.
        Assert.Equal(150, GameManager.GameData.Money);
        Assert.Equal(TimeOfDay.Afternoon, GameManager.GameData.DateData.TimeOfDay);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheIntroPlaysToItsEndAndItsRewardsShow()
    {
        NewGame(skipIntro: false);
        List<string> lines = PlayScenes();

        // Each entry has the "Name: Text" form built by PlayScenes, in the order the lines were
        // shown.
        Assert.Equal(new[]
        {
            "Grey: Welcome to the school, Alex.",
            "Grey: This is your student, Sam.",
            "Sam: Nice to meet you, Alex.",
            "Sam: Shall we start the lessons?"
        }, lines);
        Assert.Equal(GameState.Map, GameManager.GameState);
        List<string> notices = Notices();
        Assert.Contains("Your first day is over", notices);
        Assert.Contains("+ $50", notices);
        Assert.Contains("+ Discipline", notices);
        Assert.Equal(150, GameManager.GameData.Money);
        Assert.Equal(0.5f, GameManager.GameData.GetSkillByType(SkillType.Discipline).Experience);
        // Stress is a float, so it is compared to three decimal places.
        Assert.Equal(0.1f, GameManager.GameData.Stress, 3);
        Assert.Equal("Afternoon Aug Mon 1st", Text(Map + "Date Money Bar/Date"));
        Assert.Equal("$150", Text(Map + "Date Money Bar/Money"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheMapShowsToolTipsAndClosedHoursAndOpensTheBlackMarketAtNight()
    {
        NewGame(skipIntro: true);
        Engine.Hover(Find(Map + "Office"));
        Engine.Run(0.2f);
        Assert.Equal("Office", Text("Canvas/ToolTip/Text"));

        // By day the black market is not there to click.
        Click(Map + "Black Market");
        // Clicking the hidden black market leaves the game on the map.
        Assert.Equal(GameState.Map, GameManager.GameState);
        Click(Map + "Dressing Room");
        Assert.Equal(GameState.DressingRoom, GameManager.GameState);
        Click("Canvas/Dressing Room/Back");

        VisitHeadmistress();
        VisitHeadmistress();
        // Two visits move the clock from Afternoon through Evening to Night.
        Assert.Equal(TimeOfDay.Night, GameManager.GameData.DateData.TimeOfDay);
        Engine.Hover(Find(Map + "Office"));
        Engine.Run(0.2f);
        // At night the office's tooltip gains a second line, and clicking the office leaves the
        // game on the map.
        Assert.Equal("Office\n(Closed)", Text("Canvas/ToolTip/Text"));
        Click(Map + "Office");
        Assert.Equal(GameState.Map, GameManager.GameState);

        Engine.Hover(Find(Map + "Black Market"));
        Engine.Run(0.2f);
        Assert.Equal("Black Market", Text("Canvas/ToolTip/Text"));
        Click(Map + "Black Market");
        Assert.Equal(GameState.BlackMarket, GameManager.GameState);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheOfficeShowsItsTabsAndStatsAndPlaysTraining()
    {
        NewGame(skipIntro: true);
        Click(Map + "Office");
        Assert.Equal(GameState.Office, GameManager.GameState);
        Assert.Equal(1, Find("Canvas/Office/GirlContainer").transform.childCount);
        Assert.True(Shown("Canvas/Office/Panels/Training/Discipline"));
        // The stats panel stays hidden until its tab is clicked; the tabs swap which panel is
        // shown.
        Assert.False(Shown("Canvas/Office/Panels/Stats"));

        Click("Canvas/Office/Panels/Tabs/Stats");
        Engine.Run(0.5f);
        Assert.False(Shown("Canvas/Office/Panels/Training"));
        Assert.Equal("Discipline Level: 0", Text("Canvas/Office/Panels/Stats/Discipline/Level"));
        Assert.Equal("Stress 10%", Text("Canvas/Office/Panels/Stats/Stress/Level"));
        Assert.Equal("Corruption Level: 0", Text("Canvas/Office/Panels/Stats/Corruption/Level"));
        // The bar's x scale matches the Discipline experience of 0.5 given by the intro's rewards.
        Assert.Equal(0.5f, Find("Canvas/Office/Panels/Stats/Discipline/Bar").transform.localScale.x, 3);

        Click("Canvas/Office/Panels/Tabs/Training");
        Click("Canvas/Office/Panels/Training/Charm");
        Assert.Equal("Lesson Start", SceneManager.CurrentScene.name);
        List<string> lines = PlayScenes();
        // The empty name before the colon marks a line shown with no speaker.
        Assert.Contains(": The lesson begins.", lines);
        Assert.Equal("Alex: Smile and greet the guests.", lines.Last());
        Assert.Equal(GameState.Map, GameManager.GameState);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheHeadmistressPaysAndMovesTheClockOn()
    {
        NewGame(skipIntro: true);
        Click(Map + "Headmistress");
        Assert.Equal("Afternoon Visit", SceneManager.CurrentScene.name);
        // The visit shows a single line and pays 20, moving money from 150 to 170.
        Assert.Equal(new[] { "Grey: Good afternoon. Here is your pay." }, PlayScenes());
        Assert.Equal(TimeOfDay.Evening, GameManager.GameData.DateData.TimeOfDay);
        Assert.Equal(170, GameManager.GameData.Money);

        Click(Map + "Headmistress");
        Assert.Equal("Evening Visit", SceneManager.CurrentScene.name);
        PlayScenes();
        Assert.Equal(TimeOfDay.Night, GameManager.GameData.DateData.TimeOfDay);
        Assert.Equal(GameState.Map, GameManager.GameState);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheDressingRoomPutsItemsOnAndTakesThemOff()
    {
        NewGame(skipIntro: true);
        Click(Map + "Dressing Room");
        // At the start there is no Shoes tile in the dressing room's outfits grid.
        Assert.False(Shown(Tile("Dressing Room", "Outfits", "Shoes")));

        // Each tile click toggles its item: the Hat goes on and the Shirt comes off.
        Click(Tile("Dressing Room", "Outfits", "Hat"));
        Assert.True(Item(Girl.Outfit, "Hat").IsEnabled);
        Click(Tile("Dressing Room", "Outfits", "Shirt"));
        Assert.False(Item(Girl.Outfit, "Shirt").IsEnabled);

        Transform girl = Find("Canvas/Dressing Room/CharacterContainer").transform.GetChild(0);
        // The sprites come from the outfit first and then the underwear: the Shirt is gone and the
        // Hat is worn.
        Assert.Equal(new[] { "skirt", "socks", "hat", "undershirt", "underpants" }, Worn(girl));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HideOutfitShowsTheUnderwearAndUntickingDressesHerAgain()
    {
        NewGame(skipIntro: true);
        Click(Map + "Dressing Room");
        Transform girl = Find("Canvas/Dressing Room/CharacterContainer").transform.GetChild(0);

        Click("Canvas/Dressing Room/Hide Outfit");
        // Hiding deactivates the Outfit child, so only the underwear sprites remain; a second
        // click restores the full outfit.
        Assert.False(girl.Find("Outfit").gameObject.activeInHierarchy);
        Assert.Equal(new[] { "undershirt", "underpants" }, Worn(girl));

        Click("Canvas/Dressing Room/Hide Outfit");
        Assert.True(girl.Find("Outfit").gameObject.activeInHierarchy);
        Assert.Equal(new[] { "shirt", "skirt", "socks", "undershirt", "underpants" }, Worn(girl));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheBlackMarketSellsWhatTheMoneyBuysAndCancels()
    {
        NewGame(skipIntro: true);
        VisitHeadmistress();
        VisitHeadmistress();
        Click(Map + "Black Market");
        // 190 is 150 plus two visits' pay of 20 each.
        Assert.Equal(190, GameManager.GameData.Money);

        Click(Tile("Black Market", "Outfits", "Shoes"));
        Assert.Equal("Buy Shoes - $50?", Text("Canvas/DialogBox/Text"));
        // Cancel closes the dialog box without charging anything.
        Click("Canvas/DialogBox/Cancel");
        Assert.False(Shown("Canvas/DialogBox"));
        Assert.Equal(190, GameManager.GameData.Money);

        Click(Tile("Black Market", "Outfits", "Shoes"));
        Click("Canvas/DialogBox/Confirm");
        // Confirming subtracts the $50 price (190 - 50 = 140), and the bought item's tile leaves
        // the market.
        Assert.Equal(140, GameManager.GameData.Money);
        Assert.True(Item(Girl.Outfit, "Shoes").IsBought);
        Assert.False(Shown(Tile("Black Market", "Outfits", "Shoes")));

        Click(Tile("Black Market", "Outfits", "Jacket"));
        Click("Canvas/DialogBox/Confirm");
        // The Jacket is not affordable with 140, so money and ownership stay the same and a notice
        // is shown.
        Assert.Equal(140, GameManager.GameData.Money);
        Assert.False(Item(Girl.Outfit, "Jacket").IsBought);
        Assert.Contains("Not enough money", Notices());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheOptionsTakeEffectAndAreKeptAfterARestart()
    {
        Click(Main + "Options");
        Find(Options + "Music").GetComponent<Slider>().value = 0.5f;
        // The music source's volume follows the slider but is not equal to the slider value.
        Assert.Equal(0.4f, Find("AudioManager/BGMSource").GetComponent<AudioSource>().volume, 3);
        // Language index 1 switches the menu text to Spanish.
        Find(Options + "Language").GetComponent<TMP_Dropdown>().value = 1;
        Assert.Equal("Volver", Text(Options + "Back/Text"));
        Find(Options + "Text Speed").GetComponent<TMP_Dropdown>().value = 2;
        Assert.Equal(0.01f, OptionsMenuManager.TextSpeed);
        // The modulo moves to the next mode and wraps around: if the current mode is the last
        // index, the next one is 0.
        int resolution = (OptionsMenuManager.Resolution + 1) % OptionsMenuManager.Resolutions.Length;
        Find(Options + "Resolution").GetComponent<TMP_Dropdown>().value = resolution;
        Resolution mode = OptionsMenuManager.Resolutions[resolution];
        // The Fullscreen toggle starts on, so this click turns full screen off; the screen width
        // follows the mode chosen above.
        Click(Options + "Fullscreen");
        Assert.False(Screen.fullScreen);
        Assert.Equal(mode.width, Screen.currentResolution.width);
        Quit();

        // The restart loads a new scene from the same data folder, so every option below must have
        // been saved by Quit.
        Start();
        Assert.Equal("Opciones", Text(Main + "Options/Text"));
        Assert.Equal(0.5f, OptionsMenuManager.MusicVolume);
        Assert.Equal(0.4f, Find("AudioManager/BGMSource").GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.01f, OptionsMenuManager.TextSpeed);
        Assert.Equal(resolution, OptionsMenuManager.Resolution);
        Assert.False(OptionsMenuManager.IsFullscreen);
        Click(Main + "Options");
        // The controls also show the restored values, not just the option fields.
        Assert.Equal(0.5f, Find(Options + "Music").GetComponent<Slider>().value);
        Assert.Equal(1, Find(Options + "Language").GetComponent<TMP_Dropdown>().value);
        Assert.False(Find(Options + "Fullscreen").GetComponent<Toggle>().isOn);

        // Typed fast: the line is whole a moment after the opening fade, and in Spanish.
        Click(Options + "Back");
        NewGame(skipIntro: false);
        // 1.2 s covers the opening fade, and the fast text speed types the whole line in that
        // time.
        Engine.Run(1.2f);
        Assert.Equal("Bienvenido a la escuela, Alex.", Text("SceneManager/Scene/Dialog/Text"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EscapeOpensTheMenuAndResumeGoesBack()
    {
        NewGame(skipIntro: false);
        Engine.Run(2f);
        Press(KeyCode.Escape);
        // Escape opens the main menu in its in-game form, with Resume instead of New Game, and
        // hides the dialog.
        Assert.Equal(GameState.Main, GameManager.GameState);
        Assert.True(Shown(Main + "Resume"));
        Assert.False(Shown(Main + "New Game"));
        Assert.False(Shown("SceneManager/Scene"));

        Click(Main + "Resume");
        Assert.Equal(GameState.Dialog, GameManager.GameState);
        Assert.False(Shown("Canvas/Main Menu"));
        // Resuming returns to the same first line instead of restarting the scene.
        Assert.Equal("Welcome to the school, Alex.", Text("SceneManager/Scene/Dialog/Text"));

        PlayScenes();
        // Escape also works from the map, and resuming leaves the money as it was.
        Press(KeyCode.Escape);
        Assert.True(Shown(Main + "Resume"));
        Assert.False(Shown(Map + "Office"));
        Click(Main + "Resume");
        Assert.Equal(GameState.Map, GameManager.GameState);
        Assert.True(Shown(Map + "Office"));
        Assert.Equal(150, GameManager.GameData.Money);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WShowsTheHistoryAndGoesBack()
    {
        NewGame(skipIntro: false);
        Engine.Run(2f);
        // The click moves to the second line, so the log holds two lines joined by a newline.
        Engine.Click(Find("SceneManager/Scene"));
        Engine.Run(2f);

        Press(KeyCode.W);
        Assert.Equal(GameState.HistoryLog, GameManager.GameState);
        Assert.False(Shown("SceneManager/Scene"));
        Assert.Equal("Grey: Welcome to the school, Alex.\nGrey: This is your student, Sam.", Text("Canvas/History Log/Text"));

        // W toggles the log: a second press returns to the dialog and hides the log.
        Press(KeyCode.W);
        Assert.Equal(GameState.Dialog, GameManager.GameState);
        Assert.True(Shown("SceneManager/Scene"));
        Assert.False(Shown("Canvas/History Log"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheCreditsShowTheirTextAndOpenTheLink()
    {
        Click(Main + "Credits");
        Assert.False(Shown(Main + "Load"));
        Assert.Equal("Made by the game's team.\nArt and sound are placeholders.", Text("Canvas/Main Menu/Credits/Text"));

        StringWriter console = new StringWriter();
        TextWriter output = Console.Out;
        // Console.Out is redirected to capture what the link click writes; finally restores it
        // even if the click fails, so later tests keep the real output.
        Console.SetOut(console);
        try
        {
            Click("Canvas/Main Menu/Credits/Link");
        }
        finally
        {
            Console.SetOut(output);
        }

        Assert.Contains("https://example.com/", console.ToString());
        Click("Canvas/Main Menu/Credits/Back");
        Assert.True(Shown(Main + "Load"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ExitSavesAndLoadRestoresTheGame()
    {
        NewGame(skipIntro: true);
        VisitHeadmistress();
        Click(Map + "Dressing Room");
        Click(Tile("Dressing Room", "Outfits", "Hat"));
        // Worn after the last time step, which saves: only Exit saves it.
        Click("Canvas/Dressing Room/Back");
        Press(KeyCode.Escape);
        Click(Main + "Exit");
        // Exit ends the game, so isPlaying becomes false.
        Assert.False(Application.isPlaying);

        Start();
        // The Hat only comes back after Load, so the fresh start shows the new-game state.
        Assert.False(Item(Girl.Outfit, "Hat").IsEnabled);
        Click(Main + "Load");
        Assert.Equal(GameState.Map, GameManager.GameState);
        // One visit before exiting gives Evening and 170 money.
        Assert.Equal("Evening Aug Mon 1st", Text(Map + "Date Money Bar/Date"));
        Assert.Equal(170, GameManager.GameData.Money);
        Assert.Equal(0.1f, GameManager.GameData.Stress, 3);
        Assert.Equal(0.5f, GameManager.GameData.GetSkillByType(SkillType.Discipline).Experience);
        Assert.True(Item(Girl.Outfit, "Hat").IsEnabled);
        Assert.Equal("Sam", Girl.Name);
        Assert.True(StoryManager.StoryArcs[0].Stories.All(s => s.Completed));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LoadWithNoSaveDoesNothing()
    {
        // The fresh data folder has no save, so Load leaves the main menu unchanged and IsLoaded
        // stays false.
        Click(Main + "Load");

        Assert.Equal(GameState.Main, GameManager.GameState);
        Assert.False(GameManager.IsLoaded);
        Assert.True(Shown(Main + "Load"));
        Assert.False(Shown(Map + "Office"));
        Assert.Empty(Engine.Exceptions);
    }
}
