// Stands in for Unity's UnityEngine.RectTransformUtility: screen points to UI rectangles.
namespace UnityEngine
{
    /// <summary>Conversions between the screen and UI rectangles.</summary>
    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point in the rectangle's local space. There is no camera or canvas scaling
        /// here, so the point is given unchanged; always true.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint;
            return true;
        }
    }
}
