// Stand-in for Unity UI's Slider: a value kept within minValue..maxValue.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;
        float min;
        float max = 1f;

        public float minValue { get { return min; } set { min = value; this.value = current; } }

        public float maxValue { get { return max; } set { max = value; this.value = current; } }

        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }
}
