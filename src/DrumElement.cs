/*
 * Serializable group of UI references for one drum slot: its images, state overlays, card counter
 * and discount text.
 */
using static Helper;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DrumElement
{
    public GameObject obj;
    public Image backimg;
    public Image img;
    public GameObject objActived;
    public GameObject objLocked;
    public GameObject objCards;
    public Text txtCardsCount;
    public Text txtDiscount;
}
