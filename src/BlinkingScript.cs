/*
 * Alternates a character's open-eye object with a closed-eye copy on timers: closed for 0.1
 * seconds, then open for a random 1 to 5 seconds. Initalize must run first; it creates the closed
 * copy under the Expression child and starts the cycle with Open. After that, Blink and Open
 * schedule each other through delayed calls, and the cycle stops once the open object is null.
 */
using UnityEngine;
using System.Linq;

public class BlinkingScript : MonoBehaviour
{
    float close = 0.1f;
    float minOpen = 1f;
    float maxOpen = 5f;

    GameObject openInstance;
    GameObject closedInstance;

    public void Initalize(Character character, GameObject open)
    {
        openInstance = open;
        closedInstance = Instantiate(character.BlinkSprite);
        closedInstance.GetComponent<SpriteRenderer>().sortingLayerName = SortingLayer.layers.First(l => l.value == (int)SpriteLayers.Expression).name;
        closedInstance.transform.SetParent(transform.Find("Expression"));

        Open();
    }

    void Blink()
    {
        if (openInstance != null)
        {
            openInstance.SetActive(false);
            closedInstance.SetActive(true);
            LeanTween.delayedCall(close, Open);
        }
    }

    void Open()
    {
        if (openInstance != null)
        {
            openInstance.SetActive(true);
            closedInstance.SetActive(false);
            LeanTween.delayedCall(Random.Range(minOpen, maxOpen), Blink);
        } 
    }
}
