using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AudienceNetwork;
/// <summary>
/// Persistent singleton that preloads one interstitial at a time and shows it on request.
/// </summary>
public class FacebookAdManager : MonoBehaviour {

    public string interstitialId;
    private InterstitialAd interstitialAd;
    private InterstitialAd shownInterstitialAd;
    public static FacebookAdManager _instance = null;
    private bool isLoadedInterstitiale;
    public static int adCount;

    public static FacebookAdManager Instance
    {
        get { return _instance; }
    }
    private void Awake()
    {
        // The object survives scene loads; a later copy destroys itself, so the first instance
        // keeps the ad.
        DontDestroyOnLoad(this);
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            DestroyObject(this.gameObject);
        }
    }
    void Start()
    {
        RequestInterstitiale();
    }

    //-------请求插页广告--------
    // 1. 插页广告的实例化
    // 2. 插页广告完成、并失败的回调设置
    // 3. 加载广告
    private void RequestInterstitiale()
    {
        interstitialAd = new InterstitialAd(interstitialId);
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on results.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            isLoadedInterstitiale = true;
        };

        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
            // A failed load is disposed and a fresh ad requested at once, so loading repeats until one succeeds.
            interstitialAd.Dispose();
            RequestInterstitiale();
        };
        interstitialAd.LoadAd();
    }

    //-------展示广告---------
    public void ShowInterstitial()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Shows only on even adCount values, e.g. 0, 2, 4; odd values skip the ad.
            if (adCount%2 == 0)
            {
               StartCoroutine(ShowInterstitialWhenLoaded());
            }
        }
    }

    //---判断是否加载成功，展示广告
    IEnumerator ShowInterstitialWhenLoaded()
    {
        yield return new WaitUntil(() => isLoadedInterstitiale);
        yield return new WaitForSeconds(0.1f);
        // Clearing the flag before Show stops a second waiting coroutine from showing the same ad;
        // the ad shown before it is disposed, and the next ad is then preloaded.
        if (isLoadedInterstitiale)
        {
            isLoadedInterstitiale = false;
            if (shownInterstitialAd) { shownInterstitialAd.Dispose(); }
            shownInterstitialAd = interstitialAd;
            interstitialAd.Show();
            RequestInterstitiale();
        }
    }

    void OnDestroy()
    {
        if (interstitialAd) {interstitialAd.Dispose();}
        Debug.Log("AdViewTest was destroyed!");
    }
}
