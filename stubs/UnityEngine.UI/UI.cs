// Stand-in for Unity's UI components that the game's scripts touch: Text, Image and Button.
// Nothing is drawn; the example prints the visible texts instead.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic { }

    public class Button : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
