// Plays the Unity host's part: loads the "Main Menu" scene and creates its objects as the scene would.
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void StartMainMenu()
    {
        Application.LoadLevel("Main Menu");
        var analytics = new GameObject("AppsFlyerHandler");
        analytics.AddComponent<AppsFlyerHandler>();
        analytics.AddComponent<FirebaseHandler>();
        var store = new GameObject("InAppHandler");
        store.AddComponent<DntDestroyOnLoad>();
        store.AddComponent<InAppHandler>();
        var ads = new GameObject("MyChartboost");
        ads.AddComponent<DntDestroyOnLoad>();
        ads.AddComponent<MyChartboost>();
        var screen = new GameObject("MainScreen");
        var coinsText = screen.AddComponent<Text>();
        screen.AddComponent<MainScreen>().coinsText = coinsText;
    }

    static void Main()
    {
        StartMainMenu();
        Thread.Sleep(6000);
    }
}
