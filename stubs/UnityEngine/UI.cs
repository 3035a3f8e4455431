// Stand-in for Unity's UnityEngine.UI: text state only.

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public float lineSpacing { get; set; } = 1f;
    }
}
