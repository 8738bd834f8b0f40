using UnityEngine;

// Элемент барабана магазина (часть скина, способность, оружие).
public interface IDrumElement
{
    Sprite GetIcon();
    StoreDrum.eElementStatus GetStatus();
    int GetDNACost();
    int GetLVLPointsCost();
}
