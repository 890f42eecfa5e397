// Stand-in for Unity's UI, which is not rebuilt here. Only what the scripts in src/ call.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public RectTransform rectTransform => transform as RectTransform;
    }

    /// <summary>
    /// Its image is the Image on the same object.
    /// </summary>
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    public class Scrollbar : Behaviour
    {
        public float value { get; set; }
    }
}
