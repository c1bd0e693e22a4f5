// Stands in for Unity's UnityEngine.EventSystems.PointerEventData: what a pointer handler is given.
namespace UnityEngine.EventSystems
{
    /// <summary>The data of one pointer event; the handlers of the game do not read it.</summary>
    public class PointerEventData
    {
        /// <summary>Data for an event of that event system.</summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
