/*
 * Drives the game from a console. Start registers the scene builders, loads MainMenu and runs one
 * frame, and Main then prints the state and feeds each input line to Tap. Tap either advances game
 * time ("wait"), presses Escape, or asks Perform to make the call that a button of the active
 * scene would make, then runs a frame and returns the one-line summary built by State. Frames
 * steps the engine in fixed 1/60 s steps and prints each floating message the first time it
 * appears, using shownMessages to remember which messages it has already printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads MainMenu, runs the frame loop at 60 frames a second of game time, and turns
/// each typed line into the call a button of the current scene would make.
/// </summary>
public static class Host
{
    /// <summary>
    /// Game time per step, so "wait 0.5" runs Math.Round(0.5 / (1/60)) = 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;
    /// <summary>
    /// Holds each message Text already printed, so a message that stays on screen for many frames
    /// is printed only once.
    /// </summary>
    static readonly HashSet<Text> shownMessages = new HashSet<Text>();

    public static void Start()
    {
        // Registration must come before LoadScene so that the name "MainMenu" resolves to its
        // builder.
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Frames(1);
    }

    /// <summary>
    /// Stops early once a quit is requested, so a quit inside a long wait ends the loop. A count of
    /// zero or less runs no frames.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitRequested; i++)
        {
            Engine.Step(FrameTime);
            // Floating messages are printed when they appear.
            foreach (Text t in MessageManager.Instance == null ? new Text[0] : MessageManager.Instance.container.GetComponentsInChildren<Text>())
            {
                // HashSet.Add returns false for a Text seen before. When the scene has no
                // MessageManager, such as MainMenu, an empty array is walked instead.
                if (shownMessages.Add(t)) Console.WriteLine("message: " + t.text);
            }
        }
    }

    public static string Tap(string line)
    {
        // The count of 2 keeps everything after the first word as one argument, so "preview Black
        // Suit" gives tap "preview" and arg "Black Suit".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line taps nothing and only reports the state.
        if (words.Length == 0) return State();
        string tap = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
        // The scene is read before acting, so Perform dispatches on the scene the tap was made in
        // and a scene change can be detected afterward.
        string scene = SceneManager.GetActiveScene().name;
        try
        {
            if (tap == "wait")
            {
                // For example, "wait 1.5" gives 1.5 / (1/60) = 90 frames. The invariant culture
                // makes the dot the decimal separator, and text that is not a number throws
                // FormatException, which is caught below.
                Frames((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime));
            }
            else
            {
                // Escape goes through the input system rather than a scene method, so the active
                // scene's own key handling decides what it does.
                if (tap == "esc") Input.PressKey(KeyCode.Escape);
                else if (!Perform(scene, tap, arg)) return "no such tap in " + scene + ": " + line.Trim();
                // One frame runs after the tap so that its effects show in the returned state.
                Frames(1);
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentOutOfRangeException || e is NullReferenceException)
        {
            // Turns bad arguments into a reply instead of ending the loop. Examples are "item 9"
            // (list index out of range) or "upgrade Foo" (Find returns null, then .button throws).
            // Other exception types are not caught here.
            return "cannot tap '" + line.Trim() + "': " + e.Message;
        }
        // A scene loaded at the end of the last frame gets its first frame before it is shown.
        if (SceneManager.GetActiveScene().name != scene) Frames(1);
        // Describes the scene active after the tap, which may differ from the one it was made in.
        return State();
    }

    /// <summary>
    /// Maps a scene and tap word to a component call. It returns false when the word is unknown in
    /// that scene or its when-guard fails: "resume" with the pause panel hidden falls out of the
    /// switch and Tap answers "no such tap".
    /// </summary>
    static bool Perform(string scene, string tap, string arg)
    {
        if (scene == "MainMenu")
        {
            RunnerMenuManager menu = Scenes.menu;
            GPlayManager play = Scenes.playGames;
            switch (tap)
            {
                case "start": menu.StartGame(); return true;
                case "shop": menu.OpenShop(); return true;
                case "more": menu.MoreGames(); return true;
                case "buy": menu.BuyGame(); return true;
                case "login":
                    play.LogIn();
                    // Reports the login result right after the attempt.
                    Console.WriteLine(play.IsLoggedIn() ? "logged in" : "not logged in");
                    return true;
                case "leaderboard": play.OnShowLeaderBoard(); return true;
                case "score":
                    // An argument with a dot goes to the float overload, otherwise to the int one:
                    // "12.5" is a float, "12" is an int.
                    if (arg.Contains('.')) play.OnAddScoreToLeaderBoard(float.Parse(arg, CultureInfo.InvariantCulture), 0);
                    else play.OnAddScoreToLeaderBoard(int.Parse(arg), 0);
                    return true;
                case "logout": play.OnLogOut(); return true;
            }
        }
        else if (scene == "Game")
        {
            RunnerGameManager game = RunnerGameManager.instance;
            MainCharacter hero = game.hero;
            // Both flags are read from panel visibility before the switch, so the panel taps only
            // work while their panel is shown.
            bool over = StatusDisplayManager.instance.gameOverPanel.gameObject.activeSelf;
            bool paused = Scenes.pause.gameObject.activeSelf;
            switch (tap)
            {
                // Acted prints whether the ability acted but still returns true, so an ability on
                // cooldown counts as a valid tap.
                case "jump": return Acted(tap, hero.Jump());
                case "attack": return Acted(tap, hero.MainAttack());
                case "sub": return Acted(tap, hero.SubAttack());
                // Printed under the hero's configured special ability name ("dodgeMove" in Scenes)
                // rather than the word "special".
                case "special": return Acted(hero.specialAttackName, hero.SpecialAttack());
                case "pause":
                    // Pause stops the game and shows the panel. Resume reverses both steps.
                    game.PauseGame(true);
                    Scenes.pause.Show();
                    return true;
                case "resume" when paused:
                    game.PauseGame(false);
                    Scenes.pause.Hide();
                    return true;
                case "quit" when paused:
                    // Quit repeats the resume steps before calling QuitGame.
                    game.PauseGame(false);
                    Scenes.pause.Hide();
                    game.QuitGame();
                    return true;
                case "restart" when over: game.Restart(); return true;
                case "menu" when over: game.MainMenu(); return true;
                case "shop" when over: game.Shop(); return true;
            }
        }
        else if (scene == "Shop")
        {
            RunnerShopManager shop = RunnerShopManager.instance;
            // Details are open only when the description panel is shown and its buy button is
            // interactable. "act" and "buy" need both.
            bool details = shop.blackout.activeSelf && shop.buyButton.interactable;
            switch (tap)
            {
                // The index is into shop.items as Scenes builds it: 0 is Red Suit, 1 is Black
                // Suit, and 2–7 are the upgrades in Scenes.Upgrades order.
                case "item": shop.OpenDesc(shop.items[int.Parse(arg)]); return true;
                case "close": shop.CloseDesc(); return true;
                case "act" when details: shop.PerformAction(); return true;
                case "buy" when details: shop.BuyItem(); return true;
                case "upgrade":
                    // Matches the item name exactly, for example "upgrade Jump". A
                    // non-interactable button is reported as at its limit instead of buying.
                    ShopItem item = shop.items.Find(i => i.itemName == arg);
                    if (item.button.interactable) shop.BuyItem(item);
                    else Console.WriteLine(arg + " is at its limit");
                    return true;
                case "preview": shop.PreviewSuit(arg); return true;
                case "suit": shop.EquipSuit(arg); return true;
                case "video": shop.RewardedAd(); return true;
                case "free": shop.FreeMoney(); return true;
                case "wipe": shop.WipeData(); return true;
                case "buygame": shop.BuyGame(); return true;
                case "play": shop.Play(); return true;
                case "menu": shop.MainMenu(); return true;
            }
        }
        return false;
    }

    static bool Acted(string ability, bool acted)
    {
        // For example, "jump: used", or "jump: not ready" when the ability did not act.
        Console.WriteLine(ability + (acted ? ": used" : ": not ready"));
        return true;
    }

    /// <summary>One line of what the current scene shows.</summary>
    public static string State()
    {
        // Builds one line for the active scene. The part about saved data is shared by all three
        // scenes.
        RunnerDataKeeper data = RunnerDataKeeper.instance;
        string scene = SceneManager.GetActiveScene().name;
        // The lookups use the entry names Scenes gives the keeper's lists (SpiderCoins, Suit,
        // Suits). The owned suit codes are joined into a string, so owning both suits shows "SB".
        string saved = string.Format("coins {0} suit {1} owned {2}", data.curD["SpiderCoins"].data, data.eqItemsD["Suit"].data, new string(data.eqSetD["Suits"].data));
        if (scene == "MainMenu")
        {
            return string.Format("[MainMenu] {0} bought {1} banner {2} games {3}", saved, data.purchased ? "yes" : "no",
                AdsManager.instance.bannerView.isShowing ? "shown" : "hidden", data.gamesPlayed);
        }
        if (scene == "Shop")
        {
            RunnerShopManager shop = RunnerShopManager.instance;
            // Lists upgrade levels in Scenes.Upgrades order, for example "levels Dodge 0 Health 1
            // …".
            string line = "[Shop] " + saved + " levels " + string.Join(" ", Scenes.Upgrades.Select(u => u + " " + data.levelUpD[u].data));
            // While the details panel is shown, the selected item's title and price are appended.
            return shop.blackout.activeSelf ? line + " | details: " + shop.title.text + " - " + shop.price.text : line;
        }
        RunnerGameManager game = RunnerGameManager.instance;
        MainCharacter hero = game.hero;
        // The invariant culture keeps a dot in the distance and energy values, such as "12.3". "
        // paused" is added while timeScale is 0.
        string state = string.Format(CultureInfo.InvariantCulture, "[Game] distance {0:F1} hp {1}/{2} energy {3:F1}/{4} coins {5} kills {6} hero {7}{8}",
            game.distanceRan, hero.hp, hero.maxHp, hero.energy, hero.maxEnergy, game.coins, game.kills, hero.transform.position, Time.timeScale == 0 ? " paused" : "");
        // A pit is a GroundBlock without a collider (only the "Pit" block in Scenes lacks one)
        // whose right edge, x + length/2, is still ahead of the hero. The nearest such pit by x is
        // taken.
        GroundBlock pit = UnityEngine.Object.FindObjectsOfType<GroundBlock>().Where(b => b.GetComponent<Collider2D>() == null && b.transform.position.x + b.length / 2 > hero.transform.position.x)
            .OrderBy(b => b.transform.position.x).FirstOrDefault();
        // Reports the pit's left edge: a pit centred at 30 with length 3 shows "pit at 28.5".
        if (pit != null) state += string.Format(CultureInfo.InvariantCulture, " pit at {0:F1}", pit.transform.position.x - pit.length / 2);
        StatusDisplayManager hud = StatusDisplayManager.instance;
        // While the game-over panel is shown, the HUD's result texts are appended.
        if (hud.gameOverPanel.gameObject.activeSelf)
        {
            state += string.Format(" | game over: kills {0} distance {1} coins {2} - {3}", hud.killsText.text, hud.distanceText.text, hud.coinsText.text, hud.recordText.text);
        }
        return hud.ratePanel.gameObject.activeSelf ? state + " | rate us?" : state;
    }
}

public static class Program
{
    public static void Main()
    {
        // Start must run before State, since State reads the keeper and scene objects.
        Host.Start();
        Console.WriteLine(Host.State());
        string line;
        // Stops when input ends (ReadLine returns null) or a quit has been requested.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Host.Tap(line));
        }
    }
}
