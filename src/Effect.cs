/*
 * Base for timed screen and sound effects. StartEffect creates a GameObject named after the
 * subclass. Subclasses call the base first, may add a full-screen overlay with AddImage, and then
 * chain tweens that end in EndEffect, which runs the stored callback and destroys the object.
 * CancelEffect stops the object's tweens and ends the effect at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public abstract class Effect
{
    [HideInInspector]
    public Effects EffectType;

    public bool WaitComplete = true;

    protected GameObject effectObject;

    protected Action Callback;

    public virtual void EndEffect()
    {
        Callback?.Invoke();
        UnityEngine.Object.Destroy(effectObject);
    }

    public virtual void StartEffect(Action callback)
    {
        Callback = callback;
        StartEffect();
    }

    public void CancelEffect()
    {
        LeanTween.cancel(effectObject);
        EndEffect();
    }

    public virtual void StartEffect()
    {
        effectObject = new GameObject(GetType().Name);
        // Selfdestruct removes the object after its timer, five seconds unless it is changed.
        effectObject.AddComponent<Selfdestruct>();
    }

    protected virtual Image AddImage()
    {
        effectObject.transform.SetParent(SceneManager.CanvasScene.transform.parent);

        Image effect = effectObject.AddComponent<Image>();

        effect.sprite = Resources.Load<Sprite>("Square");

        effect.raycastTarget = false;

        // Anchors from 0 to 1 stretch the image over its parent's whole rect.
        effect.rectTransform.anchorMin = new Vector2(0.0f, 0.0f);
        effect.rectTransform.anchorMax = new Vector2(1.0f, 1.0f);
        effect.rectTransform.anchoredPosition3D = new Vector3(0.0f, 0.0f, 1.0f);
        effect.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        return effect;
    }
}
