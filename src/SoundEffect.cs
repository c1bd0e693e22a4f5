/*
 * Plays its clip as a sound effect and ends the effect 0.1 seconds later, whatever the clip's
 * length.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffect : Effect
{
    [SerializeField]
    private AudioClip soundEffect;

    public SoundEffect() => EffectType = Effects.Sound;

    public override void StartEffect()
    {
        base.StartEffect();

        AudioManager.PlaySFX(soundEffect);

        LeanTween.delayedCall(0.1f, EndEffect);
    }
}
