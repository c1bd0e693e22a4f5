// Stands in for TextMeshPro's TMPro.TextMeshProUGUI: a text on the UI canvas.
namespace TMPro
{
    /// <summary>A UI text.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
