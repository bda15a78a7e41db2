/*
 * Plays the game through its menu, run, game-over and shop scenes with scripted taps, waits and
 * frame steps, then checks save data, PlayerPrefs, HUD text, ads and scene changes. Each test
 * starts from a helper of the statically imported Play class (Fresh, Run or Shop), which can take
 * a setup action whose values the following asserts show the scene reading. Tap runs its commands
 * in order and gives output text that some tests search. Wait and Frames then advance time.
 * Restart is used to prove that values written to PlayerPrefs come back after a fresh start.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each job of the game, started from the menu and driven by taps.</summary>
public class Jobs
{
    /// <summary>
    /// This is read anew on each use, so after Restart or a scene reload it gives the current
    /// menu's manager.
    /// </summary>
    static RunnerMenuManager Menu => Scenes.menu;

    [Fact]
    public void MenuLoadsSaveOnceAndShowsBannerAndOffer()
    {
        Fresh();
        Assert.True(Ads.bannerView.isShowing);
        Assert.True(Menu.boughtStuf.activeSelf);
        RunnerDataKeeper keeper = Data;
        keeper.curD["SpiderCoins"].data = 42; // in memory only: a second load would lose it
        // Going to the shop and back reloads the menu. The same keeper and the unsaved 42 coins
        // afterwards show that the keeper outlived the scene change and was not loaded a second
        // time. The wait of 1.1 s covers the shop loading, which the next tests place between 0.8
        // s and 1.1 s after the tap.
        Tap("shop", "wait 1.1", "menu");
        Assert.Equal("MainMenu", Scene);
        Assert.Same(keeper, Data);
        Assert.Equal(42, Coins);
        Assert.Single(Object.FindObjectsOfType<RunnerDataKeeper>());

        // The flag is written straight to PlayerPrefs and saved, so only Restart's fresh load can
        // pick it up. A bought game hides both the banner and the offer.
        PlayerPrefs.SetInt("purchased", 1);
        PlayerPrefs.Save();
        Restart();
        Assert.True(Data.purchased);
        Assert.False(Ads.bannerView.isShowing);
        Assert.False(Menu.boughtStuf.activeSelf);
    }

    [Fact]
    public void StartGameAnimatesSuitThenLoadsGame()
    {
        Fresh();
        // With the black suit equipped, only the black display gets the upgrade trigger. With the
        // default suit, the shop test below shows the red one getting it.
        Data.eqItemsD["Suit"].data = 'B';
        Tap("start");
        Assert.False(Ads.bannerView.isShowing);
        Assert.Equal(new[] { "upgrade" }, Menu.blackDisplay.triggers);
        Assert.Empty(Menu.redDisplay.triggers);
        // The scene change comes after more than 0.8 s and by 1.1 s after the tap.
        Tap("wait 0.8");
        Assert.Equal("MainMenu", Scene);
        Tap("wait 0.3");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void OpenShopAnimatesSuitThenLoadsShop()
    {
        Fresh();
        Tap("shop");
        Assert.False(Ads.bannerView.isShowing);
        Assert.Equal(new[] { "upgrade" }, Menu.redDisplay.triggers);
        Tap("wait 0.8");
        Assert.Equal("MainMenu", Scene);
        Tap("wait 0.3");
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void MoreGamesOpensStorePageAndEscapeQuits()
    {
        Fresh();
        // The more-games button shows up in Tap's output as an opened URL, and only escape asks
        // the application to quit.
        Assert.Contains("open URL https://play.google.com/store/apps/developer?id=Sybetix", Tap("more"));
        Assert.False(Application.quitRequested);
        Tap("esc");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BuyFullGameOnlyWhenPaid()
    {
        Fresh();
        Tap("buy");
        Assert.Equal((false, "S", 0), (Data.purchased, Suits, PlayerPrefs.GetInt("purchased")));
        StandInStoreController.answerPaid = true;
        Tap("buy");
        // Once paid, the game is marked purchased, the black suit 'B' joins the owned suits, and
        // both are saved.
        Assert.Equal((true, "SB", 1, "SB"), (Data.purchased, Suits, PlayerPrefs.GetInt("purchased"), PlayerPrefs.GetString("Suits")));
        Tap("start", "wait 1.1");
        // A bought game doubles the run's coins: 3 collected shows as 6, with no interstitial and
        // no banner.
        Game.coins = 3;
        Over();
        Assert.Equal((6, "6"), (Coins, Hud.coinsText.text));
        Assert.Equal(0, Ads.interstitial.timesShown);
        Assert.False(Ads.bannerView.isShowing);
    }

    [Fact]
    public void LeaderboardsReportOnlyWhileSignedIn()
    {
        // Signing out, clearing the scores and clearing Social.Active first lets the test see that
        // starting the menu installs this platform as active.
        PlayGamesPlatform play = PlayGamesPlatform.Instance;
        play.SignOut();
        play.scores.Clear();
        Social.Active = null;
        Fresh();
        Assert.Same(play, Social.Active);
        // A score sent while signed out is dropped.
        Tap("score 5");
        Assert.Empty(play.scores);
        Assert.Contains("logged in", Tap("login"));
        Assert.True(Scenes.playGames.IsLoggedIn());
        Tap("score 7");
        Assert.Equal(7, play.scores["leaderboard_distance"]);
        // Distance is reported in hundredths: 12.34 becomes 1234, which replaces the earlier 7.
        Tap("score 12.34");
        Assert.Equal(1234, play.scores["leaderboard_distance"]);
        Assert.Contains("leaderboard_distance 1234", Tap("leaderboard"));
        // After logout, the 99999 never reaches the board, which still holds 1234.
        Tap("logout", "score 99999");
        Assert.False(Scenes.playGames.IsLoggedIn());
        Assert.Equal(1234, play.scores["leaderboard_distance"]);
    }

    /// <summary>
    /// This is used by the run and shop tests to check which suit variant each named body part
    /// shows.
    /// </summary>
    static string Sprite(Customizer c, string part) => c.parts.Find(p => p.name == part).sprite.name;

    [Fact]
    public void RunSetupAppliesSuitAndUpgrades()
    {
        MainCharacter h = Run(() =>
        {
            Data.eqItemsD["Suit"].data = 'B';
            // Without upgrades the hero has 5 hp, as the later tests show, so Health level 2 gives
            // the 7 asserted below, one per level.
            foreach (var (u, l) in new[] { ("Health", 2), ("Capacity", 5), ("Dodge", 1), ("Jump", 2), ("Reload", 3), ("Range", 3) }) Data.levelUpD[u].data = l;
        });
        Assert.Equal((7f, 7f, 10f), (h.hp, h.maxHp, h.maxEnergy));
        Assert.Equal(2.5f, ((DodgeMove)h.GetAbility("dodgeMove")).cooldown);
        Assert.All(new[] { "jump1", "jump2" }, j => Assert.Equal(4f, ((JumpAbility)h.GetAbility(j)).jumpForce.y));
        Eat eat = (Eat)h.GetAbility("mainAttack");
        Assert.Equal(2f, eat.cooldown);
        Assert.Equal(1f, eat.GetComponent<CircleCollider2D>().radius, 4);
        Customizer c = h.GetComponent<Customizer>();
        Assert.Equal(new[] { "HeadBPlus", "UpperBodyBPlus", "LowerBodyBPlus", "ArmRBMax", "ThighRBMax" },
            new[] { "Head", "UpperBody", "LowerBody", "ArmR", "ThighR" }.Select(p => Sprite(c, p)));
        // Only the arm and leg trails are on, and the third trail starts black.
        Assert.Equal(new[] { "Arms", "Legs" }, c.trails.Where(t => t.enabled).Select(t => t.name));
        Assert.Equal(Color.black, c.trails[2].startColor);
        // The HUD builds one child per point of max hp (7 here) and an energy bar with a maximum
        // of 10.
        Assert.Equal((7, 10f), (Hud.hp.transform.childCount, Hud.energy.maxNumber));
        Assert.Equal(new[] { eat, h.GetAbility("subAttack"), h.GetAbility("dodgeMove"), h.GetAbility("jump") },
            new[] { Hud.main, Hud.sub, Hud.special, Hud.jump }.Select(b => b.linkedAbility));
    }

    [Fact]
    public void HeroRunsGroundComesAndCameraFollows()
    {
        MainCharacter h = Run();
        // The HashSet keeps a heart pickup seen on several frames from being counted twice.
        Game.heartSpawn = 2;
        Transform cam = Object.FindObjectOfType<CameraFollow>().transform;
        RectTransform cloud = (RectTransform)Object.FindObjectOfType<BackgroundManager>().container.transform.GetChild(0);
        float x = h.transform.position.x, d = Game.distanceRan, cx = cam.position.x, bx = cloud.anchoredPosition.x;
        HashSet<Pickup> hearts = new HashSet<Pickup>();
        for (int i = 0; i < 60; i++)
        {
            Frames(1);
            hearts.UnionWith(Object.FindObjectsOfType<Pickup>().Where(p => p.health > 0));
        }
        // Over the 60 frames, the hero and the distance counter both advance 5 units, and the
        // first cloud moves 15 units left, three times as far.
        Assert.Equal(x + 5, h.transform.position.x, 1);
        Assert.Equal(d + 5, Game.distanceRan, 1);
        Assert.Equal(2, hearts.Count);
        Assert.True(cam.position.x > cx + 3);
        Assert.Equal(bx - 15, cloud.anchoredPosition.x, 2);
        GroundBlock[] blocks = Object.FindObjectsOfType<GroundBlock>();
        // Ground must already be built at least 20 units ahead of the hero.
        Assert.True(blocks.Max(b => b.transform.position.x + b.length / 2) >= h.transform.position.x + 20);
        Assert.Contains(blocks, b => b.GetComponentsInChildren<Pickup>().Length > 0);
        Assert.NotEmpty(Object.FindObjectsOfType<Enemy>());
        cx = cam.position.x;
        // Pushing the hero back 6 units must not pull the camera back with it.
        h.transform.position -= new Vector3(6, 0, 0);
        Frames(5);
        Assert.True(cam.position.x >= cx);
    }

    [Fact]
    public void HeroActionsAndTheirButtons()
    {
        MainCharacter h = Run();
        Assert.Contains("jump: used", Tap("jump"));
        Assert.True(h.body.velocity.y > 0);
        Assert.Contains("jump", h.anim.triggers);
        // Two jumps in a row work, and the third is refused until the cover, full at 1, has
        // emptied within 1.5 s.
        Assert.Contains("jump: used", Tap("jump"));
        Assert.Contains("jump: not ready", Tap("jump"));
        Assert.Equal(1, Hud.jump.cdCover.fillAmount);
        Tap("wait 1.5");
        Assert.Equal(0, Hud.jump.cdCover.fillAmount);
        Assert.Contains("jump: used", Tap("jump"));

        Assert.Contains("attack: used", Tap("attack"));
        Assert.InRange(Hud.main.cdCover.fillAmount, 0.9f, 1f);
        // The sub attack is refused for lack of energy, and the refusal is shown as an on-screen
        // message.
        Assert.Contains("sub: not ready", Tap("sub"));
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.text == "Not enough energy");

        // The second effect is the blur, which is shown exactly while the dodge makes the hero
        // invulnerable, and both end within 0.6 s.
        GameObject blur = h.effects.effects[1].item;
        Assert.Contains("dodgeMove: used", Tap("special"));
        Assert.Equal((true, true), (h.isInvulnerable, blur.activeSelf));
        Assert.Contains("dodge", h.anim.triggers);
        Tap("wait 0.6");
        Assert.Equal((false, false), (h.isInvulnerable, blur.activeSelf));
        // At 5 energy the special switches from dodge to drop move within two frames, and the
        // HUD's special button follows it.
        h.energy = 5;
        Frames(2);
        Assert.Equal("dropMove", h.specialAttackName);
        Assert.Same(h.GetAbility("dropMove"), Hud.special.linkedAbility);
        Assert.Contains("dropMove: used", Tap("special"));
        Assert.Contains("drop", h.anim.triggers);
        Assert.Contains("sub: used", Tap("sub"));
        // The sub attack costs 3 energy here: 5 becomes 2.
        Assert.Equal(2, h.energy);
        Assert.Equal(1, Hud.sub.cdCover.fillAmount, 1);
    }

    /// <summary>
    /// Places a copy of the spawner's enemy prefab i at dx units ahead of the hero, at the hero's
    /// height.
    /// </summary>
    static Enemy Spawn(int i, float dx) => Object.Instantiate(RunnerEnemySpawner.instance.enemies[i].enemy,
        Game.hero.transform.position + new Vector3(dx, 0), Quaternion.identity).GetComponent<Enemy>();

    [Fact]
    public void CombatHitsKillsDropsAndRage()
    {
        MainCharacter h = Run();
        Enemy slime = Spawn(0, 1.6f);
        Frames(12);
        // Within 12 frames the slime reaches the hero from 1.6 units away and takes 1 of its 5 hp.
        Assert.Equal((4f, 0.5f), (h.hp, h.energy));
        Assert.Contains(h.soundPlayer.played, c => c.name == "ouch");
        Assert.Contains("hit", h.anim.triggers);
        Tap("attack");
        Frames(8);
        Assert.True(slime.isDead);
        Assert.Equal(2.75f, h.energy); // the eat's 2 (1 + warm-up) and rage on the 1 hp it took
        // A destroyed object tests false, so this waits up to 120 frames for the dead slime to be
        // removed.
        for (int i = 0; i < 120 && slime; i++) Frames(1);
        Assert.Equal((1, 1f), (Game.kills, Game.destruction));
        Assert.Single(Object.FindObjectsOfType<ShockWave>());
        // Coins lying on ground blocks are parented to them, so counting only unparented pickups
        // leaves the slime's 2 drops.
        Assert.Equal(2, Object.FindObjectsOfType<Pickup>().Count(p => p.coins > 0 && !p.transform.parent));

        Enemy next = Spawn(0, 2.5f);
        Frames(7);
        // The energy is set to the 3 that the sub attack costs.
        h.energy = 3;
        Tap("sub");
        Frames(6);
        Assert.True(next.isDead);
        Assert.True(next.body.velocity.x > 1); // blown ahead, away from the hero
        Frames(20);
        Assert.Equal(2, Game.kills);
    }

    [Fact]
    public void EnemiesChaseAttackAndFloat()
    {
        MainCharacter h = Run();
        Enemy s = Spawn(0, 5f);
        Frames(2);
        // The slime walks toward the hero at speed 2 and faces left through a negative x scale.
        Assert.Equal(-2, s.body.velocity.x);
        Assert.True(s.transform.localScale.x < 0);
        s.body.velocity = new Vector2(3, 0); // knocked back to the right
        Frames(1);
        // A rightward velocity turns it to face right on the next frame.
        Assert.True(s.transform.localScale.x > 0);
        Ability bite = s.GetAbility("bite");
        for (int i = 0; i < 30 && !bite.IsInvoking("DelayedActivation"); i++) Frames(1);
        Assert.False(bite.canUse);
        s.TakeDamage(0);
        // Any damage, even 0, cancels a pending bite, so the hero keeps all 5 hp.
        Assert.False(bite.IsInvoking("DelayedActivation"));
        Frames(10);
        Assert.Equal(5, h.hp);

        Enemy bat = Spawn(1, 1.5f);
        bool stunned = false;
        // The stun is only checked frame by frame, so the flag records whether it ever happened in
        // the 120 frames.
        for (int i = 0; i < 120; i++) { Frames(1); stunned |= h.statusChk.HasStatus(StatusEffect.Stun); }
        Assert.True(stunned);
        Assert.False(bat.GetAbility("screech").canUse);
        // The bat keeps flying between heights 1.5 and 3.5.
        Assert.InRange(bat.transform.position.y, 1.5f, 3.5f);
    }

    [Fact]
    public void PickupsGiveCoinsAndHealUpToMax()
    {
        MainCharacter h = Run();
        GameObject Drop(GameObject g) => Object.Instantiate(g, h.transform.position, Quaternion.identity);
        GameObject coin = Drop(RunnerEnemySpawner.instance.enemies[0].enemy.GetComponent<ItemDropper>().droppedItem);
        Frames(1);
        Assert.Equal(1, Game.coins);
        Assert.False(coin);
        // Hearts heal 1 but stop at the 5 hp maximum: 3 becomes 4, while 4.5 becomes 5, not 5.5.
        h.hp = 3;
        Drop(RunnerHeartSpawner.instance.spawnedItem);
        Frames(1);
        Assert.Equal(4, h.hp);
        h.hp = 4.5f;
        Drop(RunnerHeartSpawner.instance.spawnedItem);
        Frames(1);
        Assert.Equal(5, h.hp);
    }

    [Fact]
    public void HudBarsMessagesHintAndForcedTransform()
    {
        MainCharacter h = Run();
        (h.hp, h.energy) = (2, 2.5f);
        // After one frame, 2 hp shows the first two of five heart images, 2.5 energy fills half
        // the bar, and the z of 3 is forced back to 0.
        h.transform.position += new Vector3(0, 0, 3);
        Frames(1);
        Assert.Equal(new[] { true, true, false, false, false }, Hud.hp.GetComponentsInChildren<Image>(true).Select(Shown));
        Assert.Equal(0.5f, Hud.energy.fillItem.fillAmount);
        Assert.Equal(0, h.transform.position.z);
        h.GetComponent<ForceTransform>().angleGain = 60;
        // Even with an angle gain of 60, the forced transform holds the rotation at 0 over 30
        // frames.
        Frames(30);
        Assert.Equal(0, h.transform.rotation.eulerAngles.z);
        Tap("sub");
        Text m = MessageManager.Instance.container.GetComponentInChildren<Text>();
        Assert.Equal(("Not enough energy", Color.red), (m.text, m.color));
        CanvasGroup hint = Object.FindObjectOfType<CanvasGroup>();
        // The waits add up: the message is gone by 1.6 s, the hint is still fully shown then, it
        // is fading by 3.6 s and is nearly gone by 5.6 s.
        Wait(1.6f);
        Assert.False(m);
        Assert.Equal(1, hint.alpha);
        Wait(2);
        Assert.InRange(hint.alpha, 0.1f, 0.9f);
        Wait(2);
        Assert.True(hint.alpha < 0.05f);
    }

    [Fact]
    public void PauseResumeAndQuitFromPause()
    {
        MainCharacter h = Run();
        Tap("pause");
        float x = h.transform.position.x, d = Game.distanceRan;
        Tap("wait 1");
        // While paused, time scale is 0, and neither the hero nor the distance moves over a whole
        // second.
        Assert.Equal((0f, true, x, d), (Time.timeScale, Shown(Scenes.pause), h.transform.position.x, Game.distanceRan));
        Tap("resume", "wait 0.5");
        Assert.Equal((1f, false), (Time.timeScale, Shown(Scenes.pause)));
        Assert.True(h.transform.position.x > x + 2);
        // Quitting from pause kills the hero, but the game-over panel appears only after a delay,
        // within a second.
        Tap("pause", "quit");
        Assert.True(h.isDead);
        Assert.False(Shown(Hud.gameOverPanel));
        Tap("wait 1");
        Assert.True(Shown(Hud.gameOverPanel));
    }

    [Fact]
    public void GameOverRecordsAndOffersNextScene()
    {
        // Starting from 4 games played, this game over shows the rate panel and one interstitial.
        MainCharacter h = Run(() => Data.gamesPlayed = 4);
        InterstitialAd ad = Ads.interstitial;
        float d = 0;
        // d is read before each frame, so it ends as the distance before the frame that showed the
        // panel, which is the distance that must have been recorded.
        for (int i = 0; i < 900 && !Shown(Hud.gameOverPanel); i++) { d = Game.distanceRan; Frames(1); }
        Assert.True(h.transform.position.y < -8); // fell into a pit and reached the remover
        int coins = Game.coins;
        Assert.True(coins > 0);
        // Records keep distance as whole hundredths (d × 100 cut to an int). On this first run,
        // the totals equal the run's own values.
        Assert.Equal(new[] { (int)(d * 100), coins, (int)(d * 100), coins, 1 },
            new[] { "Distance", "Coins", "TotalDistance", "TotalCoins", "Runs" }.Select(k => Data.highD[k].data));
        Assert.Equal((coins, coins), (Coins, PlayerPrefs.GetInt("SpiderCoins")));
        // The distance text has one decimal and a " m" suffix, formatted with the invariant
        // culture.
        Assert.Equal((Game.kills.ToString(), d.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " m", coins.ToString(), "New record!"),
            (Hud.killsText.text, Hud.distanceText.text, Hud.coinsText.text, Hud.recordText.text));
        Assert.Equal((true, 1, true), (Shown(Hud.ratePanel), ad.timesShown, Ads.bannerView.isShowing));

        Tap("restart");
        Assert.Equal(("Game", false), (Scene, Ads.bannerView.isShowing));
        Assert.Contains("[ads] interstitial shown", Over()); // a fresh one was loaded
        // The second game over shows no rate panel, and the run count reaches 2.
        Assert.Equal(("No new record", false, 2), (Hud.recordText.text, Shown(Hud.ratePanel), Data.highD["Runs"].data));
        Tap("menu");
        Assert.Equal("MainMenu", Scene);
        Tap("start", "wait 1.1");
        Data.highD["Distance"].data = 1; // 0.01 m, beaten by any run
        Over();
        Assert.Equal("New record!", Hud.recordText.text);
        Tap("shop");
        Assert.Equal("Shop", Scene);
    }

    /// <summary>
    /// Finds a shop item by display name. Item("Health") is the same object as items[3], as the
    /// details test shows.
    /// </summary>
    static ShopItem Item(string name) => RunnerShopManager.instance.items.Find(i => i.itemName == name);
    static string Head(RunnerShopManager s) => s.heroDisplay.parts[0].sprite.name;
    /// <summary>
    /// Joins status, level and price text with "|", so an empty part shows as nothing between two
    /// bars.
    /// </summary>
    static string Texts(ShopItem i) => i.statusText.text + "|" + i.levelText.text + "|" + i.priceText.text;

    [Fact]
    public void ShopShowsSuitsLevelsCoinsAndPreview()
    {
        RunnerShopManager s = Shop(() =>
        {
            Data.curD["SpiderCoins"].data = 1234;
            Data.levelUpD["Health"].data = 1;
            Data.levelUpD["Jump"].data = 2;
        });
        // The equipped suit shows no level or price, and the locked black suit costs 5000. Prices
        // rise with level, from 100 at level 0 to 400 at level 1, and level 2 is maxed with a
        // disabled button.
        Assert.Equal(new[] { "Equipped||", "Locked||5000", "Upgrade|Level 0|100", "Upgrade|Level 1|400", "Maxed|Level 2|Max" },
            new[] { s.items[0], s.items[1], Item("Dodge"), Item("Health"), Item("Jump") }.Select(Texts));
        Assert.False(Item("Jump").button.interactable);
        Assert.Equal("1234", s.moneyText.text);
        Assert.Equal(new[] { "HeadSNormal", "UpperBodySPlus", "ThighRSMax" }, new[] { "Head", "UpperBody", "ThighR" }.Select(p => Sprite(s.heroDisplay, p)));
        Assert.True(Ads.bannerView.isShowing);
        Assert.True(s.boughtStuf.activeSelf);
    }

    [Fact]
    public void ItemDetailsShowPriceOrEquip()
    {
        RunnerShopManager s = Shop(() => Data.eqSetD["Suits"].data = "SB".ToCharArray());
        Tap("item 3");
        Assert.Equal(("Health", "Upgrade Health by one level.", "100", true), (s.title.text, s.desc.text, s.price.text, Shown(s.coinImage)));
        Assert.Same(Item("Health").itemImage.sprite, s.itemImage.sprite);
        Tap("item 1");
        // An owned but unequipped suit offers Equip with no coin image, and the equipped one
        // disables the button.
        Assert.Equal(("Black Suit", "Equip", false, true), (s.title.text, s.price.text, Shown(s.coinImage), s.buyButton.interactable));
        Tap("item 0");
        Assert.Equal(("Equipped", false), (s.price.text, s.buyButton.interactable));
        Tap("close");
        Assert.False(s.blackout.activeSelf);
    }

    [Fact]
    public void BuyAndEquipSuitsAndBuyUpgrades()
    {
        RunnerShopManager s = Shop(() => Data.curD["SpiderCoins"].data = 6000);
        Tap("item 1", "act");
        // Buying the black suit takes 5000 of the 6000 coins, equips it at once and saves it.
        Assert.Equal((1000, "SB", 'B', "B"), (Coins, Suits, Suit, PlayerPrefs.GetString("Suit")));
        Assert.Equal(("Equipped", "HeadBNormal", false), (s.items[1].statusText.text, Head(s), s.blackout.activeSelf));
        Assert.Contains(MessageManager.Instance.container.GetComponentsInChildren<Text>(), t => t.text == "Item purchased");
        Tap("item 0", "act");
        Assert.Equal(('S', 1000), (Suit, Coins));
        Tap("upgrade Health");
        // Each upgrade costs 100 here and counts toward the Upgrades record: 1000 goes to 900 and
        // then to 800.
        Assert.Equal((1, 900, 1, "Level 1"), (Data.levelUpD["Health"].data, Coins, Data.highD["Upgrades"].data, Item("Health").levelText.text));
        Tap("item 2", "buy");
        Assert.Equal((1, 800, 2, 1), (Data.levelUpD["Dodge"].data, Coins, Data.highD["Upgrades"].data, PlayerPrefs.GetInt("Dodge")));
        // Four shop animation triggers were fired over these buying and equipping steps.
        Assert.Equal(4, s.anim.triggers.Count);
    }

    [Fact]
    public void PreviewAndEquipSuitByCode()
    {
        RunnerShopManager s = Shop();
        Tap("preview B");
        // Previewing changes only the displayed hero, and choosing an unowned suit only opens the
        // details without equipping it.
        Assert.Equal(("HeadBNormal", 'S'), (Head(s), Suit));
        Tap("suit B");
        Assert.Equal((true, 'S'), (s.blackout.activeSelf, Suit));
        Tap("close");
        Data.UnlockItem("Suits", "Black Suit", 'B');
        Tap("suit B");
        Assert.Equal(('B', "B", "Equipped", false), (Suit, PlayerPrefs.GetString("Suit"), s.items[1].statusText.text, s.blackout.activeSelf));
    }

    [Fact]
    public void RewardedVideoFreeMoneyAndWipe()
    {
        RunnerShopManager s = Shop();
        Tap("video", "video");
        // Two rewarded videos give 1000 coins each, and free money adds 5000 more, which is saved.
        Assert.Equal((2000, "2000"), (Coins, s.moneyText.text));
        Tap("free");
        Assert.Equal((7000, "7000", 7000), (Coins, s.moneyText.text, PlayerPrefs.GetInt("SpiderCoins")));
        Data.levelUpD["Jump"].data = 1;
        Tap("wipe");
        // Wiping clears coins and upgrade levels and removes the saved coin key altogether.
        Assert.Equal((0, "0", 0, false), (Coins, s.moneyText.text, Data.levelUpD["Jump"].data, PlayerPrefs.HasKey("SpiderCoins")));
        Tap("menu");
        Ads.ShowVideo(); // the shop is gone, and its reward handler with it
        Assert.Equal(0, Coins);
        Restart();
        // The wipe is still in place after a fresh start.
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void LeaveShopToMenuOrRun()
    {
        Shop();
        Tap("menu");
        Assert.Equal("MainMenu", Scene);
        // Escape in the shop leads back to the menu instead of quitting, and play from the shop
        // starts a run without the banner.
        Tap("shop", "wait 1.1", "esc");
        Assert.Equal(("MainMenu", false), (Scene, Application.quitRequested));
        Tap("shop", "wait 1.1", "play");
        Assert.Equal(("Game", false), (Scene, Ads.bannerView.isShowing));
    }

    [Fact]
    public void ProgressSurvivesRestart()
    {
        Shop(() => Data.curD["SpiderCoins"].data = 300);
        // The 300 coins plus the 5000 free ones pay for the 5000 suit, so the final 200 reflects
        // the Range upgrade and the short run.
        Tap("free", "item 1", "act", "upgrade Range", "menu", "start", "wait 1.1");
        Over();
        int distance = Data.highD["Distance"].data;
        Restart();
        // The coins, games played, suits, equipped suit, upgrade level and records all come back
        // from a fresh start.
        Assert.Equal((200, 1, "SB", 'B', 1), (Coins, Data.gamesPlayed, Suits, Suit, Data.levelUpD["Range"].data));
        Assert.Equal((distance, 1, 1), (Data.highD["Distance"].data, Data.highD["Runs"].data, Data.highD["Upgrades"].data));
        Assert.True(distance > 0);
    }
}
