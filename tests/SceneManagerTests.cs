/*
 * Plays whole scenes through SceneManager and checks what the player would see. The constructor
 * builds inactive roots for GameManager, OptionsMenuManager, AudioManager, Canvas and
 * SceneManager, and wires SceneManager's serialized fields to children of a dialog panel. It then
 * activates all the roots together and subscribes to game-state and end-of-scene events. Each test
 * builds Scene, Stage and Statement data with the factory helpers, starts a scene, and drives it
 * with frames, timed runs, clicks and key presses. Dispose undoes the subscriptions and static
 * flags, resets Engine and deletes the temporary folder, so each test starts fresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Scenes played through SceneManager, with the managers it reaches built through the stand-in.
/// </summary>
public class SceneManagerTests : IDisposable
{
    /// <summary>
    /// A new GUID per test instance gives each test its own folder for persistent data, and Dispose
    /// deletes it recursively.
    /// </summary>
    private readonly string dataPath = Path.Combine(Path.GetTempPath(), "trainer-scene-" + Guid.NewGuid());
    /// <summary>
    /// Records every GameState raised by OnGameStateChanged, in order, so tests can compare the
    /// whole sequence.
    /// </summary>
    private readonly List<GameState> states = new List<GameState>();
    /// <summary>
    /// Records each scene that EndOfScene reports, in order.
    /// </summary>
    private readonly List<Scene> ended = new List<Scene>();
    private readonly Character girl;
    private readonly Character mistress;
    private readonly GameObject prefabs;
    private readonly TextMeshProUGUI nameBox;
    private readonly TextMeshProUGUI textBox;
    private readonly TextMeshProUGUI historyText;
    private readonly RawImage portrait;
    private readonly GameObject left;
    private readonly GameObject center;
    private readonly GameObject right;

    public SceneManagerTests()
    {
        // Engine is reset before anything is built, so objects left by an earlier test are not
        // part of this one.
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        GameManager.IsLoaded = false;
        // Registers one sorting layer per SpriteLayers value, named after the enum member and
        // given its numeric value as the id.
        SortingLayer.layers = Enum.GetValues(typeof(SpriteLayers)).Cast<SpriteLayers>()
            .Select(l => new SortingLayer(l.ToString(), (int)l)).ToArray();

        // The prefab holder is inactive, so character prefabs and expression parts under it stay
        // inactive in the hierarchy.
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The mc character is never placed on stage, but it has to be in the GameManager list for
        // "[mc]" to become "Bob".
        Character mc = MakeCharacter("mc", "Bob");
        girl = MakeCharacter("girl", "Alice");
        mistress = MakeCharacter("mistress", "Mrs Grey");

        // Roots are created inactive, so every component gets its fields before the activation
        // loop turns the roots on.
        GameObject gameManager = Root("GameManager");
        Engine.SetSerialized(gameManager.AddComponent<GameManager>(), "characters", new List<Character> { mc, girl, mistress });
        Engine.SetSerialized(gameManager.GetComponent<GameManager>(), "scenes", new List<Scene>());

        GameObject options = Root("OptionsMenuManager");
        OptionsMenuManager optionsManager = options.AddComponent<OptionsMenuManager>();
        optionsManager.MasterSlider = Child(options, "Master").AddComponent<Slider>();
        optionsManager.MusicSlider = Child(options, "Music").AddComponent<Slider>();
        optionsManager.SFXSlider = Child(options, "SFX").AddComponent<Slider>();
        optionsManager.SpeedDropdown = Child(options, "Speed").AddComponent<TMP_Dropdown>();
        optionsManager.LanguageDropdown = Child(options, "Language").AddComponent<TMP_Dropdown>();
        optionsManager.ResolutionDropdown = Child(options, "Resolution").AddComponent<TMP_Dropdown>();
        optionsManager.FullscreenToggle = Child(options, "Fullscreen").AddComponent<Toggle>();

        GameObject audio = Root("AudioManager");
        audio.AddComponent<AudioManager>().Sounds = new List<Sound> { new Sound { Name = "Title" } };
        Child(audio, "BGMSource").AddComponent<AudioSource>();
        Child(audio, "SFXObjects");

        GameObject canvas = Root("Canvas");
        Image background = Child(canvas, "Background").AddComponent<Image>();
        // The History Log parent is reused by the history test as the object the HistoryLog menu
        // shows and hides.
        historyText = Child(Child(canvas, "History Log"), "Text").AddComponent<TextMeshProUGUI>();

        GameObject sceneManager = Root("SceneManager");
        SceneManager manager = sceneManager.AddComponent<SceneManager>();
        GameObject panel = Child(sceneManager, "Scene");
        // The panel starts hidden; the first test expects it active while a scene plays and hidden
        // again once the queue is empty.
        panel.SetActive(false);
        left = Child(panel, "Left");
        center = Child(panel, "Center");
        right = Child(panel, "Right");
        portrait = Child(panel, "Portrait").AddComponent<RawImage>();
        nameBox = Child(panel, "Name").AddComponent<TextMeshProUGUI>();
        textBox = Child(panel, "Text").AddComponent<TextMeshProUGUI>();
        Engine.SetSerialized(manager, "background", background);
        Engine.SetSerialized(manager, "canvasScene", panel);
        Engine.SetSerialized(manager, "foreground", Child(panel, "Foreground").AddComponent<Image>());
        Engine.SetSerialized(manager, "fullArtCG", Child(panel, "CG").AddComponent<Image>());
        Engine.SetSerialized(manager, "leftContainer", left);
        Engine.SetSerialized(manager, "centerContainer", center);
        Engine.SetSerialized(manager, "rightContainer", right);
        Engine.SetSerialized(manager, "portrait", portrait);
        Engine.SetSerialized(manager, "nameBox", nameBox);
        Engine.SetSerialized(manager, "textBox", textBox);
        Engine.SetSerialized(manager, "historyText", historyText);

        // All roots are activated together, after every field is wired.
        foreach (GameObject root in new[] { gameManager, options, audio, canvas, sceneManager })
        {
            root.SetActive(true);
        }

        // Handlers are attached after activation; the first test still clears the states list
        // after its first frame, so only changes caused by the scene are compared.
        GameManager.OnGameStateChanged += states.Add;
        SceneManager.EndOfScene += ended.Add;
    }

    public void Dispose()
    {
        // These events are static, so handlers left attached would keep filling this instance's
        // lists during later tests.
        GameManager.OnGameStateChanged -= states.Add;
        SceneManager.EndOfScene -= ended.Add;
        GameManager.IsLoaded = false;
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }

    [Fact]
    public void TwoStagesPlayByClicksThenTheQueuedSceneThenTheMap()
    {
        // The first stage has two statements spoken by the girl, with her on the left facing left
        // and the mistress on the right facing right. The second stage is narration with only the
        // mistress, in the centre.
        Scene first = MakeScene("First",
            MakeStage(girl, new[] { "Hello [mc].", "How are you?" },
                Place(girl, Position.Left, true), Place(mistress, Position.Right, false)),
            MakeStage(null, new[] { "The bell rings." }, Place(mistress, Position.Center, true)));
        Scene second = MakeScene("Second", MakeStage(mistress, new[] { "Sit down." }, Place(mistress, Position.Center, true)));
        // One frame runs before the scene starts, so start-up state changes can be cleared and
        // left out of the comparison.
        Engine.Frame();
        states.Clear();

        // The second scene is queued before the first starts. It is expected to begin by itself
        // when the first ends, with no second StartScene call.
        SceneManager.SceneQueue.Enqueue(second);
        SceneManager.StartScene(first, 0);
        Engine.Frame();

        Assert.Equal(new[] { GameState.Dialog }, states);
        Assert.True(SceneManager.CanvasScene.activeSelf);
        Assert.Same(first, SceneManager.CurrentScene);
        Assert.Equal("Alice", nameBox.text);
        Assert.True(portrait.gameObject.activeSelf);
        Assert.NotNull(portrait.texture);
        Assert.Same(girl.DialogTexture, portrait.texture);
        Assert.Equal(1, left.transform.childCount);
        Assert.Same(girl, left.transform.GetChild(0).GetComponent<CharController>().Character);
        // Facing left shows as a localScale.x of 1 and facing right as -1.
        Assert.Equal(1f, left.transform.GetChild(0).localScale.x);
        Assert.Same(mistress, right.transform.GetChild(0).GetComponent<CharController>().Character);
        Assert.Equal(-1f, right.transform.GetChild(0).localScale.x);

        // "[mc]" is replaced by the mc character's Name, "Bob".
        Assert.Equal("Hello Bob.", Read());
        Next();
        Assert.Equal("How are you?", Read());
        Next();
        // Moving to the next stage does not end the scene, so nothing has been reported yet.
        Assert.Empty(ended);

        Assert.Equal("The bell rings.", Read());
        // A null speaker empties the name box and hides the portrait. The left and right
        // containers lose the previous stage's characters.
        Assert.Equal(string.Empty, nameBox.text);
        Assert.False(portrait.gameObject.activeSelf);
        Assert.Equal(0, left.transform.childCount);
        Assert.Equal(0, right.transform.childCount);
        Assert.Same(mistress, center.transform.GetChild(0).GetComponent<CharController>().Character);
        Next();

        Assert.Equal("Sit down.", Read());
        // The first scene is reported once the queued one starts. The state list still holds only
        // Dialog, so the change between queued scenes raises no state change.
        Assert.Equal(new[] { first }, ended);
        Assert.Same(second, SceneManager.CurrentScene);
        Assert.Equal("Mrs Grey", nameBox.text);
        Assert.Equal(new[] { GameState.Dialog }, states);

        Next();

        // After the last statement of the last queued scene, both scenes have ended, the state
        // moves to Map, the panel hides and the centre container is emptied.
        Assert.Equal(new[] { first, second }, ended);
        Assert.Equal(new[] { GameState.Dialog, GameState.Map }, states);
        Assert.Equal(GameState.Map, GameManager.GameState);
        Assert.False(SceneManager.CanvasScene.activeSelf);
        Assert.Equal(0, center.transform.childCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AStartingEffectThatIsWaitedForHoldsTheText()
    {
        Scene scene = MakeScene("Fade", MakeStage(girl, new[] { "After the fade." }, Place(girl, Position.Center, true)));
        // A fade becomes the starting effect of the only statement.
        scene.Stages[0].Statements[0].StartingEffect = EffectBuilder.CreateEffect(Effects.Fade);
        Engine.Frame();

        SceneManager.StartScene(scene, 0);
        // At 0.9 seconds the fade object is still under SceneManager and no text is shown. At 1.2
        // seconds in total, the text is typed and the object is gone.
        Engine.Run(0.9f);

        Assert.Equal(string.Empty, textBox.text);
        Assert.NotNull(GameObject.Find("SceneManager/FadeEffect"));

        Engine.Run(0.3f);

        Assert.NotEmpty(textBox.text);
        Assert.Equal("After the fade.", Read());
        Assert.Null(GameObject.Find("SceneManager/FadeEffect"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AClickCancelsARunningEffectAndTheTextGoesOn()
    {
        Scene scene = MakeScene("Fade", MakeStage(girl, new[] { "No fade.", "Next." }, Place(girl, Position.Center, true)));
        scene.Stages[0].Statements[0].StartingEffect = EffectBuilder.CreateEffect(Effects.Fade);
        Engine.Frame();

        SceneManager.StartScene(scene, 0);
        Engine.Run(0.1f);
        // A click 0.1 seconds into the fade removes the effect object. The statement then types
        // within 0.3 seconds, and the next click still advances.
        Engine.Click(textBox.gameObject);
        Engine.Frame();

        Assert.Null(GameObject.Find("SceneManager/FadeEffect"));
        Engine.Run(0.3f);
        Assert.Equal("No fade.", textBox.text);
        Next();
        Assert.Equal("Next.", Read());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AClickCompletesTheTypingAndTheNextClickGoesOn()
    {
        Scene scene = MakeScene("Typing", MakeStage(null, new[] { "A rather long line of narration.", "Short." }));
        Engine.Frame();

        SceneManager.StartScene(scene, 0);
        Engine.Run(0.2f);

        Assert.NotEmpty(textBox.text);
        // StartsWith(textBox.text, full line) checks that the shown text is a prefix of the full
        // line. After 0.2 seconds it holds fewer than 15 characters.
        Assert.True(textBox.text.Length < 15, textBox.text);
        Assert.StartsWith(textBox.text, "A rather long line of narration.");

        // The first click completes the line at once, with no frame run, and further time leaves
        // it unchanged.
        Engine.Click(textBox.gameObject);
        Assert.Equal("A rather long line of narration.", textBox.text);
        Engine.Run(0.2f);
        Assert.Equal("A rather long line of narration.", textBox.text);

        Next();
        // Right after the advancing frame, the next statement is only partly typed.
        Assert.True(textBox.text.Length < "Short.".Length, textBox.text);
        Assert.Equal("Short.", Read());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WShowsTheHistoryOldestFirstAndWTakesBackToTheDialog()
    {
        // A MenuManager is built with a Main menu and the History Log object as the HistoryLog
        // menu, so historyText sits inside the menu that W opens.
        GameObject menus = Root("MenuManager");
        GameObject main = Child(menus, "Main");
        main.AddComponent<MenuTypeComponent>().MenuType = Menus.Main;
        GameObject log = historyText.transform.parent.gameObject;
        log.AddComponent<MenuTypeComponent>().MenuType = Menus.HistoryLog;
        Engine.SetSerialized(menus.AddComponent<MenuManager>(), "menuObjects", new List<GameObject> { main, log });
        menus.SetActive(true);
        Scene scene = MakeScene("Talk",
            MakeStage(girl, new[] { "Hello [mc].", "Nice day." }, Place(girl, Position.Left, true)),
            MakeStage(null, new[] { "She leaves." }));
        Engine.Frame();
        // GameManager.IsLoaded is set only in this test, after the first frame. It is cleared
        // again before the last assertion, and Dispose clears it as well.
        GameManager.IsLoaded = true;

        SceneManager.StartScene(scene, 0);
        // Alternating Read and Next walks all three statements across both stages, so each one
        // reaches the history.
        Read();
        Next();
        Read();
        Next();
        Read();
        Engine.PressKeys(KeyCode.W);
        Engine.Frame();

        Assert.Equal(GameState.HistoryLog, GameManager.GameState);
        // Each history entry is "Speaker: text", with "Narration" for a null speaker. Entries are
        // joined by newlines, oldest first.
        Assert.Equal("Alice: Hello Bob.\nAlice: Nice day.\nNarration: She leaves.", historyText.text);
        Assert.False(SceneManager.CanvasScene.activeSelf);

        Engine.PressKeys(KeyCode.W);
        Engine.Frame();

        // A second W press returns to Dialog, shows the panel again and keeps the statement that
        // was on screen.
        Assert.Equal(GameState.Dialog, GameManager.GameState);
        Assert.True(SceneManager.CanvasScene.activeSelf);
        Assert.Equal("She leaves.", textBox.text);
        GameManager.IsLoaded = false;
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Waits until the statement is typed and returns the text shown.
    /// </summary>
    private string Read()
    {
        // One second is enough for every statement in these tests to finish typing, the longest
        // being 32 characters.
        Engine.Run(1f);
        return textBox.text;
    }

    /// <summary>
    /// Clicks the dialog and runs a frame.
    /// </summary>
    private void Next()
    {
        // The frame after the click lets the click take effect before the caller asserts or reads
        // again.
        Engine.Click(textBox.gameObject);
        Engine.Frame();
    }

    private static GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        // Callers activate roots themselves once their components are configured.
        root.SetActive(false);
        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Children keep their own active flag, so they become active in the hierarchy along with
        // their root.
        child.transform.SetParent(parent.transform);
        return child;
    }

    private Character MakeCharacter(string asset, string name)
    {
        // Each prefab gets "Base" with a SpriteRenderer and a "HeadCamera" child. The brow, eyes
        // and mouth parts sit directly under the prefab holder, not under this prefab.
        GameObject prefab = Child(prefabs, asset);
        Child(prefab, "Base").AddComponent<SpriteRenderer>();
        Child(prefab, "HeadCamera");
        Expression expression = new Expression();
        expression.Brow = Child(prefabs, "Brow");
        expression.Eyes = Child(prefabs, "Eyes");
        expression.Mouth = Child(prefabs, "Mouth");
        new[] { expression.Brow, expression.Eyes, expression.Mouth }.ToList().ForEach(p => p.AddComponent<SpriteRenderer>());
        ExpressionPreset preset = ScriptableObject.CreateInstance<ExpressionPreset>();
        preset.Expression = expression;

        Character character = ScriptableObject.CreateInstance<Character>();
        // The asset name is the object's name, while Name is the display text the name box and
        // history show.
        character.name = asset;
        character.Name = name;
        character.Prefab = prefab;
        character.Expressions = new List<ExpressionPreset> { preset };
        return character;
    }

    private static CharacterSceneData Place(Character character, Position position, bool facingLeft)
    {
        return new CharacterSceneData(character) { Position = position, IsFacingLeft = facingLeft };
    }

    private static Stage MakeStage(Character speaker, string[] texts, params CharacterSceneData[] characters)
    {
        // A null speaker makes the stage narration.
        Stage stage = new Stage { Speaker = speaker };
        stage.CharacterSceneData.AddRange(characters);
        // Each text becomes one Statement, in the order given.
        stage.Statements.AddRange(texts.Select(t => new Statement { Text = t }));
        return stage;
    }

    private static Scene MakeScene(string name, params Stage[] stages)
    {
        Scene scene = ScriptableObject.CreateInstance<Scene>();
        scene.name = name;
        // Stages play in the order they are passed.
        scene.Stages.AddRange(stages);
        return scene;
    }
}
