// Stand-in for the Audience Network SDK's banner and interstitial views. No ad network can be reached here:
// LoadAd reports a plain stand-in ad as loaded, and Show and Dispose say on the console what they do; a
// disposed ad can't show.
using UnityEngine;

namespace AudienceNetwork
{
    public abstract class StandInAd : Object
    {
        readonly string ad;
        bool disposed;
        protected StandInAd(string ad) { this.ad = ad; }
        public void Register(GameObject gameObject) { }
        public void Dispose() { disposed = true; Say("disposed"); }
        protected void Shows(string what) => Say(disposed ? "was disposed and can't show" : what);
        protected void Say(string what) => Debug.Log("[Audience Network " + SdkVersion.Build + " stand-in] " + ad + " " + what);
    }

    public class AdView : StandInAd
    {
        public FBAdViewBridgeCallback AdViewDidLoad;
        public FBAdViewBridgeErrorCallback AdViewDidFailWithError;
        public AdView(string placementId, AdSize size) : base("banner " + placementId + " (" + size + ")") { }
        public void LoadAd() => AdViewDidLoad();
        public void Show(double y) => Shows("shows at y " + y);
    }

    public class InterstitialAd : StandInAd
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) : base("interstitial " + placementId) { }
        public void LoadAd() => InterstitialAdDidLoad();
        public void Show() => Shows("shows");
    }
}
