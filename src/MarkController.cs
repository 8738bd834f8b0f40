/*
 * Keeps a static link to this instance and hides the rating window when its close button calls
 * clickOnButClose.
 */
using UnityEngine;

// Всплывающее окно "оцените игру"
public class MarkController : MonoBehaviour
{
    public static MarkController Link;

    public GameObject objMarkMenu;              //окно оценки

    void Awake()
    {
        Link = this;
    }

    public void clickOnButClose()
    {
        objMarkMenu.SetActive(false);
    }
}
