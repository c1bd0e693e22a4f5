// Stands in for Unity's UnityEngine.UI.LayoutElement: the size a layout group should give an element.
namespace UnityEngine.UI
{
    /// <summary>Layout size wishes of its object.</summary>
    public class LayoutElement : MonoBehaviour
    {
        /// <summary>The width the element would like.</summary>
        public float preferredWidth { get; set; }
    }
}
