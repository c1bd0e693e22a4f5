/*
 * Fades a full-screen overlay of the chosen color over fadeTime seconds, then ends the effect,
 * which destroys the overlay. With fadeOut the alpha rises from 0 to 1. Otherwise it starts at the
 * color's own alpha and falls to 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FadeEffect : Effect
{
    [SerializeField]
    private bool fadeOut = true;

    [SerializeField]
    [Range(1.0f, 10.0f)]
    private float fadeTime = 1.0f;

    [SerializeField]
    private Color color = new Color(0.0f, 0.0f, 0.0f, 1.0f);

    public FadeEffect() => EffectType = Effects.Fade;

    public override void StartEffect()
    {
        base.StartEffect();

        Image effect = AddImage();

        effect.color = color;

        if (fadeOut)
        {
            effect.color = new Color(color.r, color.g, color.b, 0);
        }

        Fade(effect.rectTransform);
    }

    private void Fade(RectTransform image)
    {
        if (fadeOut)
        {
            LeanTween.alpha(image, 1.0f, fadeTime)
            .setOnComplete(EndEffect);
        }
        else
        {
            LeanTween.alpha(image, 0.0f, fadeTime)
                .setOnComplete(EndEffect);
        }
    }
}
