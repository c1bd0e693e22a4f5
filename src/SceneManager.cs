using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Singleton that plays scenes: it shows each stage, types its statements, runs their effects and
/// moves on when the dialog is clicked.
/// </summary>
public class SceneManager : MonoBehaviour, IPointerClickHandler
{
    #region Singleton
    private static SceneManager instance;
    #endregion

    [SerializeField] private Image background;
    [SerializeField] private GameObject canvasScene;
    [SerializeField] private Image foreground;
    [SerializeField] private Image fullArtCG;
    [SerializeField] private GameObject leftContainer;
    [SerializeField] private GameObject centerContainer;
    [SerializeField] private GameObject rightContainer;
    [SerializeField] private RawImage portrait;
    [SerializeField] private TextMeshProUGUI nameBox;
    [SerializeField] private TextMeshProUGUI textBox;
    [SerializeField] private TextMeshProUGUI historyText;

    private readonly List<GameObject> characters = new List<GameObject>();
    private readonly List<StatementHistroy> history = new List<StatementHistroy>();

    private int statementIndex;
    private Effect runningEffect;
    private string text = string.Empty;
    private float typingTime;
    private bool isTyping;

    #region Static Public Members
    /// <summary>
    /// The full-screen background image, also used by the menus and the shake effect.
    /// </summary>
    public static Image Background => instance.background;

    /// <summary>
    /// The scene's panel; effects put their overlay under its parent.
    /// </summary>
    public static GameObject CanvasScene => instance.canvasScene;

    /// <summary>
    /// The scene playing, or null when none is.
    /// </summary>
    public static Scene CurrentScene { get; private set; }

    /// <summary>
    /// Scenes played one after another once the current one ends.
    /// </summary>
    public static Queue<Scene> SceneQueue { get; set; } = new Queue<Scene>();

    /// <summary>
    /// Raised with the scene when it has ended, before the next one starts.
    /// </summary>
    public static event Action<Scene> EndOfScene;

    /// <summary>
    /// Plays the scene from the given stage, in the Dialog state.
    /// </summary>
    public static void StartScene(Scene scene, int stage)
    {
        CurrentScene = scene;
        scene.StageIndex = stage;

        if (GameManager.GameState != GameState.Dialog)
        {
            GameManager.SetGameState(GameState.Dialog);
        }

        instance.canvasScene.SetActive(true);
        instance.ShowStage();
    }
    #endregion

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        SceneQueue = new Queue<Scene>();
        CurrentScene = null;
        GameManager.OnGameStateChanged += OnGameStateChanged;
    }

    private void OnDestroy()
    {
        GameManager.OnGameStateChanged -= OnGameStateChanged;
    }

    /// <summary>
    /// Types the statement's text one character per OptionsMenuManager.TextSpeed seconds.
    /// </summary>
    private void Update()
    {
        if (!isTyping)
        {
            return;
        }

        typingTime += Time.deltaTime;
        int shown = Math.Min(text.Length, (int)(typingTime / OptionsMenuManager.TextSpeed));
        textBox.text = text.Substring(0, shown);
        isTyping = shown < text.Length;
    }

    /// <summary>
    /// A click cancels a running effect, or completes the typing, or else ends the statement.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (runningEffect != null)
        {
            runningEffect.CancelEffect();
        }
        else if (isTyping)
        {
            isTyping = false;
            textBox.text = text;
        }
        else
        {
            Effect ending = CurrentScene.CurrentStage.GetStatement(statementIndex).EndingEffect;
            RunEffect(ending, NextStatement);
        }
    }

    #region Stage
    /// <summary>
    /// Shows the current stage's art, music and characters, then its first statement.
    /// </summary>
    private void ShowStage()
    {
        Stage stage = CurrentScene.CurrentStage;

        ClearCharacters();

        if (stage.Background != null)
        {
            background.sprite = stage.Background;
            background.color = Color.white;
        }

        foreground.sprite = stage.Foreground;
        foreground.gameObject.SetActive(stage.Foreground != null);
        fullArtCG.sprite = stage.FullArtCG;
        fullArtCG.gameObject.SetActive(stage.FullArtCG != null);

        if (stage.BGM != null)
        {
            AudioManager.PlayBGM(stage.BGM);
        }

        CharacterSceneData speakerData = stage.GetSpeakerData();
        portrait.gameObject.SetActive(false);

        foreach (CharacterSceneData csd in stage.CharacterSceneData)
        {
            GameObject character = csd.Character.GetInstance(csd);
            character.transform.SetParent(GetContainer(csd.Position).transform);
            character.transform.localPosition = Vector3.zero;
            character.transform.localScale = new Vector3(csd.IsFacingLeft ? 1 : -1, 1, 1);
            characters.Add(character);

            if (csd == speakerData)
            {
                csd.Character.SetTexture(character);
                portrait.texture = csd.Character.DialogTexture;
                portrait.gameObject.SetActive(true);
            }
        }

        // No speaker is narration.
        nameBox.text = stage.Speaker != null ? stage.Speaker.Name : string.Empty;

        statementIndex = 0;
        ShowStatement();
    }

    private GameObject GetContainer(Position position) => position switch
    {
        Position.Left => leftContainer,
        Position.Right => rightContainer,
        _ => centerContainer
    };

    private void ClearCharacters()
    {
        characters.ForEach(c => Destroy(c));
        characters.Clear();
    }
    #endregion

    #region Statements
    /// <summary>
    /// Runs the starting effect, then types the text; a stage without statements moves on.
    /// </summary>
    private void ShowStatement()
    {
        Stage stage = CurrentScene.CurrentStage;

        if (stage.IsStageEnd(statementIndex))
        {
            NextStage();
            return;
        }

        textBox.text = string.Empty;
        RunEffect(stage.GetStatement(statementIndex).StartingEffect, TypeStatement);
    }

    private void TypeStatement()
    {
        Stage stage = CurrentScene.CurrentStage;

        text = TextReplacer.Replace(stage.GetStatement(statementIndex).Text);
        typingTime = 0;
        isTyping = true;

        history.Add(new StatementHistroy(text, CurrentScene.StageIndex, stage.Speaker != null ? stage.Speaker.Name : string.Empty));
    }

    private void NextStatement()
    {
        statementIndex++;
        ShowStatement();
    }

    private void NextStage()
    {
        if (CurrentScene.StageIndex + 1 < CurrentScene.Stages.Count)
        {
            CurrentScene.StageIndex++;
            ShowStage();
        }
        else
        {
            EndScene();
        }
    }

    /// <summary>
    /// Starts the effect, if any, and calls next when it ends, or at once when it need not be
    /// waited for. An effect's later ends, after a cancel, are ignored.
    /// </summary>
    private void RunEffect(Effect effect, Action next)
    {
        if (effect == null)
        {
            next();
            return;
        }

        runningEffect = effect;
        effect.StartEffect(() =>
        {
            if (runningEffect != effect)
            {
                return;
            }

            runningEffect = null;

            if (effect.WaitComplete)
            {
                next();
            }
        });

        if (!effect.WaitComplete)
        {
            next();
        }
    }

    /// <summary>
    /// Hides the scene, then tells the listeners, then plays the next queued scene or returns to
    /// the map. Either can start a new scene, so nothing of this one is touched after them.
    /// </summary>
    private void EndScene()
    {
        Scene scene = CurrentScene;

        canvasScene.SetActive(false);
        ClearCharacters();
        CurrentScene = null;

        EndOfScene?.Invoke(scene);

        if (SceneQueue.Count > 0)
        {
            StartScene(SceneQueue.Dequeue(), 0);
        }
        else
        {
            GameManager.SetGameState(GameState.Map);
        }
    }
    #endregion

    #region History Log
    /// <summary>
    /// Fills the history log when it opens, and hides the scene outside Dialog while one plays.
    /// </summary>
    private void OnGameStateChanged(GameState state)
    {
        if (state == GameState.HistoryLog)
        {
            historyText.text = string.Join("\n", history.Select(h => $"{h.Name}: {h.Text}"));
        }

        if (CurrentScene != null)
        {
            canvasScene.SetActive(state == GameState.Dialog);
        }
    }
    #endregion
}
