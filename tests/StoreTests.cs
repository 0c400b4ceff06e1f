/*
 * Drives InAppHandler through the Unity IAP stub, which initialises at once, declines purchases
 * and reports restores as successful, so coins are credited only by calling ProcessPurchase
 * directly.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[Collection("Scene")]
public class StoreTests
{
    readonly SceneFixture scene;
    /// <summary>
    /// xUnit builds the fixture before this class, so the scene's start-up has already run when Ins
    /// is read.
    /// </summary>
    readonly InAppHandler handler = InAppHandler.Ins;

    public StoreTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void InitialisingAgainFindsTheStoreInitialised()
    {
        scene.Take();
        handler.InitializePurchasing();
        Assert.Contains("IsInitialized!", scene.Take());
    }

    [Fact]
    public void BuyingFailsForAnUnknownIdAndIsDeclinedForAPack()
    {
        int coins = Game.noOfCoinsLeft;
        scene.Take();
        // An id outside the configured products gives "BuyProductID: FAIL"; a known pack reaches
        // the stub's decline, and the coin count is unchanged.
        handler.PurchaseProduct("com.example.slots777.kungfu.coinpack9");
        Assert.Contains("BuyProductID: FAIL", scene.Take());

        handler.PurchaseProduct(handler.coinPack2IAPIdentifier);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.example.slots777.kungfu.coinpack2', PurchaseFailureReason: PaymentDeclined", scene.Take());
        Assert.Equal(coins, Game.noOfCoinsLeft);
    }

    [Fact]
    public void ProcessPurchaseCreditsThePackAndShowsItOnTheScenesScreen()
    {
        // The credit is expected on the screen of the loaded level: a MainScreen made after
        // loading "Main Menu", then a GUIManager made after loading "Slots".
        Application.LoadLevel("Main Menu");
        var menuText = new GameObject("MainScreen").AddComponent<Text>();
        menuText.gameObject.AddComponent<MainScreen>().coinsText = menuText;
        // Starting from 500 coins, pack 1 makes 10500, and the loop's 30000, 80000, 250000 and
        // 550000 give 40500, 120500, 370500 and 920500.
        int coins = Game.noOfCoinsLeft + 10000;
        scene.Take();
        Assert.Equal(PurchaseProcessingResult.Complete, handler.ProcessPurchase(new PurchaseEventArgs(new Product(handler.coinPack1IAPIdentifier))));
        Assert.Equal(coins.ToString(), menuText.text);
        Assert.Contains("AppsFlyer event: Purchase 10000", scene.Take());
        Assert.Equal(1, PlayerPrefs.GetInt("Has Done IAP"));

        Application.LoadLevel("Slots");
        var gameText = new GameObject("GUIManager").AddComponent<Text>();
        gameText.gameObject.AddComponent<GUIManager>().coinsText = gameText;
        var packs = new[] { handler.coinPack2IAPIdentifier, handler.coinPack3IAPIdentifier, handler.coinPack4IAPIdentifier, handler.coinPack5IAPIdentifier };
        var amounts = new[] { 30000, 80000, 250000, 550000 };
        for (int i = 0; i < packs.Length; i++)
        {
            coins += amounts[i];
            handler.ProcessPurchase(new PurchaseEventArgs(new Product(packs[i])));
            Assert.Equal(coins.ToString(), gameText.text);
        }
        Assert.Equal(coins, PlayerPrefs.GetInt("noOfCoinsLeft"));
    }

    [Fact]
    public void RestoreReachesTheAppleStoreOnlyOnApplePlatforms()
    {
        scene.Take();
        handler.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", scene.Take());

        // The platform is a static that the stub lets tests set and that every test shares, so
        // finally restores it even if the assertion fails.
        Application.platform = RuntimePlatform.IPhonePlayer;
        try
        {
            handler.RestorePurchases();
            Assert.Contains("RestorePurchases continuing: True", scene.Take());
        }
        finally
        {
            Application.platform = RuntimePlatform.LinuxPlayer;
        }
    }
}
