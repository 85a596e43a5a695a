/*
 * Declares the shared types of the ad bridge layer: banner position and size choices, two native
 * ad kinds, and for each ad format (banner view, native, interstitial, rewarded video) a pair of
 * callback delegates, one taking no arguments and one taking an error string.
 */
using UnityEngine;

namespace AudienceNetwork
{
  public enum AdPosition
  {
    CUSTOM,
    TOP,
    BOTTOM
  }

  public enum AdSize
  {
    BANNER_HEIGHT_50,
    BANNER_HEIGHT_90,
    RECTANGLE_HEIGHT_250
  }

  public delegate void FBAdViewBridgeCallback();
  public delegate void FBAdViewBridgeErrorCallback(string error);

  /// <summary>
  /// These internal variants mirror the public pair above with an extra leading int uniqueId, and
  /// the same pattern repeats for each ad format below.
  /// </summary>
  internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
  internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);

  public delegate void FBNativeAdBridgeCallback();
  public delegate void FBNativeAdBridgeErrorCallback(string error);

  internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

  internal enum NativeAdType
  {
    NativeAd,
    NativeBannerAd
  }

  public delegate void FBInterstitialAdBridgeCallback();
  public delegate void FBInterstitialAdBridgeErrorCallback(string error);

  internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

  public delegate void FBRewardedVideoAdBridgeCallback();
  public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);

  internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
  internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
}
