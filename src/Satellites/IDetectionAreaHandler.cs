using System.Collections.Generic;

namespace Satellites
{
    /// <summary>
    /// Receives what FindObjectsInArea finds.
    /// </summary>
    public interface IDetectionAreaHandler
    {
        void ReceiveDetectedObjects(List<DetectedObject> detectedObjects);
    }
}
