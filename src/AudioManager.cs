/*
 * Keeps one audio object alive across scenes. It plays looping music on a child source and short
 * effects from a pool of twenty reusable child objects. Static entry points forward to the single
 * instance, which looks the request up in Sounds by name or by clip and applies that entry's
 * volume, pitch and loop. Music volume is recomputed whenever the options menu raises a master or
 * music change, while effect volume is read only when an effect starts. The pool is created in
 * Start, so effects can play only after Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// The one kept manager; every static method calls through it, so they rely on an Awake having
    /// already run.
    /// </summary>
    private static AudioManager instance;

    public List<Sound> Sounds;

    private Queue<GameObject> sfxPool;
    private AudioSource bgmSource;

    void Awake()
    {
        // A second manager, such as one that arrives with a newly loaded scene, destroys its own
        // object and the first one stays.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // The music source is found by the child name BGMSource, so the object must contain a
        // child with that name and an AudioSource on it.
        bgmSource = transform.Find("BGMSource").GetComponent<AudioSource>();
    }

    public static void PlayBGM(string name)
    {
        instance.PlayBGMSound(name);
    }

    public static void PlayBGM(AudioClip clip)
    {
        instance.PlayBGMSound(clip);
    }

    public static void PlaySFX(string name)
    {
        instance.PlayClip(name);
    }

    public static void PlaySFX(AudioClip clip)
    {
        instance.PlayClip(clip);
    }

    public static void Stop()
    {
        instance.StopPlaying();
    }

    /// <summary>
    /// Name and clip requests both resolve to a Sound entry, so every music request ends in the
    /// Sound overload.
    /// </summary>
    private void PlayBGMSound(string name)
    {
        PlayBGMSound(Sounds.Find(s => s.Name == name));
    }

    private void PlayBGMSound(AudioClip clip)
    {
        PlayBGMSound(Sounds.Find(s => s.AudioClip == clip));
    }

    private void PlayClip(string name)
    {
        PlayClip(Sounds.Find(s => s.Name == name));
    }

    private void PlayClip(AudioClip clip)
    {
        PlayClip(Sounds.Find(s => s.AudioClip == clip));
    }

    private void OnEnable()
    {
        // Both settings feed the music volume, so both events share one handler.
        OptionsMenuManager.OnMasterVolumeChanged += OnVolumeChanged;
        OptionsMenuManager.OnMusicVolumeChanged += OnVolumeChanged;
    }

    private void OnDisable()
    {
        OptionsMenuManager.OnMasterVolumeChanged -= OnVolumeChanged;
        OptionsMenuManager.OnMusicVolumeChanged -= OnVolumeChanged;
    }

    private void OnVolumeChanged()
    {
        Sound sound = Sounds.Find(s => s.AudioClip == bgmSource.clip);
        // No track is loaded before the first PlayBGM or after Stop, so there is nothing to rescale.
        if (sound == null)
        {
            return;
        }

        bgmSource.volume = sound.Volume * OptionsMenuManager.MusicVolume * OptionsMenuManager.MasterVolume;
    }

    private void PlayBGMSound(Sound sound)
    {
        // Asking for the track that is already loaded returns early, so it keeps playing without
        // restarting.
        if (bgmSource.clip == sound.AudioClip)
        {
            return;
        }

        bgmSource.Stop();
        bgmSource.clip = sound.AudioClip;
        // For example, entry volume 0.8, music 0.5 and master 1 give 0.8 × 0.5 × 1 = 0.4.
        bgmSource.volume = sound.Volume * OptionsMenuManager.MusicVolume * OptionsMenuManager.MasterVolume;
        bgmSource.pitch = sound.Pitch;
        bgmSource.loop = sound.Loop;
        bgmSource.Play();
    }

    private void PlayClip(Sound sound)
    {
        // Takes the object that has waited longest; each play holds it until the delayed call
        // below returns it.
        GameObject sfxObject = sfxPool.Dequeue();
        AudioSource source = sfxObject.GetComponent<AudioSource>();

        sfxObject.name = sound.Name;
        sfxObject.SetActive(true);

        source.clip = sound.AudioClip;
        source.volume = sound.Volume * OptionsMenuManager.SFXVolume * OptionsMenuManager.MasterVolume;
        source.pitch = sound.Pitch;
        source.loop = sound.Loop;
        source.Play();

        // After one clip length in seconds, the object is switched off and queued again for reuse.
        LeanTween.delayedCall(source.clip.length, () => OnClipFinished(sfxObject));
    }

    void Start()
    {
        sfxPool = new Queue<GameObject>();

        // Twenty objects are made up front, each under the SFXObjects child and inactive until
        // dequeued.
        for (int i = 0; i < 20; i++)
        {
            GameObject sfxObject = new GameObject("SFX Object");
            sfxObject.AddComponent<AudioSource>();

            sfxObject.transform.SetParent(transform.Find("SFXObjects").transform);
            sfxObject.SetActive(false);

            sfxPool.Enqueue(sfxObject);
        }
    }

    private void StopPlaying()
    {
        bgmSource.Stop();
        // Clearing the clip lets the same track be started again by PlayBGM, and it makes
        // OnVolumeChanged find no entry.
        bgmSource.clip = null;
    }

    private void OnClipFinished(GameObject sfxObject)
    {
        sfxObject.SetActive(false);
        sfxPool.Enqueue(sfxObject);
    }
}
