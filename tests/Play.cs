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
        UnityEngine.Random.InitState(1);
        Host.Start();
    }

    public static RunnerDataKeeper Data => RunnerDataKeeper.instance;
    public static string Scene => SceneManager.GetActiveScene().name;
    public static int Coins => Data.curD["SpiderCoins"].data;
    public static string Suits => new string(Data.eqSetD["Suits"].data);
    public static char Suit => Data.eqItemsD["Suit"].data;
    public static AdsManager Ads => AdsManager.instance;
    public static RunnerGameManager Game => RunnerGameManager.instance;
    public static StatusDisplayManager Hud => StatusDisplayManager.instance;
    public static bool Shown(Component c) => c.gameObject.activeSelf;

    /// <summary>Types the taps in order; returns what the game printed meanwhile.</summary>
    public static string Tap(params string[] lines) => Log(() => { foreach (string l in lines) Host.Tap(l); });

    public static void Frames(int n) => Host.Frames(n);

    /// <summary>Quits the run from the pause panel and waits for the game-over panel; returns what was printed.</summary>
    public static string Over() => Tap("pause", "quit", "wait 1");

    /// <summary>The program is closed and started again on the same save file.</summary>
    public static void Restart() { Engine.Reset(); Host.Start(); }

    /// <summary>From the menu, sets up the save, taps a menu button and waits for its scene.</summary>
    public static void Go(string tap, Action setup = null)
    {
        Fresh();
        setup?.Invoke();
        Tap(tap, "wait 1.1");
    }

    public static MainCharacter Run(Action setup = null) { Go("start", setup); return Game.hero; }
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

    /// <summary>Lets frames run in a run, lifting the hero out of any pit so that it lives on.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            Host.Frames(1);
            MainCharacter h = Game.hero;
            if (h.transform.position.y < 0.3f)
            {
                h.transform.position = new Vector3(h.transform.position.x, 3, 0);
                h.body.velocity = Vector2.zero;
            }
        }
    }
}
