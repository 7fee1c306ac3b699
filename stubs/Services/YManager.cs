// Stand-in for the real ad and site service, not the real one: it opens placeholder addresses
// and quits through the engine.
using UnityEngine;

/// <summary>
/// Service start, the developer's site, the rate page and quitting.
/// </summary>
public class YManager
{
    public static bool Create()
    {
        return true;
    }

    public static void OpenSite()
    {
        Application.OpenURL("https://example.com/site");
    }

    public static void RateApp()
    {
        Application.OpenURL("https://example.com/rate");
    }

    public static void AppTryExit()
    {
        Application.Quit();
    }
}
