// Stand-in for the Unity engine's UI: the Text and Image that the game's scripts set. Own code written
// from those calls; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }
}
