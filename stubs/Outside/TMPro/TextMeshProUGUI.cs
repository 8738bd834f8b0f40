// Stand-in for TextMeshPro (TMPro) UI text: the text as a plain string (rich-text tags kept as written).
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
