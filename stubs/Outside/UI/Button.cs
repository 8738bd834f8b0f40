// Stand-in for UnityEngine.UI.Button (uGUI): onClick is a plain list of listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }
    }
}
