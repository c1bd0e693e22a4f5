/*
 * Plays sound effects through AudioManager when the pointer enters or clicks this object. At Start
 * it loads the hover and click clips from Resources for any clip not assigned in the inspector. It
 * skips this when LoadDefaults is off or an attached Button is not interactable at that moment.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SoundDriverComponent : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler
{
    public bool LoadDefaults = true;
    public AudioClip EnterClip;
    public AudioClip ClickClip;

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no clip the click is silent.
        if (ClickClip != null)
        {
            AudioManager.PlaySFX(ClickClip);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (EnterClip != null)
        {
            AudioManager.PlaySFX(EnterClip);
        }
    }

    private void Start()
    {
        if(!LoadDefaults)
        {
            return;
        }
        Button button = GetComponent<Button>();
        // A button that is non-interactable at Start never gets the default clips, so it stays
        // silent later unless clips were assigned.
        if(button != null && !button.IsInteractable())
        {
            return;
        }
        if (EnterClip == null)
        {
            EnterClip = Resources.Load<AudioClip>("Music/hover");
        }
        if (ClickClip == null)
        {
            ClickClip = Resources.Load<AudioClip>("Music/click");
        }
    }
}
