using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main menu: switches between main, new game, options and credits panels and collects the three
/// character names.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject NewGameMenu;
    public GameObject OptionsMenu;
    public GameObject CreditsMenu;
    public GameObject ResumeButton;
    public GameObject LoadButton;
    public GameObject NewGameButton;
    public GameObject CreditsButton;
    public TMP_Dropdown Resolutions;

    private EventSystem eventSystem;
    public TMP_InputField McName;
    public TMP_InputField GirlName;
    public TMP_InputField MistressName;
    private bool skipIntro;

    //Toggles NewGameMenu
    public void ToggleNewGameMenu(bool active)
    {
        this.NewGameMenu.SetActive(active);
        this.MainMenu.SetActive(!active);

        if (active)
        {
            // Focus goes to the first name field so typing can start at once.
            this.McName.Select();
            this.McName.ActivateInputField();
        }
    }

    //Toggles OptionsMenu
    public void ToggleOptionsMenu(bool active)
    {
        this.OptionsMenu.SetActive(active);
        this.MainMenu.SetActive(!active);
    }
    public void ToggleCreditsMenu(bool active)
    {
        this.CreditsMenu.SetActive(active);
        this.MainMenu.SetActive(!active);
    }
    
    private void Awake()
    {
        this.eventSystem = EventSystem.current;
        // The dropdown options are appended in the order of OptionsMenuManager.Resolutions, so an
        // option index matches a list index.
        foreach (Resolution resolution in OptionsMenuManager.Resolutions)
        {
            this.Resolutions.options.Add(new TMP_Dropdown.OptionData($"{resolution.width}x{resolution.height}"));
        }
    }

    private void OnEnable()
    {
        this.SetActiveResume(GameManager.IsLoaded);
    }

    /// <summary>
    /// Here so that you can use the enter key to move from input field to input field
    /// And it can be set to go to new game when enter is pressed on the last name
    /// </summary>
    private void Update()
    {
        // If Shift is pressed we are shifting focus backwards
        if (this.NewGameMenu.activeSelf)
        {
            if (Input.GetKey(KeyCode.LeftShift) &&
                Input.GetKeyDown(KeyCode.Tab))
            {
                // Shift+Tab walks up the Selectable navigation; with nothing selected, or no input
                // field above, the focus stays where it is.
                TMP_InputField previous = this.eventSystem.currentSelectedGameObject?.GetComponent<Selectable>().FindSelectableOnUp()?.GetComponent<TMP_InputField>();
                if (previous != null)
                {
                    previous.Select();
                    previous.ActivateInputField();
                }
            }
            else if (Input.GetKeyDown(KeyCode.Tab))
            {
                TMP_InputField next = this.eventSystem.currentSelectedGameObject?.GetComponent<Selectable>().FindSelectableOnDown()?.GetComponent<TMP_InputField>();
                if (next != null)
                {
                    next.Select();
                    next.ActivateInputField();
                }
            }

            if (Input.GetKeyDown(KeyCode.KeypadEnter) ||
                Input.GetKeyDown(KeyCode.Return))
            {
                // Enter on any field tries to start; validation refocuses the first empty field
                // instead.
                this.StartNewGame();
            }
        }
    }

    /// <summary>
    /// Set whether the Resume button is active
    /// </summary>
    /// <param name="state"></param>
    private void SetActiveResume(bool state)
    {
        // A loaded game shows only Resume; Load, New Game and Credits are shown only when nothing
        // is loaded.
        this.ResumeButton.SetActive(state);
        this.LoadButton.SetActive(!state);
        this.NewGameButton.SetActive(!state);
        this.CreditsButton.SetActive(!state);
    }

    /// <summary>
    /// Sets whether to skip the Intro buy checkbox click
    /// </summary>
    /// <param name="value"></param>
    public void ToggleSkipIntro(bool value)
    {
        this.skipIntro = value;
    }

    /// <summary>
    /// The method to start a new game by using input fields on the main menu
    /// Sets Character names and sends a message to start a new game
    /// </summary>
    public void StartNewGame()
    {
        if (!this.ValidateNewGameMenu())
        {
            return;
        }

        // Characters are looked up by object name; the typed text goes into Name, which is what
        // later scenes show.
        GameManager.Characters.Find(c => c.name == "mc").Name = this.McName.text;
        GameManager.Characters.Find(c => c.name == "girl").Name = this.GirlName.text;
        GameManager.Characters.Find(c => c.name == "mistress").Name = this.MistressName.text;

        // The menu is hidden before the game starts so the next state's view is not covered by it.
        this.ToggleNewGameMenu(false);
        GameManager.StartNewGame(this.skipIntro);
    }

    /// <summary>
    /// Validates that the Input fields have text and highlights the empty entries
    /// </summary>
    /// <returns></returns>
    private bool ValidateNewGameMenu()
    {
        // Fields are checked top to bottom, so only the first empty one gets focus per attempt.
        if (this.McName.text == string.Empty)
        {
            this.McName.Select();
            this.McName.ActivateInputField();
            return false;
        }
        if (this.GirlName.text == string.Empty)
        {
            this.GirlName.Select();
            this.GirlName.ActivateInputField();
            return false;
        }
        if (this.MistressName.text == string.Empty)
        {
            this.MistressName.Select();
            this.MistressName.ActivateInputField();
            return false;
        }

        return true;
    }
}
