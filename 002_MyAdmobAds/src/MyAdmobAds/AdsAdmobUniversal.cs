/*
 * Thin wrapper over UM_AdManager for one interstitial and one banner. InitializeActions sets up
 * the ad manager and attaches this class's three interstitial handlers. LoadInter and StartInter
 * call it before each request, so the handlers are attached again each time. The loaded and
 * load-fail handlers both detach each other, and the closed handler detaches only itself. The
 * banner id is kept in a field, where zero means no banner has been created yet.
 */
using UnityEngine;

namespace MyAdmobAds
{
    public class AdsAdmobUniversal : MonoBehaviour
    {
        private int bannerId1;

        // Use this for initialization
        void Start()
        {

        }

        public void myInitializeActions()
        {
            InitializeActions();
        }

        public void InitializeActions()
        {
            UM_AdManager.Init();
            // Called before the handlers are added, so each call to InitializeActions starts its
            // subscriptions again.
            UM_AdManager.ResetActions();
            UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
            UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
            UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
            print("finish1");

        }

        #region Interstitial callback handlers
        public void HandleOnInterstitialClosed()
        {

            print("Interstitial Ad was closed");
            UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;

        }

        public void HandleOnInterstitialLoadFail()
        {

            print("Interstitial is failed to load");
            // On failure all three handlers are removed, including the closed handler, which stays
            // attached after a successful load.
            UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
            UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
            UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
        }

        public void HandleOnInterstitialLoaded()
        {

            print("Interstitial ad content ready");

            UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
            UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;

        }

        
        public void StartInter()
        {
            InitializeActions();
            UM_AdManager.StartInterstitialAd();
        }


        public void LoadInter()
        {
            InitializeActions();
            UM_AdManager.LoadInterstitialAd();
        }


        /// <summary>
        /// Shows without loading first, so it relies on an earlier LoadInter.
        /// </summary>
        public void ShpwInter()
        {
            UM_AdManager.ShowInterstitialAd();
        }


        public void RequestBanner()
        {
            this.bannerId1 = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter);
            print("finish2");

        }

        public void showBanner()
        {
            // With an existing banner, it is shown only if it has loaded; otherwise nothing
            // happens. With no banner, one is created at the top center and shown at once, unlike
            // RequestBanner, which anchors it at the bottom.
            if (bannerId1 != 0)
            {
                //check whether it is already loaded
                if (UM_AdManager.IsBannerLoaded(bannerId1))//banner is loaded and ready to show 
                    //show banner
                    UM_AdManager.ShowBanner(bannerId1);
            }
            else
            {
                bannerId1 = UM_AdManager.CreateAdBanner(TextAnchor.UpperCenter);
                UM_AdManager.ShowBanner(bannerId1);
            }
        }

        public void hideBanner()
        {

            // Passes the stored id as it is, which is 0 if no banner was ever created.
            UM_AdManager.HideBanner(bannerId1);
            print("finish3");
        }

        #endregion
    }
}
