// Stand-ins for the engine's UI components: Graphic, Image, RawImage, Text, Button, Slider. They
// hold what the game sets and reads; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        internal override void OnCloned(Component original) { onClick = new UnityEvent(); }
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        float _value;
        public float value { get => _value; set => _value = Mathf.Clamp(value, minValue, maxValue); }
    }
}
