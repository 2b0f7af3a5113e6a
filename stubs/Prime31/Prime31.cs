// Stand-in for the Prime31 Android plug-ins (Play Game Services, Etcetera, Flurry, Chartboost), own code written from how src/ calls them.
using System.Collections.Generic;
using UnityEngine;

namespace P31.RestKit
{
    // src/ only imports this namespace; nothing in it is used.
    internal static class RestKitPlaceholder
    {
    }
}

// Both spellings the scripts use for "all time" have the same value.
public enum GPGLeaderboardTimeScope
{
    Unknown = -1,
    Today = 1,
    ThisWeek = 2,
    AllTime = 3,
    GPGLeaderboardTimeScopeAllTime = 3,
}

// A plain sign-in, achievement and leaderboard service: keeps the signed-in state and the achievements' steps,
// and prints each call in one line ("PlayGameServices: ...").
public static class PlayGameServices
{
    private static bool signedIn;

    // Achievement id -> steps reported in total.
    private static readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

    // Host side: signed out, nothing recorded.
    public static void Reset()
    {
        signedIn = false;
        achievementSteps.Clear();
    }

    /// <summary>
    /// Signs in at once with no network or sign-in screen; the Prime31 plug-in signs in
    /// asynchronously and reports by events.
    /// </summary>
    public static void authenticate()
    {
        signedIn = true;
        Print("authenticate (signed in)");
    }

    public static void signOut()
    {
        signedIn = false;
        Print("signOut (signed out)");
    }

    public static bool isSignedIn()
    {
        Print("isSignedIn " + (signedIn ? "yes" : "no"));
        return signedIn;
    }

    public static void showAchievements()
    {
        Print("showAchievements");
    }

    public static void showLeaderboards()
    {
        Print("showLeaderboards");
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Print("showLeaderboard " + leaderboardId + " " + ScopeName(timeScope));
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        int total;
        achievementSteps.TryGetValue(achievementId, out total);
        total += numSteps;
        achievementSteps[achievementId] = total;
        Print("incrementAchievement " + achievementId + " by " + numSteps + " (total " + total + ")");
    }

    /// <summary>
    /// The notification flag is ignored and no unlock is recorded.
    /// </summary>
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        Print("unlockAchievement " + achievementId);
    }

    public static void submitScore(string leaderboardId, long score)
    {
        Print("submitScore " + leaderboardId + " " + score);
    }

    private static string ScopeName(GPGLeaderboardTimeScope scope)
    {
        switch (scope)
        {
            case GPGLeaderboardTimeScope.Today:
                return "Today";
            case GPGLeaderboardTimeScope.ThisWeek:
                return "ThisWeek";
            case GPGLeaderboardTimeScope.AllTime:
                return "AllTime";
            default:
                return "Unknown";
        }
    }

    private static void Print(string what)
    {
        Debug.Log("PlayGameServices: " + what);
    }
}

public static class EtceteraAndroid
{
    /// <summary>
    /// Only logs; no toast appears on screen.
    /// </summary>
    public static void showToast(string text, bool useShortDuration)
    {
        Debug.Log("EtceteraAndroid: showToast \"" + text + "\" (" + (useShortDuration ? "short" : "long") + ")");
    }

    public static void enableImmersiveMode(bool shouldEnable)
    {
        Debug.Log("EtceteraAndroid: enableImmersiveMode " + (shouldEnable ? "on" : "off"));
    }
}

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
    {
        Debug.Log("FlurryAndroid: onStartSession " + apiKey + " ads " + (initializeAds ? "on" : "off")
            + ", test ads " + (enableTestAds ? "on" : "off"));
    }
}

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        Debug.Log("ChartboostAndroid: init " + appId + " " + appSignature + " interstitials in first session "
            + (shouldRequestInterstitialsInFirstSession ? "on" : "off"));
    }
}
