/*
 * Darkens the screen with a full-screen black image that fades to 0.6 alpha and then pulses toward
 * 0.8. It then fades to fully black over two seconds, holds for holdDuration and ends the effect,
 * which destroys the overlay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BlackoutEffect : Effect
{
    [SerializeField]
    [Range(0.0f, 10.0f)]
    private float holdDuration = 2.0f;

    public BlackoutEffect() => EffectType = Effects.Blackout;

    public override void StartEffect()
    {
        base.StartEffect();

        Image effect = AddImage();

        effect.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);

        InitalFade(effect.rectTransform);
    }

    private void InitalFade(RectTransform image)
    {
        LeanTween.alpha(image, 0.6f, 0.3f)
            .setOnComplete(() => { PingPong(image); });
    }

    private void PingPong(RectTransform image)
    {
        // One ping-pong loop goes to 0.8 and back before the final fade starts.
        LeanTween.alpha(image, 0.8f, 1.0f)
            .setLoopPingPong(1)
            .setOnComplete(() => { FadeToBlack(image); });
    }

    private void FadeToBlack(RectTransform image)
    {
        LeanTween.alpha(image, 1.0f, 2.0f)
            .setOnComplete(EndDelay);
    }

    private void EndDelay()
    {

        LeanTween.delayedCall(holdDuration, EndEffect);
    }
}
