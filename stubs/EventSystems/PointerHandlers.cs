// Stands in for Unity's pointer handler interfaces (UnityEngine.EventSystems).
namespace UnityEngine.EventSystems
{
    /// <summary>Gets a click on its object or on a child that has no click handler of its own.</summary>
    public interface IPointerClickHandler
    {
        /// <summary>The pointer was clicked on the object.</summary>
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Gets the pointer entering its object.</summary>
    public interface IPointerEnterHandler
    {
        /// <summary>The pointer came onto the object.</summary>
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>Gets the pointer leaving its object.</summary>
    public interface IPointerExitHandler
    {
        /// <summary>The pointer left the object.</summary>
        void OnPointerExit(PointerEventData eventData);
    }
}
