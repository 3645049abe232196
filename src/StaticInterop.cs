/*
 * Forwards game requests to the current Android activity through Unity's Java bridge. Each public
 * wrapper calls CallAndroidMethod with a fixed Java method name. The two overloads look up
 * UnityPlayer.currentActivity and invoke that method either with no argument or with one string.
 */
using UnityEngine;

public class StaticInterop
{
    public static string userid = "";
    public static string nn = "en";
    public static int count = 0;
    /// <summary>
    /// The using blocks dispose the Java class and activity handles after each call, so every
    /// request does a fresh lookup.
    /// </summary>
    public static void CallAndroidMethod(string methodName)
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            activity.Call(methodName);
    }

    public static void CallAndroidMethod(string methodName, string argument)
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        activity.Call(methodName,argument);
    }

    public static void gotoStore()
    {
        CallAndroidMethod("gotoStore");
    }

    public static void gotoLeaderBoard(int score)
    {
        // The score goes over as its decimal string, so 120 becomes "120", because this overload
        // takes only a string.
        CallAndroidMethod("gotoLeaderBoard", score + "");
    }

    public static void showAds()
    {
        CallAndroidMethod("showAds");
    }

    public static void showAdsUI()
    {
        CallAndroidMethod("showAdsUI");
    }

    public static void showAdsMenu()
    {
        CallAndroidMethod("showAdsMenu");
    }

    public static void ShowRewardedAd()
    {
        CallAndroidMethod("ShowRewardedAd");
    }

    public static void test()
    {
        CallAndroidMethod("test");
    }

    public static void showToast(string msg)
    {
        CallAndroidMethod("showToast", msg);
    }

    public static void onExit()
    {
        CallAndroidMethod("showRate");
    }

}
