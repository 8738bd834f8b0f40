/*
 * Keeps the store's skin sub-tab, the page dots and the prev/next buttons in line with the current
 * page of a horizontal snap scroller. The page index is cast straight to eSubSkinTab, so page
 * order must match that enum.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.UI.Extensions;

namespace Menu.Store
{
    public class AllSkinElementsHandler : MonoBehaviour
    {
        public Image[] Points;

        public Sprite[] sprPoints;

        public HorizontalScrollSnap SnapController;

        private void Awake()
        {
            SnapController = GetComponent<HorizontalScrollSnap>();
            // Opens on page 1; OnEnable repeats this, so each time the panel is shown it starts on
            // the same page.
            SnapController.GoToScreen(1);
        }

        private void Start()
        {
            ChangePointsStatus();
            ChangeButtonsStatus();

            SnapController.GoToScreen(1);

            OnChangedTab();
        }

        private void OnEnable()
        {
            // OnEnable can run before Awake has cached the scroller.
            if(SnapController == null)
            {
                SnapController = GetComponent<HorizontalScrollSnap>();
            }

            SnapController.GoToScreen(1);
            MI_Menu.Link.Store.ActualSubSkinTab = (MI_MenuStore.eSubSkinTab)SnapController.CurrentPage;
        }

        /// <summary>
        /// Refills the all-skin-elements drums for the new page before the indicators are updated.
        /// </summary>
        public void OnChangedTab()
        {
            MI_Menu.Link.Store.ActualSubSkinTab = (MI_MenuStore.eSubSkinTab)SnapController.CurrentPage;
            MI_Menu.Link.Store.UI.FillDrums(MI_MenuStore.eDrumTab.AllSkinElements);

            ChangePointsStatus();
            ChangeButtonsStatus();
        }

        /// <summary>
        /// Hides Next on the last page and Prev on the first; with only one page both are hidden.
        /// </summary>
        void ChangeButtonsStatus()
        {
            SnapController.NextButton.SetActive(true);
            SnapController.PrevButton.SetActive(true);
            if(SnapController.CurrentPage == SnapController.ChildObjects.Length-1)
            {
                SnapController.NextButton.SetActive(false);
            }

            if (SnapController.CurrentPage == 0)
            {
                SnapController.PrevButton.SetActive(false);
            }
        }

        /// <summary>
        /// sprPoints[1] marks the active dot and sprPoints[0] all the others.
        /// </summary>
        void ChangePointsStatus()
        {
            for(int i=0;i<Points.Length;i++)
            {
                if((int)MI_Menu.Link.Store.ActualSubSkinTab == i)
                {
                    Points[i].sprite = sprPoints[1];
                }
                else
                {
                    Points[i].sprite = sprPoints[0];
                }
            }
        }

    }

}
