/*
 * Gives a character a breathing motion: after a random 0.2 to 0.5 second delay, it starts an
 * endless ping-pong scale tween 0.35 percent larger, each half cycle lasting 1 to 2 seconds.
 */
using UnityEngine;

public class CharacterIdleScript : MonoBehaviour
{
    float scaleFactor = 1.0035f;
    float breathMin = 1;
    float breathMax = 2;

    // Start is called before the first frame update
    void Start()
    {
        LeanTween.delayedCall(Random.Range(0.2f, 0.5f), Breath);
    }

    void Breath()
    {
        try
        {
        var x = transform.localScale.x;
        // The X target scales the current x, so a negative (mirrored) X stays mirrored, while Y
        // goes to 1.0035 whatever its current value.
        LeanTween.scale(gameObject, new Vector3(scaleFactor * x, scaleFactor, 1), Random.Range(breathMin, breathMax)).setLoopPingPong();
        }
        catch { }
    }
}
