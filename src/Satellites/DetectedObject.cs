using UnityEngine;

namespace Satellites
{
    /// <summary>
    /// One object found by FindObjectsInArea and its distance from the detector.
    /// </summary>
    public class DetectedObject
    {
        public GameObject gameObject;
        public float distance;

        public DetectedObject(GameObject gameObject, float distance)
        {
            this.gameObject = gameObject;
            this.distance = distance;
        }
    }
}
