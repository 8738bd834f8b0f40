/*
 * Named holder for a float axis value that callers read and set.
 */
namespace CnControls
{
    public class VirtualAxis
    {
        public VirtualAxis(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public float Value { get; set; }
    }
}
