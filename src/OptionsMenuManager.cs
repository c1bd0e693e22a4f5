/*
 * Keeps one persistent options object whose values are reached through static properties that
 * store, clamp and announce changes through static events. Awake keeps the first instance across
 * scene loads and then loads the options: it reads JSON from PlayerPrefs or builds defaults,
 * copies the values into the UI widgets and re-broadcasts them. The resolution setting is an index
 * into a filtered list of display modes built in OnEnable. The settings are written back to
 * PlayerPrefs whenever the component is disabled. Every static property dereferences the instance,
 * so it works only after an Awake has run.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
 
[Serializable]public class OptionsMenuManager : MonoBehaviour
{
    /// <summary>
    /// Every static getter and setter goes through this object.
    /// </summary>
    static OptionsMenuManager instance;

    [SerializeField] float masterVol = .8f;
    [SerializeField] float musicVol = .8f;
    [SerializeField] float sfxVol = .8f;
    [SerializeField] Languages language;
    [SerializeField] TextSpeed textSpeed = global::TextSpeed.Normal;
    [SerializeField] int resolution;
    [SerializeField] bool isFullscreen = true;

    public Slider MasterSlider;
    public Slider MusicSlider;
    public Slider SFXSlider;
    public TMP_Dropdown SpeedDropdown;
    public TMP_Dropdown LanguageDropdown;
    public TMP_Dropdown ResolutionDropdown;
    public Toggle FullscreenToggle;

    /// <summary>
    /// The stored resolution setting is an index into this array, not a width or height.
    /// </summary>
    public static Resolution[] Resolutions;

    /// <summary>
    /// Text delays indexed by the integer value of TextSpeed, for example index 1 gives .025. An
    /// enum value outside 0 to 3 makes the lookups below throw.
    /// </summary>
    static readonly float[] speeds = new float[]
    {
        .05f,
        .025f,
        .01f,
        .0025f
    };

    void Awake()
    {
        // A later duplicate has its GameObject destroyed, while the first one is kept alive across
        // scene loads.
        if (instance != null && instance!=this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        Load();
    }

    public static event Action OnMasterVolumeChanged;
    public static float MasterVolume
    {
        get
        {
            return instance.masterVol;
        }
        set
        {
            // A value of 1.3 is stored as 1 and -0.2 as 0 before listeners are told to re-read the
            // getter.
            instance.masterVol = Mathf.Clamp(value, 0, 1);
            OnMasterVolumeChanged?.Invoke();
        }
    }

    public static event Action OnMusicVolumeChanged;
    public static event Action<float> OnTextSpeedChanged;
    public static event Action<Languages> OnLanguageChanged;

    public static float MusicVolume
    {
        get
        {
            return instance.musicVol;
        }
        set
        {
            instance.musicVol = Mathf.Clamp(value, 0, 1);
            OnMusicVolumeChanged?.Invoke();
        }
    }

    public static float SFXVolume
    {
        get
        {
            return instance.sfxVol;
        }
        set
        {
            // Clamped like the other volumes but raises no event, so users of this value must read
            // it when they need it.
            instance.sfxVol = Mathf.Clamp(value, 0, 1);
        }
    }

    public static int Language
    {
        get
        {
            return ((int)instance.language);
        }
        set
        {
            // The cast has no range check, and listeners receive the enum value.
            instance.language = (Languages)value;
            OnLanguageChanged?.Invoke((Languages)value);
        }
    }

    public static int Speed
    {
        get
        {
            return ((int)instance.textSpeed);
        }
        set
        {
            instance.textSpeed = ((TextSpeed)value);
            // Listeners get the delay rather than the index, so a value of 2 sends .01.
            OnTextSpeedChanged?.Invoke(speeds[value]);
        }
    }

    public static int Resolution
    {
        get
        {
            return instance.resolution;
        }
        set
        {
            instance.resolution = value;
            // The index is stored before the lookup, then the chosen mode is applied together with
            // the current fullscreen flag.
            Resolution resolution = Resolutions[value];
            Screen.SetResolution(resolution.width, resolution.height,
                IsFullscreen);
        }
    }

    public static bool IsFullscreen
    {
        get
        {
            return instance.isFullscreen;
        }
        set
        {
            instance.isFullscreen = value;
            // Changes only the fullscreen flag and leaves the stored resolution index as it is.
            Screen.fullScreen = value;
        }
    }

    /// <summary>
    /// Read-only delay for the current speed, the same value that the Speed setter broadcasts.
    /// </summary>
    public static float TextSpeed
    {
        get
        {
            return speeds[((int)instance.textSpeed)];
        }
    }

    public static float GetSpeed(TextSpeed textSpeed)
    {
        return speeds[((int)textSpeed)];
    }

    private void OnEnable()
    {
        // Keeps only 60 Hz modes at least 800 pixels wide, in the order Screen.resolutions lists
        // them.
        Resolutions = Screen.resolutions.ToList().Where(r =>
        r.refreshRate == 60 && r.width >= 800).ToArray();
    }

    /// <summary>
    /// Fires every evented setting so listeners see the loaded state. SFX volume and resolution
    /// have no event here.
    /// </summary>
    void UpdateAll()
    {
        OnLanguageChanged?.Invoke(instance.language);
        OnMasterVolumeChanged?.Invoke();
        OnMusicVolumeChanged?.Invoke();
        OnTextSpeedChanged?.Invoke(speeds[((int)instance.textSpeed)]);
    }

    void Load()
    {
        // PlayerPrefs returns an empty string when the key was never saved, which selects the
        // defaults branch.
        string data = PlayerPrefs.GetString("options");
        if (data != string.Empty)
        {
            OptionsData options = JsonUtility.FromJson<OptionsData>(data);
            instance.masterVol = options.MasterVol;
            instance.musicVol = options.MusicVol;
            instance.sfxVol = options.SFXVol;
            instance.language = options.Language;
            instance.textSpeed = options.TextSpeed;
            instance.resolution = options.Resolution;
            instance.isFullscreen = options.IsFullscreen;
        }
        else
        {
            // Volumes keep their serialized defaults, and only speed, fullscreen and resolution
            // are set explicitly.
            instance.textSpeed = global::TextSpeed.Normal;
            instance.isFullscreen = true;
            // Load runs from Awake, before OnEnable, so the filtered list may still be unset here.
            if (Resolutions == null)
            {
                OnEnable();
            }
            Resolution resolution = Screen.currentResolution;
            // Find returns a zero-sized Resolution when the desktop size is not in the list. No
            // entry can match that because of the 800-pixel filter, so the index becomes -1.
            instance.resolution = Resolutions.ToList().IndexOf(
                Resolutions.ToList().Find(r => 
                r.width == resolution.width && r.height == resolution.height));
        }

        // Copies the loaded values into the widgets so the menu opens showing the stored state.
        instance.MasterSlider.value = instance.masterVol;
        instance.MusicSlider.value = instance.musicVol;
        instance.SFXSlider.value = instance.sfxVol;
        instance.SpeedDropdown.value = (int)instance.textSpeed;
        instance.LanguageDropdown.value = (int)instance.language;
        instance.ResolutionDropdown.value = instance.resolution;
        instance.FullscreenToggle.isOn = instance.isFullscreen;

        // The language is applied to the text replacer before the events announce the other
        // settings.
        TextReplacer.SetLanguage(instance.language);

        UpdateAll();
    }

    void Save()
    {
        OptionsData data = new OptionsData()
        {
            MasterVol = instance.masterVol,
            MusicVol = instance.musicVol,
            SFXVol = instance.sfxVol,
            Language = instance.language,
            TextSpeed = instance.textSpeed,
            Resolution = instance.resolution,
            IsFullscreen = instance.isFullscreen,
        };
        // Serialized under the same "options" key that Load reads.
        string json = JsonUtility.ToJson(data);

        PlayerPrefs.SetString("options", json);
    }

    /// <summary>
    /// Runs when the component is disabled, including when the object is destroyed, so changes
    /// persist without an explicit save call.
    /// </summary>
    private void OnDisable()
    {
        Save();
    }
}
