// Stand-in for Unity's UnityEngine.UI.Text: a UI label.
namespace UnityEngine.UI
{
    /// <summary>A label on the UI.</summary>
    public class Text : Graphic
    {
        public string text = "";
    }
}
