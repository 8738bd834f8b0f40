/*
 * Shows a Facebook suggestion panel when a running total saved in PlayerPrefs reaches a set point.
 * Its buttons either open Facebook through the main menu or just close the panel.
 */
using UnityEngine;

public class MI_RecomendationFacebook : MonoBehaviour
{

    public void butTryFacebook(){
        MI_Menu.Link.Main.ClickOnFacebookbutton();
        this.gameObject.SetActive(false);
    }
    public void butCloseFacebook(){
        this.gameObject.SetActive(false);
    }
    public void ShowRecommendedMenu(int countrate){
       PlayerPrefs.SetInt("Data_AdsBuyRecomFacebook", PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") + countrate);
       // The test uses exact equality: with countrate 2 the total goes 2, 4, 6, so the panel shows
       // at 6 and at 10.
       if(PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") == countrate*3 || PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook") == countrate*5)
       {
            MarkController.Link.clickOnButClose();
           this.gameObject.SetActive(true);
       }

    }
}
