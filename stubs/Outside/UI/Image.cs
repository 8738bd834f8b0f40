// Stand-in for UnityEngine.UI.Image (uGUI): the sprite, tint and fill a picture shows.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
