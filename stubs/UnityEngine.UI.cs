// Stand-in for Unity's UI components (UnityEngine.UI): they hold what they show; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float _fillAmount = 1;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = System.Math.Clamp(value, 0f, 1f); }
        }
    }

    /// <summary>Keeps its value between minValue and maxValue, also when maxValue changes.</summary>
    public class Slider : Behaviour
    {
        public readonly float minValue = 0;
        float _value, _maxValue = 1;

        public float value
        {
            get { return _value; }
            set { _value = System.Math.Clamp(value, minValue, _maxValue); }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; this.value = _value; }
        }
    }
}
