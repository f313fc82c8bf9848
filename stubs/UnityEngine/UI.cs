// Stand-in for Unity's UI components (UnityEngine.UI), kept as data.
namespace UnityEngine.UI
{
    /// <summary>
    /// UI state kept as plain fields; nothing draws, lays out or raises click events.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
