using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that maps game states to views, swaps backgrounds and places character sprites.
/// </summary>
public class MenuManager : MonoBehaviour
{
    private static MenuManager instance;
    public static MenuManager Instance
    {
        get { return instance; }
    }

    [SerializeField] private List<GameObject> menuObjects;
    private Dictionary<Menus, GameObject> menus;
    private Dictionary<string, Sprite> backgrounds;

    private GameObject currentMenu;

    /// <summary>
    /// Awake sets the singleton up and adds listeners for On GameStateChanged.
    /// It then loads the menus and backgrounds into dictionaries
    /// </summary>
    private void Awake()
    {
        // A duplicate destroys its GameObject, yet the code below still runs for it this frame,
        // including the event subscription.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        GameManager.OnGameStateChanged += OnGameStateChanged;
        this.menus = new Dictionary<Menus, GameObject>();
        foreach (GameObject menuObject in this.menuObjects)
        {
            MenuTypeComponent menuType = menuObject.GetComponent<MenuTypeComponent>();
            // Each menu object must carry a MenuTypeComponent; a repeated MenuType throws on Add.
            this.menus.Add(menuType.MenuType, menuObject);
        }

        this.backgrounds = new Dictionary<string, Sprite>();
        // Keys are the names SetBackground is called with; an unknown name yields a null sprite.
        this.backgrounds.Add("Bathroom", Resources.Load<Sprite>("Sprites/Backgrounds/bathroom"));
        this.backgrounds.Add("School Entrance", Resources.Load<Sprite>("Sprites/Backgrounds/entrance_noon"));
        this.backgrounds.Add("Office", Resources.Load<Sprite>("Sprites/Backgrounds/office"));
        this.backgrounds.Add("Rooftop", Resources.Load<Sprite>("Sprites/Backgrounds/rooftop_night"));
    }

    #region Background
    // Accessing the background through the MenuManager since we are changing it based upon the locations.
    private Sprite background
    {
        get => SceneManager.Background.sprite;
        set => SceneManager.Background.sprite = value;
    }
    #endregion

    #region View Loaders
    /// <summary>
    /// OnGameState changed is the single point for game logic to interface with the views and display
    /// </summary>
    /// <param name="state"></param>
    public void OnGameStateChanged(GameState state)
    {
        switch (state)
        {
            case GameState.Main:
                this.LoadMenu(Menus.Main);
                break;
            case GameState.Map:
                this.LoadMap();
                break;
            case GameState.Office:
                this.LoadOffice();
                break;
            case GameState.MistressOffice:
                this.LoadHeadmistressOffice();
                break;
            case GameState.DressingRoom:
                this.LoadDressingRoom("girl");
                break;
            case GameState.BlackMarket:
                this.LoadBlackMarket("girl");
                break;
            case GameState.Dialog:
                // Dialog hides the current view but keeps it as currentMenu, so the next LoadMenu
                // hides it again before the swap.
                this.SetCurrentMenu(false);
                break;
            case GameState.HistoryLog:
                this.LoadMenu(Menus.HistoryLog);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads the dressing room view and sets the characters to the correct expression
    /// </summary>
    /// <param name="character"></param>
    public void LoadDressingRoom(string character = "girl")
    {
        // The character is placed before the menu is shown so it is ready when the panel becomes
        // visible.
        this.SetCharacter(this.GetMenu(Menus.DressingRoom).transform.Find("CharacterContainer").gameObject, character);
        this.SetBackground("Bathroom");
        this.LoadMenu(Menus.DressingRoom);
        DressingRoomManager.SetCharacter(GameManager.Characters.Find(c => c.name == character));
    }

    /// <summary>
    /// Loads the headmistress office view
    /// </summary>
    public void LoadHeadmistressOffice()
    {
        string character = "mistress";

        this.SetBackground("Office");

        this.SetCharacter(this.GetMenu(Menus.Headmistress).transform.Find("Character Container").gameObject, character);

        this.LoadMenu(this.GetMenu(Menus.Headmistress));
    }

    /// <summary>
    /// Loads the map view and resets the background fade
    /// </summary>
    public void LoadMap()
    {
        AudioManager.PlayBGM("Ambient Nature");
        this.LoadMenu(Menus.Map);
        // Set after LoadMenu, which forces the background to white, so the map shows no
        // background.
        SceneManager.Background.color = Color.clear;
    }

    /// <summary>
    /// Loads the MC's office for visits
    /// </summary>
    public void LoadOffice()
    {
        this.SetCharacter(this.GetMenu(Menus.Office).transform.Find("GirlContainer").gameObject, "girl", this.GetStressExpression());
        this.SetBackground("Office");
        this.LoadMenu(this.GetMenu(Menus.Office));
    }

    /// <summary>
    /// Loads the black market view
    /// </summary>
    public void LoadBlackMarket(string character = "girl")
    {
        this.SetBackground("Rooftop");
        this.LoadMenu(Menus.BlackMarket);
        BlackMarketManager.SetCharacter(GameManager.Characters.Find(c => c.name == character));
    }
    #endregion

    #region Private Methods 
    /// <summary>
    /// Sets the background sprite from the background dictionary
    /// </summary>
    private void SetBackground(string name)
    {
        // A missing key leaves the out value null, which clears the sprite.
        this.backgrounds.TryGetValue(name, out Sprite background);
        this.background = background;
    }

    /// <summary>
    /// Method to access all the menus of which there should be 1 at a time.
    /// </summary>
    /// <param name="menu"></param>
    /// <returns>GameObject</returns>
    private GameObject GetMenu(Menus menu)
    {
        this.menus.TryGetValue(menu, out GameObject menuObject);
        return menuObject;
    }

    /// <summary>
    /// Generic method to set the character within a character container, destroying what is there.
    /// </summary>
    /// <param name="characterContainer"></param>
    /// <param name="characterName"></param>
    /// <param name="expressionType"></param>
    private GameObject SetCharacter(GameObject characterContainer, string characterName, ExpressionPresets expressionType = ExpressionPresets.Neutral)
    {
        // If the container already has a character we destroy it
        if (characterContainer.transform.childCount == 1)
        {
            Destroy(characterContainer.transform.GetChild(0).gameObject);
        }

        // Searches the game characters for the valid character based upon the name
        Character characterFound = GameManager.Characters.Find(c => c.name == characterName);

        // Sets the expression presets
        ExpressionPreset expression = characterFound.Expressions[(int)expressionType];

        // Gets the instances of the characters
        GameObject character = characterFound.GetInstance(null, true, expression);

        // Obtains the new transfoorm and ensures the character is the correct size
        RectTransform characterTransform = character.AddComponent<RectTransform>();
        BoxCollider2D characterCollider = character.AddComponent<BoxCollider2D>();

        // Sets the parent to our container and sets the characters size and collider boundries
        character.transform.SetParent(characterContainer.transform);
        characterCollider.size = new Vector2(characterFound.Width, characterFound.Height);
        // The collider is raised by half the height because the pivot is at the bottom; a height
        // of 400 gives an offset of 200.
        characterCollider.offset = new Vector2(0, characterFound.Height / 2f);
        characterTransform.sizeDelta = new Vector2(characterFound.Width, characterFound.Height);

        // Sets the pivot
        characterTransform.anchorMin = new Vector2(0.5f, 0);
        characterTransform.anchorMax = new Vector2(0.5f, 0);
        characterTransform.pivot = new Vector2(0.5f, 0f);

        // Flips the character around to have the character pans to the middle
        characterTransform.localScale = new Vector3(-1, 1, 1);

        // Sets the characters at the correct position.
        characterTransform.anchoredPosition3D = new Vector3(0, 0, 1f);

        return character;
    }

    private ExpressionPresets GetStressExpression()
    {
        // Stress in quarters: 0.1 gives Happy, 0.3 Neutral, 0.6 Angry, 0.75 and above Furious.
        float stress = GameManager.GameData.Stress;

        if (stress < 0.25f)
        {
            return ExpressionPresets.Happy;
        }
        else if (stress < 0.50f)
        {
            return ExpressionPresets.Neutral;
        }
        else if (stress < 0.75f)
        {
            return ExpressionPresets.Angry;
        }
        else
        {
            return ExpressionPresets.Furious;
        }
    }
    #endregion

    #region Menu Panel Logic
    /// <summary>
    /// Method that accepts a game object if valid to set as the current menu
    /// </summary>
    /// <param name="menu"></param>
    private void LoadMenu(GameObject menu)
    {
        // Every menu load resets the background to opaque white; LoadMap clears it afterwards.
        SceneManager.Background.color = Color.white;

        if (this.currentMenu != null)
        {
            this.SetCurrentMenu(false);
        }

        this.currentMenu = menu;
        this.SetCurrentMenu(true);
    }


    /// <summary>
    /// Same as above but takes in an enum if required
    /// </summary>
    private void LoadMenu(Menus menu)
    {
        this.LoadMenu(this.GetMenu(menu));
    }

    /// <summary>
    /// Shows or hides the current menu by setting its
    /// Alpha and interaction if a CanvasGroup is available
    /// 
    /// Otherwise the current menu is set to SetActive
    /// </summary>
    /// <param name="active"></param>
    private void SetCurrentMenu(bool active)
    {
        // Panels with a CanvasGroup stay active and are hidden by alpha and raycast blocking, so
        // their scripts keep running.
        CanvasGroup canvasGroup = this.currentMenu.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            this.currentMenu.SetActive(active);
            return;
        }

        canvasGroup.alpha = active ? 1 : 0;
        canvasGroup.interactable = active;
        canvasGroup.blocksRaycasts = active;
    }
    #endregion

    private void OnDestroy()
    {
        GameManager.OnGameStateChanged -= this.OnGameStateChanged;
    }

    /// <summary>
    /// These are overrides that allow for the user to accept or reject pop up menus when backed out.
    /// Also for the history log and returning to the game game when the log is open.
    /// </summary>
    private void Update()
    {
        // Shortcuts are ignored until a game is loaded, so Escape cannot leave the title menu.
        if (!GameManager.IsLoaded)
        {
            return;
        }

        GameState state = GameManager.GameState;

        // Escape does nothing on the history log; W is the way back from there.
        if (Input.GetKeyDown(KeyCode.Escape) &&
            state != GameState.HistoryLog)
        {
            // Escape on the main menu returns to the state before it, anywhere else it opens the
            // main menu.
            if (state == GameState.Main)
            {
                GameManager.SetPreviousState();
            }
            else
            {
                GameManager.SetGameState(GameState.Main);
            }
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            // W toggles the history log, except from the main menu.
            if (state != GameState.Main)
            {
                if (state == GameState.HistoryLog)
                {
                    GameManager.SetPreviousState();
                }
                else
                {
                    GameManager.SetGameState(GameState.HistoryLog);
                }
            }
        }
    }
}
