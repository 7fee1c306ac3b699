// Stand-in for the real store service, not the real one: the store answers "not bought" unless a
// test sets answerBought.
using UnityEngine;

/// <summary>
/// The store: reports whether ads were removed through C_StartController.SetStatusPurchageAds
/// ("close" while ads stay, "open" once removed).
/// </summary>
public class YPurchase
{
    public enum NonConsumable
    {
        disableads,
    }

    private static YPurchase mc_instance = new YPurchase();

    public static YPurchase getInstance
    {
        get { return mc_instance; }
    }

    /// <summary>
    /// The store's answer. Only tests set it; nothing in the game or the host does.
    /// </summary>
    public static bool answerBought;

    public void Create()
    {
        C_StartController.SetStatusPurchageAds(answerBought ? "open" : "close");
    }

    public void BuyNonConsumable(NonConsumable product)
    {
        if (answerBought)
        {
            C_StartController.SetStatusPurchageAds("open");
        }
        else
        {
            Debug.Log("YPurchase: " + product + " not bought");
        }
    }
}
