// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap (Unity UI Extensions): paging without scrolling.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public GameObject NextButton;
        public GameObject PrevButton;
        public GameObject[] ChildObjects = new GameObject[0];
        public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();
        [SerializeField] int _currentPage;
        public int CurrentPage { get { return _currentPage; } }

        // Moves to the page (clamped to the pages there are), shows Prev/Next except at the ends,
        // and raises the page-changed event when the page is a different one.
        public void GoToScreen(int screenIndex)
        {
            int page = Math.Max(0, Math.Min(screenIndex, ChildObjects.Length - 1));
            bool changed = page != _currentPage;
            _currentPage = page;
            if (PrevButton) PrevButton.SetActive(page > 0);
            if (NextButton) NextButton.SetActive(page < ChildObjects.Length - 1);
            if (changed) OnSelectionPageChangedEvent.Invoke(page);
        }

        public void NextScreen() { GoToScreen(_currentPage + 1); }
        public void PreviousScreen() { GoToScreen(_currentPage - 1); }

        [Serializable]
        public class SelectionPageChangedEvent
        {
            List<Action<int>> listeners = new List<Action<int>>();
            public void AddListener(Action<int> call) { listeners.Add(call); }
            public void Invoke(int page) { foreach (Action<int> call in listeners.ToArray()) call(page); }
        }
    }
}
