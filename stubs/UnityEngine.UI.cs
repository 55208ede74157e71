// Stand-in for Unity's UI (UnityEngine.UI), which cannot be had here: an Image and a Text keep what
// they would show; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
