using UnityEngine;

namespace IAP
{
    /// <summary>
    /// The game's wrapper over the billing store (Billing.Store). Only a paid answer gives the goods:
    /// a skin set (row of pSkinSet = set id) or a starter pack (index in pStarterPack = pack id).
    /// </summary>
    public class InAppManager : MonoBehaviour
    {
        // строка - номер набора скинов (MI_SubMenuInAppPurchase.IAPSetsSettings), столбец 0 - id товара в магазине
        public static string[,] pSkinSet =
        {
            { "skin_set_1" },
            { "skin_set_2" },
            { "skin_set_3" },
        };

        // индекс - номер стартового набора (MI_SubMenuInAppPurchase.IAPStarterPackSettings)
        public static string[] pStarterPack = { "starter_pack_1" };

        public void BuyProductID(string productId)
        {
            Billing.Store.Purchase(productId, OnPurchaseResult);
        }

        void OnPurchaseResult(string productId, bool paid)
        {
            if (!paid)
            {
                Debug.Log("Purchase failed: " + productId + " was not paid");
                return;
            }

            for (int setID = 0; setID < pSkinSet.GetLength(0); setID++)
            {
                if (pSkinSet[setID, 0] == productId)
                {
                    MI_SubMenuInAppPurchase.Link.GiveIAPSet(setID);
                    DelegatesManager.OnPlayerBoughtInAppPurchase(1);
                    return;
                }
            }

            for (int packID = 0; packID < pStarterPack.Length; packID++)
            {
                if (pStarterPack[packID] == productId)
                {
                    MI_SubMenuInAppPurchase.Link.GiveIAPStarterPack(packID);
                    DelegatesManager.OnPlayerBoughtInAppPurchase(1);
                    return;
                }
            }

            Debug.LogError("Unknown product: " + productId);
        }
    }
}
