using System.Collections.Generic;

namespace CnControls
{
    /// <summary>
    /// Registry of the on-screen joystick's virtual axes; GetAxis reads the registered axis value.
    /// </summary>
    public static class CnInputManager
    {
        static readonly Dictionary<string, VirtualAxis> _axes = new Dictionary<string, VirtualAxis>();

        public static float GetAxis(string axisName)
        {
            VirtualAxis axis;
            return _axes.TryGetValue(axisName, out axis) ? axis.Value : 0f;
        }

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            _axes[axis.Name] = axis;
        }
    }
}
