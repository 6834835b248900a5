// Stand-in for the Unity engine's UI (Text, Image, Slider, InputField, Button): no renderer, so
// each keeps the values that it would show.
namespace UnityEngine.UI
{
    /// <summary>
    /// A label: text and colour.
    /// </summary>
    public class Text : Behaviour
    {
        public string text = string.Empty;

        public Color color = new Color(1f, 1f, 1f);
    }

    /// <summary>
    /// A UI picture.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// A bar with a value.
    /// </summary>
    public class Slider : Behaviour
    {
        public float value;
    }

    /// <summary>
    /// A field the player types into.
    /// </summary>
    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    /// <summary>
    /// A button; a disabled one takes no taps.
    /// </summary>
    public class Button : Behaviour
    {
    }
}
