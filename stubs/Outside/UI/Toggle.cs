// Stand-in for UnityEngine.UI.Toggle (uGUI): whether the toggle is on.
namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
