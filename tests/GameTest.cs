// Shared set-up: a fresh engine, a temporary save folder and the console captured.
using System;
using System.Globalization;
using System.IO;
using GoogleMobileAds.Api;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test runs are not parallel across the assembly because the engine, console, culture and the ad
/// stub's noFill switch are static and shared.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new temp folder per test, used as the game's save folder and removed in Dispose.
    /// </summary>
    protected readonly string dir;
    protected readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The console writer in place before capture, put back in Dispose.
    /// </summary>
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        // Fixing the culture keeps formatted labels and parsed command numbers the same on any
        // machine; a test may still switch CurrentCulture itself.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Scenes are registered before the engine reset so the reset engine can load them by name.
        Scenes.Register();
        Engine.Reset();
        dir = Path.Combine(Path.GetTempPath(), "pet-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Saves go to save.dat in the test's own folder, so tests never share or keep a save.
        Application.persistentDataPath = dir;
        // A test may leave noFill on; it is turned off here for the next one.
        InterstitialAd.noFill = false;
        // Console output is captured so tests can assert on messages written by the game or the
        // engine.
        Console.SetOut(output);
    }

    protected static void Do(params string[] commands)
    {
        // Commands run in the given order, each before the next starts.
        foreach (string c in commands) Commands.Execute(c);
    }

    protected void ToStart()
    {
        Engine.LoadSceneNow("Landing");
        Engine.Run(0.1f);
        // Tapping btn_landing leaves Landing for Start.
        Do("tap btn_landing");
    }

    // A saved player past the tutorial, with a recent free_roam event and five hearts.
    protected static PlayerData PastTutorial()
    {
        PlayerData d = new SaveAndLoad().init_newPlayerData();
        d.is_firstTutorial = true;
        d.lastEvent = EventManager.EventName.free_roam;
        d.lastEventTime = GameManager.GetTimeStamp();
        d.lastRecoveryTime = GameManager.GetTimeStamp();
        d.heart = 5;
        return d;
    }

    // Saves d (if given), then goes Landing, Start, Main as the player does.
    protected void ToMain(PlayerData d = null)
    {
        // The save is written before any scene loads so the game reads it on entering Start and
        // Main; with null, whatever is in the folder is used.
        if (d != null) Save(d);
        ToStart();
        Do("tap btn_start");
    }

    /// <summary>
    /// Looked up by name at each use, so it follows the current GameManager after scene changes; a
    /// missing GM_start ends in a NullReferenceException.
    /// </summary>
    protected static GameManager Gm { get { return GameObject.Find("GM_start").GetComponent<GameManager>(); } }

    /// <summary>
    /// A path that GameObject.Find does not resolve gives null, and the GetComponent call then
    /// throws.
    /// </summary>
    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected string SavePath { get { return Path.Combine(dir, "save.dat"); } }

    /// <summary>
    /// Reread from disk each time, so it shows what the game last wrote, not the live
    /// Gm.playerData.
    /// </summary>
    protected PlayerData Saved { get { return JsonConvert.DeserializeObject<PlayerData>(File.ReadAllText(SavePath)); } }

    protected void Save(PlayerData data) { File.WriteAllText(SavePath, JsonConvert.SerializeObject(data)); }

    public void Dispose()
    {
        // The engine is reset before the folder is deleted and the console put back for the next
        // test.
        Engine.Reset();
        Console.SetOut(console);
        Directory.Delete(dir, true);
    }
}
