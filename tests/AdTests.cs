/*
 * Checks the Chartboost wrapper against a stub with no ads; each test calls Take first to drop
 * earlier output, then reads only what its own calls printed.
 */
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class AdTests
{
    readonly SceneFixture scene;

    public AdTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void ShowingAnInterstitialCachesTheNext()
    {
        scene.Take();
        Assert.True(MyChartboost.ShowInterstial());
        Assert.Contains("Chartboost: show interstitial at Default" + System.Environment.NewLine + "Chartboost: cache interstitial at Default", scene.Take());
    }

    [Fact]
    public void RewardedVideoFailsToLoadUntilItsHandlerIsDestroyed()
    {
        var ads = new GameObject("MyChartboost").AddComponent<MyChartboost>();
        scene.Take();
        MyChartboost.ShowRewardedVideo();
        var printed = scene.Take();
        Assert.DoesNotContain("Chartboost: show rewarded video", printed);
        // The failure line counts live MyChartboost components: two while the scene's and this one
        // exist, then one after this one is destroyed.
        Assert.Equal(2, SceneFixture.Count(printed, "hackyhack: fail to load rewarded video"));

        Object.Destroy(ads.gameObject);
        MyChartboost.ShowRewardedVideo();
        Assert.Equal(1, SceneFixture.Count(scene.Take(), "hackyhack: fail to load rewarded video"));
    }
}
