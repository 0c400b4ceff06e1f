/*
 * Sends game analytics to both AppsFlyer and Firebase Analytics. AppsFlyerHandler's static methods
 * each send one or more AppsFlyer rich events with an empty value dictionary, and most also send
 * matching Firebase events through FirebaseHandler.Ins. A PlayerPrefs flag under "isJustInstall"
 * is seeded in AppsFlyerHandler.Start and flipped by installEvent, so the install event fires only
 * once while that stored value survives. FirebaseHandler.Start checks Firebase dependencies
 * asynchronously and configures analytics only when they are available. The AppsFlyer conversion
 * and attribution callbacks only print what they receive.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;
using System.Collections.Generic;

public class AppsFlyerHandler : MonoBehaviour
{
    /// <summary>
    /// Cache for the accessor below, which fills it from the scene on first use.
    /// </summary>
    public static AppsFlyerHandler ins;
    public static AppsFlyerHandler Ins
    {
        get
        {
            // The scene search runs only while the cache is null, so later calls skip it. If no
            // AppsFlyerHandler exists, the search repeats on each access and returns null.
            if (ins == null)
            {
                ins = FindObjectOfType<AppsFlyerHandler>();
            }
            return ins;
        }
    }
    void Start()
    {
        Application.runInBackground = true;
        // Keeps the GameObject hosting this component alive across scene loads, so the callbacks
        // below keep arriving.
        DontDestroyOnLoad(this);
        AppsFlyer.setIsDebug(true);
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        // The string names the object that receives the conversion and attribution callbacks
        // handled at the end of this class.
        AppsFlyer.loadConversionData("AppsFlyerHandler");
        // Seeds the flag to 0 only when it is absent, so installEvent treats the first run as a
        // fresh install.
        if (!PlayerPrefs.HasKey("isJustInstall"))
        {
            PlayerPrefs.SetInt("isJustInstall", 0);
        }
    }

    /// <summary>
    /// The flag is set to 1 before sending, so a second call finds 1 and sends nothing. An absent
    /// key also reads as 0.
    /// </summary>
    public static void installEvent()
    {
        int installed = PlayerPrefs.GetInt("isJustInstall");
        if (installed == 0)
        {
            PlayerPrefs.SetInt("isJustInstall", 1);
            var eventValues = new Dictionary<string, string>();
            AppsFlyer.trackRichEvent("App Installed", eventValues);
            FirebaseHandler.Ins.FirebaseLogEvent("app_installed");
        }
    }

    /// <summary>
    /// gameType is appended as-is. For "Classic" this sends AppsFlyer "Game Session Classic" and
    /// Firebase "game_session_Classic", alongside the generic count and session events.
    /// </summary>
    public static void gameStartEvent(string gameType)
    {
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent("Game Sessions Count", eventValues);
        AppsFlyer.trackRichEvent("Game Session " + gameType, eventValues);
        AppsFlyer.trackRichEvent("Game Session", eventValues);
        FirebaseHandler.Ins.FirebaseLogEvent("game_sessions_count");
        FirebaseHandler.Ins.FirebaseLogEvent("game_session_" + gameType);
        FirebaseHandler.Ins.FirebaseLogEvent("game_session");
    }

    public static void endGameEvent(string gameType)
    {
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent("Game End "+ gameType, eventValues);
        AppsFlyer.trackRichEvent("Game End", eventValues);
        FirebaseHandler.Ins.FirebaseLogEvent("game_end_"+ gameType);
        FirebaseHandler.Ins.FirebaseLogEvent("game_end");
    }

    /// <summary>
    /// Sends to AppsFlyer only, with the caller's name used verbatim; there is no Firebase
    /// counterpart here.
    /// </summary>
    public static void ClickOnPupupAd(string _eventName)
    {
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent(_eventName, eventValues);
    }

    public static void clickOnPurchaseCart()
    {
        Debug.Log("--clickOnPurchaseCart--");
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent("Click on purchase cart", eventValues);
        FirebaseHandler.Ins.FirebaseLogEvent("click_on_purchase_cart");
    }

    /// <summary>
    /// Sends a per-amount event plus a generic one. For example, coin 30000 sends "Purchase 30000"
    /// and "Purchase" to AppsFlyer, and "purchase_30000" and "purchase" to Firebase.
    /// </summary>
    public static void purchaseCoin(int coin)
    {
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent("Purchase " + coin, eventValues);
        AppsFlyer.trackRichEvent("Purchase", eventValues);
        FirebaseHandler.Ins.FirebaseLogEvent("purchase_" + coin);
        FirebaseHandler.Ins.FirebaseLogEvent("purchase");
    }

    public static void purchaseOther(string purchaseEvent)
    {
        var eventValues = new Dictionary<string, string>();
        AppsFlyer.trackRichEvent("Purchase "+ purchaseEvent, eventValues);
        AppsFlyer.trackRichEvent("Purchase", eventValues);
        FirebaseHandler.Ins.FirebaseLogEvent("purchase_" + purchaseEvent);
        FirebaseHandler.Ins.FirebaseLogEvent("purchase");
    }

    /// <summary>
    /// Receives the result of loadConversionData from Start and only prints it.
    /// </summary>
    public void didReceiveConversionData(string conversionData)
    {
        print("AppsFlyerTrackerCallbacks:: got conversion data = " + conversionData);
    }
    
    public void didReceiveConversionDataWithError(string error)
	{
		print("AppsFlyerTrackerCallbacks:: got conversion data error = " + error);
	}

	public void onAppOpenAttribution(string validateResult)
	{
		print("AppsFlyerTrackerCallbacks:: got onAppOpenAttribution  = " + validateResult);
	}

	public void onAppOpenAttributionFailure(string error)
	{
		print("AppsFlyerTrackerCallbacks:: got onAppOpenAttributionFailure error = " + error);
	}
}

public class FirebaseHandler : MonoBehaviour
{
    public static FirebaseHandler ins;
    public static FirebaseHandler Ins
    {
        get
        {
            if (ins == null)
            {
                ins = FindObjectOfType<FirebaseHandler>();
            }
            return ins;
        }
    }
    /// <summary>
    /// The continuation runs after the asynchronous dependency check. Analytics settings are
    /// applied only when the status is Available; otherwise the status is logged as an error.
    /// </summary>
    void Start()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                Initialize();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    private void Initialize()
    {        
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        // Sessions count only after 10 seconds of activity and end after 30 minutes of inactivity.
        FirebaseAnalytics.SetMinimumSessionDuration(new System.TimeSpan(0, 0, 10));
        FirebaseAnalytics.SetSessionTimeoutDuration(new System.TimeSpan(0, 30, 0));
    }

    /// <summary>
    /// Logs a name-only event with no parameters.
    /// </summary>
    public void FirebaseLogEvent(string _eventName)
    {
        FirebaseAnalytics.LogEvent(_eventName);
    }
}
