/*
 * Static helpers that open the app's store page and request the premium purchase.
 */
using UnityEngine;

public class StaticTools
{
    static public void RateApp()
    {
        Application.OpenURL("market://details?id=com.garralix.bowling");
    }

    static public void Purchase()
    {
        // A purchase is requested only when the player is not premium and the store reports
        // purchasing is available.
        if (MonoSingleton<StoreManager>.Instance.IsPremium == false 
            && MonoSingleton<StoreManager>.Instance.CanPurchase)
        {
            IABAndroid.purchaseProduct("bluesbowling_premium");   
        }
    }
}
