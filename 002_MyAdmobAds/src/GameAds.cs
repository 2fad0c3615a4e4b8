/*
 * Wraps an AdsAdmobUniversal to set up and preload an interstitial at start, and optionally
 * request a banner, skipping this when the PlayerPrefs key "disableAds" holds 10.
 */
using UnityEngine;
using MyAdmobAds;



public class GameAds : MonoBehaviour {




    public bool ShowBannerOnStart = false;
   
    public GameObject ShowOffer;

    AdsAdmobUniversal admobx = new AdsAdmobUniversal();

 	

    // Use this for initialization
    public void Start () {

        if (PlayerPrefs.GetInt("disableAds") != 10)
        {

        admobx.InitializeActions();
        admobx.LoadInter();
     
        if (ShowBannerOnStart) {
            admobx.RequestBanner();
        }  

        }

    }

    public void showINTERS(){

         if (PlayerPrefs.GetInt("disableAds") != 10)
        {

         admobx.ShpwInter();
     

        }

    }




    public void ShowBanner(){

        // Unlike the interstitial calls, showing and hiding the banner do not check the disableAds
        // flag.
        admobx.showBanner();

    }

    public void HideBanner(){

        admobx.hideBanner();  

    }


}
