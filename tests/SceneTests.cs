/*
 * Checks the fixture's scene: start-up printed each expected step, and a level load keeps only
 * objects marked to live on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Scene")]
public class SceneTests
{
    readonly SceneFixture scene;

    public SceneTests(SceneFixture scene)
    {
        this.scene = scene;
    }

    [Fact]
    public void StartRunsEachObjectsStartUpAndInitialisesTheStore()
    {
        // Order is not checked: each step may appear anywhere in the start-up output.
        foreach (var step in new[] {
            "AppsFlyer: init with dev key YOUR_APPSFLYER_DEV_KEY",
            "AppsFlyer: conversion data to AppsFlyerHandler",
            "Firebase: analytics collection enabled: True",
            "Firebase: minimum session duration: 00:00:10",
            "Firebase: session timeout duration: 00:30:00",
            "Chartboost: cache interstitial at Default",
            "--InitializePurchasing--",
            "OnInitialized: PASS" })
        {
            Assert.Contains(step, scene.started);
        }
    }

    [Fact]
    public void SceneLoadKeepsOnlyObjectsMarkedToLiveOn()
    {
        new GameObject("Splash").AddComponent<DestroyOnLoad>();
        // The component is already gone from the live list when AddComponent returns, so its own
        // start-up destroyed it.
        Assert.Null(Object.FindObjectOfType<DestroyOnLoad>());

        Application.LoadLevel("Slots");
        new GameObject("Label").AddComponent<Text>();
        Application.LoadLevel("Slots");
        Assert.Null(Object.FindObjectOfType<Text>());
        Assert.NotNull(Object.FindObjectOfType<InAppHandler>());
        // The host gave FirebaseHandler's object no DntDestroyOnLoad, so a component on that
        // object marks it kept.
        Assert.NotNull(Object.FindObjectOfType<FirebaseHandler>());
    }
}
