// Stand-in for UnityEngine.UI: a label keeps its text; an image is a plain component. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}
