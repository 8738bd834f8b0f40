/*
 * Counts calls in PlayerPrefs and shows a game recommendation panel on the 5th, 10th and 15th
 * call. It does so only when a stored show count is below 10 or a stored no-ads value matches its
 * set number. The store cameras are hidden while the panel is open, and both buttons turn them
 * back on.
 */
using UnityEngine;

public class MI_RecomendationGameMenu : MonoBehaviour
{

    public void butTrySpore3D(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.elvarex.monsters.rampage.desert.rim");
        this.gameObject.SetActive(false);
        MI_Menu.Link.Store.ShowStoreMonster();
    }
    public void butCloseTrySpore3DMenu(){
        this.gameObject.SetActive(false);
        MI_Menu.Link.Store.ShowStoreMonster();
    }
    public void ShowRecommendedMenu(){
        PlayerPrefs.SetInt("Data_AdsBuyRecomGame", PlayerPrefs.GetInt("Data_AdsBuyRecomGame")+1);
        if(PlayerPrefs.GetInt("Data_AdsBuyShowCount")<10 || PlayerPrefs.GetInt("Data_NoAds")==315)
        {
            if(PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 5 || PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 10 || PlayerPrefs.GetInt("Data_AdsBuyRecomGame") == 15)
            {
                this.gameObject.SetActive(true);
                MI_Menu.Link.Store.HideStoreMonster();
            }
        }
       

    }
}
