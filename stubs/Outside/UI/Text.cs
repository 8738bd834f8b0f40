// Stand-in for UnityEngine.UI.Text (uGUI): a label kept as a plain string.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
