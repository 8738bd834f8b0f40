// Stand-in for UnityEngine.UI.Slider (uGUI): the slider's value.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }
}
