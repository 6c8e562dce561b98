/*
 * Wraps an AdMob plugin so the rest of the game can show and remove a top banner and request and
 * show an interstitial, all through one static Instance set in Awake. Each public method passes
 * straight to the AdMob type. While enabled, the object also listens to AdMob's load events and
 * only logs them. Callers in ScreenHolder and GameOverPopupView show the banner with a popup,
 * remove it on close, and request the interstitial before displaying it.
 */
using UnityEngine;

namespace Assets.Main.src.app.model
{
    public class AdsHelper : MonoBehaviour
    {
        private const string AndroidTopBanerID = "YOUR_ADMOB_BANNER_UNIT_ID";
        private const string AndroidInterstitialBanerID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        private const string AppleTopBanerID = "YOUR_ADMOB_BANNER_UNIT_ID";
        private const string AppleInterstitialBanerID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

        /// <summary>
        /// Set by Awake, so the last instance to wake wins. Callers use it without a null check, so
        /// an AdsHelper must be awake before any popup opens.
        /// </summary>
        public static AdsHelper Instance;

        private void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        private void Start()
        {
        
        }

        public void SetTestDevices()
        {
        }

        /// <summary>
        /// Uses the smart banner size anchored at the top center. ScreenHolder calls this when it
        /// opens the game-over or an options popup, and calls DestroyBanner whenever it closes
        /// popups.
        /// </summary>
        public void DisplaySmartBanner()
        {
            AdMob.createBanner(AndroidTopBanerID, AndroidTopBanerID, AdMobBanner.SmartBanner, AdMobLocation.TopCenter);
        }

        public void DestroyBanner()
        {
            AdMob.destroyBanner();
        }

        public void RequestInterstitial()
        {
            AdMob.requestInterstital(AndroidInterstitialBanerID, AndroidInterstitialBanerID);
        }

        /// <summary>
        /// Lets a caller check whether the requested interstitial has loaded before displaying it.
        /// </summary>
        public bool IsInterstitialReady()
        {
            return AdMob.isInterstitalReady();
        }

        public void DisplayInterstitial()
        {
            AdMob.displayInterstital();
        }

        /// <summary>
        /// The events are reached through the AdMob type rather than an instance, so these handlers
        /// stay attached until OnDisable removes them. Pairing += here with -= there keeps one
        /// subscription per enable.
        /// </summary>
        void OnEnable()
        {
            // Listen to all impression-related events
            AdMob.receivedAdEvent += receivedAdEvent;
            AdMob.failedToReceiveAdEvent += failedToReceiveAdEvent;

            AdMob.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
            AdMob.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
        }

        // Unsubscribe from events
        void OnDisable()
        {
            AdMob.receivedAdEvent -= receivedAdEvent;
            AdMob.failedToReceiveAdEvent -= failedToReceiveAdEvent;

            AdMob.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
            AdMob.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
        }

        void receivedAdEvent()
        {
            Debug.Log("receivedAdEvent");
        }

        void failedToReceiveAdEvent(string error)
        {
            Debug.Log("failedToReceiveAdEvent: " + error);
        }

        void interstitialReceivedAdEvent()
        {
            Debug.Log("interstitialReceivedAdEvent");
        }

        void interstitialFailedToReceiveAdEvent(string error)
        {
            Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
        }
    }
}
