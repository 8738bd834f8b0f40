// Stand-in for TextMeshPro (TMPro) 3D text: the text as a plain string with its size and alignment.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public float fontSize = 36;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
    }
}
