// Stand-in for TextMeshPro (TMPro) text alignment values.
namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Left, Center }
}
