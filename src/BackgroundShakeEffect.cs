/*
 * Shakes the scene background by tweening it to a horizontal offset and then a vertical offset,
 * each with a random sign, then moves it back and ends the effect. Each step starts the next from
 * its completion callback, so the steps run in a fixed order. originalPosition is captured at
 * start and restored by the last step.
 */
using System;
using UnityEngine;

[Serializable]
public class BackgroundShakeEffect : Effect
{
    private Vector3 originalPosition;

    [SerializeField]
    [Range(0.0f, 10.0f)]
    private float horizontalShake = 10.0f;

    [SerializeField]
    [Range(0.0f, 5.0f)]
    private float verticalShake = 4.0f;

    [SerializeField]
    [Range(0.1f, 0.01f)]
    private float shakeSpeed = 0.02f;

    public BackgroundShakeEffect() => EffectType = Effects.Shake;

    public override void StartEffect()
    {
        base.StartEffect();

        GameObject background = SceneManager.Background.gameObject;

        originalPosition = background.transform.position;

        // Each axis gets its own coin flip, so a horizontalShake of 10 becomes either 10 or -10.
        float newHShake = horizontalShake * (UnityEngine.Random.value > 0.5f ? 1 : -1);
        float newVShake = verticalShake * (UnityEngine.Random.value > 0.5f ? 1 : -1);

        ShakeHorizontal(background, newHShake, newVShake);
    }

    private void ShakeHorizontal(GameObject image, float hShake, float vShake)
    {
        LeanTween.moveLocalX(image, hShake, shakeSpeed)
            .setOnComplete(() => { ShakeVertical(image, vShake); });
    }

    private void ShakeVertical(GameObject image, float vShake)
    {
        LeanTween.moveLocalY(image, vShake, shakeSpeed)
            .setOnComplete(() => { Return(image); });
    }

    private void Return(GameObject image)
    {
        // The offsets use local coordinates, but the return uses world position, which matches
        // originalPosition because it was read from transform.position.
        LeanTween.move(image, originalPosition, 0.05f)
            .setOnComplete(() => { EndEffect(); });
    }
}
