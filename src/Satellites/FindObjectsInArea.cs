using System.Collections.Generic;
using UnityEngine;

namespace Satellites
{
    /// <summary>
    /// Every ScanPeriod seconds finds the active objects tagged "Enemy" within Area and hands them,
    /// nearest first, to the detection handler (an empty list too, so it can drop who left).
    /// </summary>
    public class FindObjectsInArea : MonoBehaviour
    {
        public float Area = 20f;
        public float ScanPeriod = 0.2f;

        private IDetectionAreaHandler _handler;
        private float _timer;

        public void SetDetectionHandler(IDetectionAreaHandler handler)
        {
            _handler = handler;
        }

        void Update()
        {
            _timer -= Time.deltaTime;
            if (_timer > 0)
            {
                return;
            }
            _timer = ScanPeriod;

            var found = new List<DetectedObject>();
            foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                float distance = Vector3.Distance(transform.position, obj.transform.position);
                if (distance <= Area)
                {
                    found.Add(new DetectedObject(obj, distance));
                }
            }
            found.Sort((a, b) => a.distance.CompareTo(b.distance));
            _handler.ReceiveDetectedObjects(found);
        }
    }
}
