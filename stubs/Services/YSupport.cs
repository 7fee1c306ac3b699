// Stand-in for the real ad service, not the real one: it only prints that an interstitial is shown.
using UnityEngine;

/// <summary>
/// Interstitial ads, skipped once ads were removed.
/// </summary>
public class YSupport
{
    public static void InterstitialShow()
    {
        if (!C_StartController.GetStatusPurchageAds()) return;
        Debug.Log("YSupport: interstitial ad shown");
    }
}
