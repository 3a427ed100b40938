// Stand-ins for the engine's UI components: Graphic, Image, RawImage, Text, Button, Slider. They
// hold what the game sets and reads; nothing is drawn.

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1f;
        float _value;
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }
}
