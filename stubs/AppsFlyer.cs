// Stand-in for the AppsFlyer SDK: its server can't be reached, so each call prints what it
// would have sent, and no conversion data comes back.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static void setIsDebug(bool isDebug)
    {
        Debug.Log("AppsFlyer: debug " + isDebug);
    }

    public static void init(string devKey)
    {
        Debug.Log("AppsFlyer: init with dev key " + devKey);
    }

    public static void loadConversionData(string callbackObjectName)
    {
        Debug.Log("AppsFlyer: conversion data to " + callbackObjectName);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("AppsFlyer event: " + eventName + " " + string.Join(", ", eventValues));
    }
}
