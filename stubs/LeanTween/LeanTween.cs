// Stands in for the LeanTween tweening library: the calls the game makes, worked out frame by frame
// by a component on a hidden object.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts tweens. Each is linear, from the value found when it starts (after its delay) to the one
/// given, and advances in the Update of a hidden object made on first use.
/// </summary>
public static class LeanTween
{
    /// <summary>Calls the action after that many seconds.</summary>
    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(new LTDescr(null, delayTime, null, null).setOnComplete(callback));
    }

    /// <summary>Scales the object's transform to that local scale.</summary>
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(new LTDescr(gameObject, time,
            () => from = transform.localScale,
            r => transform.localScale = Lerp(from, to, r)));
    }

    /// <summary>Scales the RectTransform to that local scale.</summary>
    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        return scale(rectTransform.gameObject, to, time);
    }

    /// <summary>Fades the alpha of the Graphic on the RectTransform's object to that value.</summary>
    public static LTDescr alpha(RectTransform rectTransform, float to, float time)
    {
        Graphic graphic = rectTransform.GetComponent<Graphic>();
        float from = 0f;
        return Add(new LTDescr(rectTransform.gameObject, time,
            () => from = graphic.color.a,
            r =>
            {
                Color color = graphic.color;
                color.a = Lerp(from, to, r);
                graphic.color = color;
            }));
    }

    /// <summary>Fades the CanvasGroup's alpha to that value.</summary>
    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = 0f;
        return Add(new LTDescr(canvasGroup.gameObject, time,
            () => from = canvasGroup.alpha,
            r => canvasGroup.alpha = Lerp(from, to, r)));
    }

    /// <summary>Changes the colour of the Graphic on the RectTransform's object to that one.</summary>
    public static LTDescr color(RectTransform rectTransform, Color to, float time)
    {
        Graphic graphic = rectTransform.GetComponent<Graphic>();
        Color from = Color.white;
        return Add(new LTDescr(rectTransform.gameObject, time,
            () => from = graphic.color,
            r => graphic.color = Lerp(from, to, r)));
    }

    /// <summary>Hands the colours from one to the other to the callback, one each frame.</summary>
    public static LTDescr value(GameObject gameObject, Action<Color> callback, Color from, Color to, float time)
    {
        return Add(new LTDescr(gameObject, time, null, r => callback(Lerp(from, to, r))));
    }

    /// <summary>Moves the object's local x to that value.</summary>
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return MoveLocal(gameObject, 0, to, time);
    }

    /// <summary>Moves the object's local y to that value.</summary>
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return MoveLocal(gameObject, 1, to, time);
    }

    /// <summary>Moves one axis (0 for x, 1 for y) of the object's local position to that value.</summary>
    private static LTDescr MoveLocal(GameObject gameObject, int axis, float to, float time)
    {
        Transform transform = gameObject.transform;
        float from = 0f;
        return Add(new LTDescr(gameObject, time,
            () => from = axis == 0 ? transform.localPosition.x : transform.localPosition.y,
            r =>
            {
                Vector3 position = transform.localPosition;
                if (axis == 0)
                {
                    position.x = Lerp(from, to, r);
                }
                else
                {
                    position.y = Lerp(from, to, r);
                }

                transform.localPosition = position;
            }));
    }

    /// <summary>Moves the object to that world position.</summary>
    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(new LTDescr(gameObject, time,
            () => from = transform.position,
            r => transform.position = Lerp(from, to, r)));
    }

    /// <summary>Drops the object's tweens without calling their onComplete.</summary>
    public static void cancel(GameObject gameObject)
    {
        LeanTweenRunner.Cancel(gameObject);
    }

    /// <summary>Drops the tweens of the RectTransform's object without calling their onComplete.</summary>
    public static void cancel(RectTransform rectTransform)
    {
        cancel(rectTransform.gameObject);
    }

    private static LTDescr Add(LTDescr tween)
    {
        LeanTweenRunner.Add(tween);
        return tween;
    }

    private static float Lerp(float from, float to, float ratio)
    {
        return from + (to - from) * ratio;
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
    {
        return new Vector3(Lerp(from.x, to.x, ratio), Lerp(from.y, to.y, ratio), Lerp(from.z, to.z, ratio));
    }

    private static Color Lerp(Color from, Color to, float ratio)
    {
        return new Color(Lerp(from.r, to.r, ratio), Lerp(from.g, to.g, ratio), Lerp(from.b, to.b, ratio), Lerp(from.a, to.a, ratio));
    }
}
