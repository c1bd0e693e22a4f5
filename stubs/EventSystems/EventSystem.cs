// Stands in for Unity's UnityEngine.EventSystems.EventSystem: the current event system and the
// selected UI object (the one that keys and typed text go to).
namespace UnityEngine.EventSystems
{
    /// <summary>The scene's event system; the last one enabled is the current one.</summary>
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The event system enabled last, or null when none is.</summary>
        public static EventSystem current { get; set; }

        /// <summary>The selected object, or null.</summary>
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>Makes the object the selected one (null clears the selection).</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        private void OnEnable()
        {
            current = this;
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
