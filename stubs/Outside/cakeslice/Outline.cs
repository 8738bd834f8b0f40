// Stand-in for cakeslice.Outline (the outline-effect asset): a marker component switched through enabled.
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour
    {
    }
}
