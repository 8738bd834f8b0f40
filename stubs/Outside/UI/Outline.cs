// Stand-in for UnityEngine.UI.Outline (uGUI effect): only switched on and off through enabled.
namespace UnityEngine.UI
{
    public class Outline : MonoBehaviour
    {
    }
}
