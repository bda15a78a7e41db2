using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, on a fresh engine and an empty save file, with a fixed seed.
/// </summary>
public static class Play
{
    public static void Fresh()
    {
        Engine.Reset();
        Engine.ThrowScriptErrors = true;
        StandInStoreController.answerPaid = false;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "runner-tests.prefs");
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        Host.Start();
    }

    public static RunnerDataKeeper Data => RunnerDataKeeper.instance;
    public static string Scene => SceneManager.GetActiveScene().name;
    public static int Coins => Data.curD["SpiderCoins"].data;

    /// <summary>The program is closed and started again on the same save file.</summary>
    public static void Restart() { Engine.Reset(); Host.Start(); }

    /// <summary>From the menu, sets up the save, taps a menu button and waits for its scene.</summary>
    public static void Go(string tap, Action setup = null)
    {
        Fresh();
        setup?.Invoke();
        Host.Tap(tap);
        Host.Tap("wait 1.1");
    }

    public static MainCharacter Run(Action setup = null) { Go("start", setup); return RunnerGameManager.instance.hero; }
    public static RunnerShopManager Shop(Action setup = null) { Go("shop", setup); return RunnerShopManager.instance; }

    /// <summary>What the game printed while act ran.</summary>
    public static string Log(Action act)
    {
        TextWriter was = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { act(); } finally { Console.SetOut(was); }
        return w.ToString();
    }
}
