// Stand-in for the engine's UI components (UnityEngine.UI), which are not in the repository:
// each keeps the state the scripts set and tells it in a few words for the example's `look`.
// Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";

        public override string ToString() => $"Text \"{text}\"";
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;

        public override string ToString() => interactable ? "Button" : "Button (disabled)";
    }

    public class Slider : Component
    {
        public float value { get; set; }

        public override string ToString() => $"Slider {value}";
    }

    public class Image : Component
    {
        public Color32 color { get; set; } = new Color32(255, 255, 255, 255);
        public float fillAmount { get; set; } = 1;

        public override string ToString() => $"Image ({color.r}, {color.g}, {color.b}, {color.a}) fill {fillAmount}";
    }
}
