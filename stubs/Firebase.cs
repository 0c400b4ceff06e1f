// Stand-in for Firebase and Firebase Analytics: their servers can't be reached, so each call
// prints what it would have sent. The stand-in is all the dependencies there are.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableMissing }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("Firebase: analytics collection enabled: " + enabled);
        }

        public static void SetMinimumSessionDuration(TimeSpan duration)
        {
            Debug.Log("Firebase: minimum session duration: " + duration);
        }

        public static void SetSessionTimeoutDuration(TimeSpan duration)
        {
            Debug.Log("Firebase: session timeout duration: " + duration);
        }

        public static void LogEvent(string name)
        {
            Debug.Log("Firebase event: " + name);
        }
    }
}
