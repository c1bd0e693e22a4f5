// Stands in for the object that LeanTween keeps in the scene: its Update moves every tween on.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The component on LeanTween's hidden object. It holds the running tweens; destroying the object
/// (as Engine.Reset does) drops them all, and the next tween makes a new one.
/// </summary>
internal class LeanTweenRunner : MonoBehaviour
{
    /// <summary>The name of the hidden object.</summary>
    internal const string ObjectName = "~LeanTween";

    private static LeanTweenRunner instance;

    private readonly List<LTDescr> tweens = new List<LTDescr>();

    /// <summary>Adds a tween, making the hidden object if there is none.</summary>
    internal static void Add(LTDescr tween)
    {
        if (instance == null)
        {
            instance = new GameObject(ObjectName).AddComponent<LeanTweenRunner>();
        }

        instance.tweens.Add(tween);
    }

    /// <summary>Drops the tweens that belong to the object.</summary>
    internal static void Cancel(GameObject gameObject)
    {
        if (instance == null)
        {
            return;
        }

        foreach (LTDescr tween in instance.tweens)
        {
            if (tween.HasTarget && (object)tween.Target == gameObject)
            {
                tween.IsDone = true;
            }
        }

        instance.tweens.RemoveAll(t => t.IsDone);
    }

    private void Update()
    {
        // A tween added by an onComplete first moves in the next frame; one dropped stops at once.
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.IsDone)
            {
                continue;
            }

            if (tween.HasTarget && tween.Target == null)
            {
                tween.IsDone = true;
                continue;
            }

            if (tween.Advance(Time.deltaTime))
            {
                tween.IsDone = true;
                tweens.Remove(tween);
                tween.Complete();
            }
        }

        tweens.RemoveAll(t => t.IsDone);
    }

    private void OnDestroy()
    {
        tweens.Clear();
        if (instance == this)
        {
            instance = null;
        }
    }
}
