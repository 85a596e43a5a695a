/*
 * Keeps one persistent banner loader that loads a 50-height banner ad on start and shows it on
 * request. A failed load starts another load, so loading repeats until one succeeds. ShowBanner
 * waits in a coroutine until the current ad has loaded. It then moves the ad to the shown slot,
 * shows it and starts loading the next one. DestroyAd disposes of the banner last shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AudienceNetwork;

public class FacebookBannerAd : MonoBehaviour {

    public static FacebookBannerAd _instance;
    public string bannerId;
    private AdView adView;
    private AdView shownAdView;
    private AdPosition currentAdViewPosition;
    private DeviceOrientation currentDeviceOrientation;
    private bool isLoadedBanner;
    void Awake(){
        currentDeviceOrientation = DeviceOrientation.PortraitUpsideDown;
        DontDestroyOnLoad(this);
        // The first instance becomes the static one, and any later instance destroys its own game
        // object, so only one survives scene loads.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }
    public static FacebookBannerAd Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        // 调用banner广告，并把位置调整到上边
        currentAdViewPosition = AdPosition.TOP;
        LoadBanner();
    }

    private void LoadBanner()
    {
        // Any unshown view still held is disposed before a new one replaces it. A shown view was
        // already moved out and set to null, so it is kept.
        if (adView) { adView.Dispose(); }
        adView = new AdView(bannerId, AdSize.BANNER_HEIGHT_50);
        adView.Register(this.gameObject);
        currentAdViewPosition = AdPosition.CUSTOM;
        adView.AdViewDidLoad = delegate ()
        {
            isLoadedBanner = true;
        };
        adView.AdViewDidFailWithError = delegate (string error)
        {
            LoadBanner();
        };
        adView.LoadAd();
    }

    //-------展示Banner---------
    public void ShowBanner()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(ShowBannerWhenLoaded());
        }
    }

    IEnumerator ShowBannerWhenLoaded()
    {
        yield return new WaitUntil(() => isLoadedBanner);
        yield return new WaitForSeconds(0.1f);
        // The flag is cleared before showing so only one waiting coroutine shows this banner;
        // the shown view stays until DestroyAd, and LoadBanner then loads a new adView.
        if (isLoadedBanner)
        {
            isLoadedBanner = false;
            shownAdView = adView;
            adView = null;
            shownAdView.Show(10);
            LoadBanner();
        }
    }

    // 删除广告
    private void OnDestroy()
    {
        if (isLoadedBanner) {adView.Dispose();} 
    }

    public void DestroyAd()
    {
        if (shownAdView) { shownAdView.Dispose(); }
    }
}
