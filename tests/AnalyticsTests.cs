/*
 * Checks the events AppsFlyerHandler sends by reading what the AppsFlyer and Firebase stubs print:
 * each test clears the shared output with Take, makes its calls, then looks for substrings in the
 * next Take, using SceneFixture.Count for repeats.
 */
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class AnalyticsTests
{
    readonly SceneFixture scene;

    public AnalyticsTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void InstallIsSentOnceEvenWhenTheHandlerStartsAgain()
    {
        scene.Take();
        AppsFlyerHandler.installEvent();
        AppsFlyerHandler.installEvent();
        var printed = scene.Take();
        // Two calls give one event on each service, so the second call is dropped, not resent.
        Assert.Equal(1, SceneFixture.Count(printed, "AppsFlyer event: App Installed"));
        Assert.Equal(1, SceneFixture.Count(printed, "Firebase event: app_installed"));

        // A new handler runs its start-up here and the install is still not sent, so the once-only
        // mark outlives any one component.
        new GameObject("AppsFlyerHandler").AddComponent<AppsFlyerHandler>();
        AppsFlyerHandler.installEvent();
        Assert.DoesNotContain("app_installed", scene.Take());
    }

    [Fact]
    public void GameSessionEventsAreNamedWithTheGameType()
    {
        scene.Take();
        // Besides a count event, the game type is joined onto each name: "Classic" gives "Game
        // Session Classic" for AppsFlyer and "game_session_Classic" for Firebase.
        AppsFlyerHandler.gameStartEvent("Classic");
        var printed = scene.Take();
        Assert.Contains("AppsFlyer event: Game Sessions Count", printed);
        Assert.Contains("AppsFlyer event: Game Session Classic", printed);
        Assert.Contains("Firebase event: game_session_Classic", printed);

        AppsFlyerHandler.endGameEvent("Bonus");
        printed = scene.Take();
        Assert.Contains("AppsFlyer event: Game End Bonus", printed);
        Assert.Contains("Firebase event: game_end_Bonus", printed);
    }

    [Fact]
    public void ClickAndPurchaseEventsAreNamedFromTheirInput()
    {
        scene.Take();
        // The popup argument becomes the AppsFlyer event name unchanged, and purchaseCoin(30000)
        // gives "Purchase 30000" and "purchase_30000".
        AppsFlyerHandler.ClickOnPupupAd("Popup Spin");
        AppsFlyerHandler.clickOnPurchaseCart();
        AppsFlyerHandler.purchaseCoin(30000);
        AppsFlyerHandler.purchaseOther("NoAds");
        var printed = scene.Take();
        foreach (var line in new[] {
            "AppsFlyer event: Popup Spin",
            "Firebase event: click_on_purchase_cart",
            "AppsFlyer event: Purchase 30000",
            "Firebase event: purchase_30000",
            "AppsFlyer event: Purchase NoAds",
            "Firebase event: purchase_NoAds" })
        {
            Assert.Contains(line, printed);
        }
    }

    [Fact]
    public void ConversionCallbacksPrintWhatTheyGet()
    {
        var handler = AppsFlyerHandler.Ins;
        scene.Take();
        handler.didReceiveConversionData("data");
        handler.didReceiveConversionDataWithError("data error");
        handler.onAppOpenAttribution("attribution");
        handler.onAppOpenAttributionFailure("attribution error");
        var printed = scene.Take();
        // Each expected line is a fixed label plus the argument passed; the attribution line keeps
        // two spaces before "=" as printed.
        Assert.Contains("got conversion data = data", printed);
        Assert.Contains("got conversion data error = data error", printed);
        Assert.Contains("got onAppOpenAttribution  = attribution", printed);
        Assert.Contains("got onAppOpenAttributionFailure error = attribution error", printed);
    }
}
