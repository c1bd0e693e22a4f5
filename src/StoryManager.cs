/*
 * Keeps one persistent instance that holds the story arcs and, on each game state change after
 * loading, plays every eligible story in each arc. Static members reach the arcs through that
 * instance, so they need Awake to have run.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryManager : MonoBehaviour
{
    static private StoryManager instance;

    [SerializeField] private List<StoryArc> storyArcs;
    static public List<StoryArc> StoryArcs => instance.storyArcs;

    private void Awake()
    {
        // A later duplicate destroys itself, so the first manager's arcs stay in use.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void OnGameStateChange(GameState state)
    {
        if (!GameManager.IsLoaded)
            return;
        if (state == GameState.None || state == GameState.HistoryLog)
            return;

        foreach (StoryArc storyArc in StoryArcs)
        {
            List<Story> stories = storyArc.GetValid(state);
            stories.ForEach(s => s.Play());
        }
    }

    static public void CheckStories()
    {
        // Rechecks stories as though the game had just entered the map state.
        instance.OnGameStateChange(GameState.Map);
    }

    static public void SetCompleteStoryArc(StoryArc storyArc)
    {
        storyArc.Stories.ForEach(s => s.OnCompleted(true));
    }

    private void Start()
    {
        GameManager.OnGameStateChanged += OnGameStateChange;
    }

    private void OnDestroy()
    {
        GameManager.OnGameStateChanged -= OnGameStateChange;
    }

    public static void ResetStories() => StoryArcs.ForEach(sa => sa.Reset());
}
