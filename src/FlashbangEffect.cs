/*
 * Flashes a full-screen image from transparent to opaque in flashSpeed seconds and keeps it for
 * flashDuration. It then fades it out over flashFadeSpeed and ends the effect, which destroys the
 * image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FlashbangEffect : Effect
{
    [SerializeField]
    private float flashSpeed = 0.1f;

    [SerializeField]
    private float flashDuration = 2.0f;

    [SerializeField]
    private float flashFadeSpeed = 0.5f;

    public FlashbangEffect() => EffectType = Effects.Flashbang;

    public override void StartEffect()
    {
        base.StartEffect();

        Image effect = AddImage();

        effect.color = new Color(255.0f, 255.0f, 255.0f, 0.0f);

        Flash(effect.rectTransform);
    }

    private void Flash(RectTransform image)
    {
        LeanTween.alpha(image, 1.0f, flashSpeed)
            .setOnComplete(() => { FadeOut(image); });
    }

    private void FadeOut(RectTransform image)
    {
        LeanTween.alpha(image, 0.0f, flashFadeSpeed)
            .setDelay(flashDuration)
            .setOnComplete(() => { EndEffect(); });
    }
}
