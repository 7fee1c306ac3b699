/*
 * Describes ad unit kinds, a source of ad network identifiers, and a notifier contract for ad
 * lifecycle callbacks. Most On* methods share a name with an event that carries EventParamsAd.
 */
using System;
namespace CyraTo.Common
{
    /// <summary>
    /// Without explicit values, banner is 0 and each later member counts up by one in declaration
    /// order.
    /// </summary>
    public enum AdUnitType
    {
        banner,
        interstitial,
        reward,
        native,
    }
    public interface IAdUnitData
    {
        /// <summary>
        /// The array return types let a format hold several unit ids per network.
        /// </summary>
        string[] GetAdmobBanner();
        string[] GetAdmobInterstitial();
        string[] GetAdmobReward();
        string[] GetAdmobNative();
        string[] GetFacebookBanner();
        string[] GetFacebookInterstitial();
        /// <summary>
        /// These return one string each, not arrays.
        /// </summary>
        string GetUnityAdsStore();
        string GetChartboostIdApp();
        string GetChartboostSignature();
        string GetStoreIdentifier();
    }
    public interface IAdUnitNotifier
    {
        event EventHandler<EventParamsAd> AdLoaded;
        event EventHandler<EventParamsAd> AdFailedToLoad;
        event EventHandler<EventParamsAd> AdShowing;
        event EventHandler<EventParamsAd> AdShowError;
        event EventHandler<EventParamsAd> AdClosed;
        event EventHandler<EventParamsAd> AdLeavingApp;
        event EventHandler<EventParamsAd> AdStarted;
        event EventHandler<EventParamsAd> AdRewarded;
        /// <summary>
        /// The network and ad unit arrive as plain ints rather than AdUnitType.
        /// </summary>
        void OnAdLoaded(int _network, int _adUnitIndex);
        void OnAdFailedToLoad(int _network, int _adUnitIndex);
        void OnAdShowing(int _network, int _adUnitIndex);
        void OnAdShowError(int _network, int _adUnitIndex);
        void OnAdClosed(int _network, int _adUnitIndex);
        void OnAdLeavingApp(int _network, int _adUnitIndex);
        void OnAdStarted(int _network, int _adUnitIndex);
        /// <summary>
        /// Only the rewarded callback adds a key and value string.
        /// </summary>
        void OnAdRewarded(int _network, int _adUnitIndex, string _keyAdmob, string _valueAdmob);
        /// <summary>
        /// This callback takes no network or index and has no matching event.
        /// </summary>
        void OnBannerHeight(int _height);
    }
}
