// Stand-in for UnityEngine.UI.InputField (uGUI): the typed text and its background image.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text = "";
        [SerializeField] Image m_Image;
        // As in Unity, the target graphic is the Image on the same object unless one was set.
        public Image image { get { return m_Image ? m_Image : GetComponent<Image>(); } set { m_Image = value; } }
    }
}
