// The start: does the Unity player's part. Registers the scenes and prefabs, loads "Landing",
// then runs one typed command a line from standard input, each followed by a moment of frames.
// With --no-ads no interstitial ever loads.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        GoogleMobileAds.Api.InterstitialAd.noFill = Array.IndexOf(args, "--no-ads") >= 0;
        Scenes.Register();
        Engine.LoadSceneNow("Landing");
        Engine.Run(Commands.Settle);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Commands.Execute(line);
        }
    }
}
