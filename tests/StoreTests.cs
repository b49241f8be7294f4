/*
 * Checks ads and the remove-ads purchase through the state the ad and billing classes record.
 * Without premium a banner shows, and backing out of a menu brings an interstitial. A successful
 * purchase saves premium to PlayerPrefs, which a later start reads back.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void UnpaidPlayerGetsAdsAndAPurchaseThatChangesNothing()
    {
        Play.Start();
        Assert.Equal("Banner TopCenter", AdMobAndroid.Banner);
        Assert.True(Play.Visible("RemoveAds"));
        Play.Run("tap RemoveAds");
        // Tapping RemoveAds makes exactly one purchase request with a non-empty product id, but
        // the player is not premium until success reports back.
        Assert.NotEmpty(Assert.Single(IABAndroid.Requested));
        Assert.False(StoreManager.Instance.IsPremium);
        Assert.True(Play.Visible("RemoveAds"));
        Assert.Equal(0, AdMobAndroid.InterstitialsShown);
        Play.Run("tap Play", "tap OnePlayer", "escape");
        // Going to the ball-select menu and backing out shows one interstitial.
        Assert.Equal(1, AdMobAndroid.InterstitialsShown);
    }

    [Fact]
    public void StoreSuccessSavesPremiumAndEndsTheAds()
    {
        Play.Start();
        Play.Run("tap RemoveAds");
        // Calls the success callback directly with the product id that was requested.
        Object.FindObjectOfType<IABAndroidManager>().purchaseSucceeded(IABAndroid.Requested[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("premium", 0));
        Assert.Null(AdMobAndroid.Banner);
        Assert.False(Play.Visible("RemoveAds"));
        // Even after 31 seconds no interstitial shows, and the banner stays gone.
        Play.Run("tap Play", "tap OnePlayer", "escape", "wait 31");
        Assert.Equal(0, AdMobAndroid.InterstitialsShown);
        Assert.Null(AdMobAndroid.Banner);
        Play.Start(keepPrefs: true);
        Assert.True(StoreManager.Instance.IsPremium);
        Assert.Null(AdMobAndroid.Banner);
        Assert.False(Play.Visible("RemoveAds"));
    }

    [Fact]
    public void TabletGetsTheWideBanner()
    {
        // At 264 dpi this screen is about 7.8 by 5.8 inches, against 4 by 2.25 inches for the
        // default 1280 by 720 at 320 dpi.
        Play.Start(2048, 1536, 264f);
        Assert.Equal("IABBanner_728x90 TopCenter", AdMobAndroid.Banner);
    }
}
