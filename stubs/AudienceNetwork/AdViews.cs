// Stand-in for the Audience Network SDK's banner and interstitial views. No ad network can be reached here:
// LoadAd reports a plain stand-in ad as loaded, and Show and Dispose say on the console what they do.
using UnityEngine;

namespace AudienceNetwork
{
    public abstract class StandInAd : Object
    {
        readonly string ad;
        protected StandInAd(string ad) { this.ad = ad; }
        public void Register(GameObject gameObject) { }
        public void Dispose() => Say("disposed");
        protected void Say(string what) => Debug.Log("[Audience Network " + SdkVersion.Build + " stand-in] " + ad + " " + what);
    }

    public class AdView : StandInAd
    {
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public AdView(string placementId, AdSize size) : base("banner " + placementId + " (" + size + ")") { }
        public void LoadAd() => AdViewDidLoad();
        public void Show(double y) => Say("shows at y " + y);
    }

    public class InterstitialAd : StandInAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) : base("interstitial " + placementId) { }
        public void LoadAd() => InterstitialAdDidLoad();
        public void Show() => Say("shows");
    }
}
