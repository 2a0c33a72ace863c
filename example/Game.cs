/*
 * Connects a text console to the game: Start resets the Host and the rewarded-video instance,
 * registers the start and level builders in that order, loads start and runs one frame so that its
 * awake scripts get Start. Run then turns each typed command into a Host call or a change to the
 * simulated screen or network, and returns any reply, so Start must come first.
 */
using System;
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>Does Unity's part: registers the game's two scenes, loads "start" and plays it from
/// typed commands.</summary>
public static class Game
{
    /// <summary>A program start; dataPath, when given, becomes Application.persistentDataPath.</summary>
    public static void Start(string dataPath = null)
    {
        if (dataPath != null) Application.persistentDataPath = dataPath;
        Host.Reset();
        RewardBasedVideoAd.Reset();
        Host.AddScene("start", Scenes.Start);
        Host.AddScene("level", Scenes.Level);
        Host.LoadScene("start");
        Host.Frame();
    }

    /// <summary>Runs one command and gives back what it has to say, or null.</summary>
    public static string Run(string command)
    {
        var w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        try
        {
            switch (w[0])
            {
                case "tap" when w.Length == 2: return Host.Tap(w[1]);
                case "send" when w.Length == 3 || w.Length == 4:
                    // A fourth word becomes the int argument: "send Lock OnRight_left 1" calls
                    // OnRight_left(1) on the first script of Lock that has a public one-parameter
                    // method of that name.
                    return Host.Send(w[1], w[2], w.Length == 4 ? int.Parse(w[3]) : (int?)null);
                case "wait" when w.Length == 2:
                    Host.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                    return null;
                case "pause": Host.Pause(); return null;
                case "resume": Host.Resume(); return null;
                case "offline": Application.internetReachability = NetworkReachability.NotReachable; return null;
                case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; return null;
                case "screen" when w.Length == 3:
                    Screen.width = int.Parse(w[1]);
                    Screen.height = int.Parse(w[2]);
                    return null;
                case "show": return Host.Show().TrimEnd();
            }
        }
        catch (FormatException) { }
        // Reached when no case matches, as for "tap" without a name, or when a number does not
        // parse.
        return "unknown command: " + command.Trim();
    }
}
