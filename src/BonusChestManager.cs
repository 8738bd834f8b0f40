using UnityEngine;

// Призовой сундук на сцене главного меню: закрытый - награда доступна, открытый - уже забрана
public class BonusChestManager : MonoBehaviour
{
    public static BonusChestManager Link;

    public GameObject objChestClosed;           //закрытый сундук
    public GameObject objChestOpened;           //открытый сундук

    void Awake()
    {
        Link = this;
    }

    public void SetVisualChestStatus(bool isOpen)
    {
        objChestClosed.SetActive(!isOpen);
        objChestOpened.SetActive(isOpen);
    }
}
