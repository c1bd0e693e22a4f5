/*
 * Creates an effect of the given Effects type with its default settings; any value without its own
 * case gets a background shake.
 */
using UnityEngine;

public static class EffectBuilder
{
    public static Effect CreateEffect(Effects effect) => effect switch
    {
        Effects.Flashbang => new FlashbangEffect(),
        Effects.Blackout => new BlackoutEffect(),
        Effects.Shake => new BackgroundShakeEffect(),
        Effects.Fade => new FadeEffect(),
        Effects.Sound => new SoundEffect(),
        _ => new BackgroundShakeEffect()
    };
}
