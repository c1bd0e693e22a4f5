/*
 * Destroys its GameObject once a countdown drops below zero; the countdown is five seconds by
 * default and SetTimer changes it.
 */
using UnityEngine;

public class Selfdestruct : MonoBehaviour
{
    private float timer = 5.0f;

    void Update()
    {
        timer -= Time.deltaTime;

        if (timer < 0)
        {
            Destroy(gameObject);
        }
    }

    public void SetTimer(float time)
    {
        timer = time;
    }
}
