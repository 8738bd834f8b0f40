using UnityEngine;

/// <summary>
/// Currency icon that pops up at a world point (e.g. over the player on a level point) and hides
/// itself after ShowTime seconds. Icons are indexed by (int)Currency.eCurrency.
/// </summary>
public class PopupVisualCurrency : MonoBehaviour
{
    public GameObject[] objCurrencyIcons;
    public float ShowTime = 1f;

    private float _timeToHide;

    public void Show(bool isShow, Currency.eCurrency currency, Vector3 worldPos)
    {
        transform.position = worldPos;
        for (int i = 0; i < objCurrencyIcons.Length; i++)
        {
            objCurrencyIcons[i].SetActive(isShow && i == (int)currency);
        }
        _timeToHide = ShowTime;
    }

    void Update()
    {
        if (_timeToHide <= 0)
            return;

        _timeToHide -= Time.deltaTime;
        if (_timeToHide <= 0)
        {
            foreach (GameObject icon in objCurrencyIcons)
                icon.SetActive(false);
        }
    }
}
