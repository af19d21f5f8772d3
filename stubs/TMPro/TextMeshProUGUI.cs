// Stand-in for TMPro.TextMeshProUGUI: holds its text; nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text { get; set; } = string.Empty;
    }
}
