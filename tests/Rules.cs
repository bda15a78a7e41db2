/*
 * Checks the runner's game rules, one behavior per fact, against the live engine that Play drives.
 * Each fact begins with Fresh, Run or Shop, so no state carries over from an earlier fact. Some
 * facts build bare components inside Engine.Build and then advance one frame before using them.
 * Others play the real run or shop through Tap and Frames, where each frame is a sixtieth of a
 * second, as in Play.Wait. Several values are compared as one tuple, so a failure shows all of
 * them together.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Play;

public class Rules
{
    /// <summary>
    /// Creates a GameObject carrying the extra component types, adds T to it and returns that T.
    /// </summary>
    static T Make<T>(string name, params System.Type[] more) where T : Component => new GameObject(name, more).AddComponent<T>();
    static IEnumerable<string> Messages() => MessageManager.Instance.container.GetComponentsInChildren<Text>().Select(t => t.text);
    /// <summary>
    /// Counts live instances of a prefab by the "(Clone)" suffix that Instantiate gives them,
    /// leaving out any object under a GroundBlock.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)" && !t.GetComponentInParent<GroundBlock>());

    [Fact]
    public void Damage_HitsOnceSkipsInvulnerableAndCapsReport()
    {
        Fresh();
        Entity a = null, b = null;
        // Entity a keeps its default spawn invulnerability, while b has it set to zero so it can
        // be hit at once.
        Engine.Build(() => { a = Make<Entity>("a"); a.maxHp = 3; b = Make<Entity>("b"); b.maxHp = 10; b.spawnInvulnerability = 0; });
        // After this frame both entities start with hp equal to maxHp, as the check of a.hp at 3
        // shows.
        Frames(1);
        List<float> reports = new List<float>();
        Damage d = new Damage(5, Vector2.zero);
        d.OnDealDamage += reports.Add;
        Assert.False(d.Apply(a)); // still in its spawn invulnerability
        Assert.Equal(3, a.hp);
        Assert.True(d.Apply(b));
        // A single Damage instance hits each target at most once, so this second Apply on b
        // returns false and b stays at 5.
        Assert.False(d.Apply(b));
        Assert.Equal(5, b.hp);
        // Six frames, about 0.1 s, are enough for a's spawn invulnerability to run out.
        Frames(6);
        Assert.True(d.Apply(a));
        // Each report is the damage actually taken: 5 from b, but only 3 from a, because a had 3
        // hp.
        Assert.Equal(new[] { 5f, 3f }, reports);
        Frames(1);
        // Unity's null check turns false here because a was destroyed one frame after dropping to
        // zero hp.
        Assert.False(a);
    }

    [Fact]
    public void Abilities_FailedStaysReadyCooldownGraceAndCondition()
    {
        MainCharacter h = Run();
        h.body.isKinematic = true; // stays on the ground, so the jump's condition holds throughout
        MeleeAttack sub = (MeleeAttack)h.GetAbility("subAttack");
        // The sub attack fails with no energy, and the failure neither starts a cooldown nor
        // clears canUse.
        Assert.False(sub.Activate());
        Assert.Equal((true, 0f), (sub.canUse, sub.currentCd));
        h.energy = 3;
        Assert.True(sub.Activate());
        Assert.Equal((false, 2f), (sub.canUse, sub.currentCd));
        // A 2 s cooldown is 120 frames. At 110 frames it is still running, and at 122 it has
        // ended.
        Frames(110);
        Assert.False(sub.canUse);
        Frames(12);
        Assert.True(sub.canUse);

        Ability j1 = h.GetAbility("jump1");
        // The jump has a much shorter cooldown: it is still blocked after 3 frames and ready again
        // by frame 8.
        Assert.True(j1.Activate());
        Frames(3);
        Assert.False(j1.canUse);
        Frames(5);
        Assert.True(j1.canUse);

        Ability drop = h.GetAbility("dropMove");
        // The drop move refuses at this point. Once energy is 3 again and a frame has passed, it
        // activates.
        Assert.False(drop.CanUse());
        Assert.False(drop.Activate());
        h.energy = 3;
        Frames(1);
        Assert.True(drop.Activate());
        // Its cooldown lasts only a single frame.
        Assert.False(drop.canUse);
        Frames(1);
        Assert.True(drop.canUse);
    }

    [Fact]
    public void AbilityCharges_FirstReadyMemberActs()
    {
        MainCharacter h = Run();
        h.body.isKinematic = true;
        // jump is the charge group, and jump1 and jump2 are its members.
        Ability c = h.GetAbility("jump"), j1 = h.GetAbility("jump1"), j2 = h.GetAbility("jump2");
        Tap("jump");
        // Each tap uses the first member that is ready: the first tap takes jump1, and the second
        // takes jump2.
        Assert.Equal((false, true), (j1.canUse, j2.canUse));
        Tap("jump");
        Assert.Equal((false, false, false), (j1.canUse, j2.canUse, c.CanUse()));
        // Once every member is on cooldown, the group refuses and prints "not ready".
        Assert.Contains("not ready", Tap("jump"));
        // Eight frames cover jump1's cooldown, so the next tap goes to jump1 again.
        Frames(8);
        Assert.True(c.CanUse());
        Tap("jump");
        Assert.Equal((false, true), (j1.canUse, j2.canUse));
    }

    [Fact]
    public void StatusChecker_StunBlocksImmunityIgnoresExpiryRestores()
    {
        MainCharacter h = Run();
        // A 0.5 s stun lasts 30 frames.
        StatusInfo stun = new StatusInfo { effect = StatusEffect.Stun, duration = 0.5f };
        GameObject stars = h.effects.effects[0].item;
        h.statusChk.AddStatus(stun);
        // While the stun lasts, the hero's velocity is zero, its animator speed is 0 and the stars
        // effect is shown.
        Assert.Equal((Vector2.zero, 0f, true), (h.body.velocity, h.anim.speed, stars.activeSelf));
        Assert.False(h.Jump());
        Assert.False(h.MainAttack());
        float x = h.transform.position.x;
        Frames(10);
        Assert.Equal(x, h.transform.position.x);
        // After 10 plus 21 frames, which is past 30, the stun is removed. Its own StatusInfo still
        // reads 0.5, so the same info can be added again below.
        Frames(21);
        Assert.Empty(h.statusChk.effects);
        Assert.Equal((1f, false, 0.5f), (h.anim.speed, stars.activeSelf, stun.duration));
        // Forward movement starts again only on the frame after the stun ends.
        Frames(1);
        Assert.True(h.transform.position.x > x);
        Assert.True(h.MainAttack());
        // With Stun on the immunity list, AddStatus ignores the stun and the animator speed stays
        // at 1.
        h.statusChk.immunities.Add(StatusEffect.Stun);
        h.statusChk.AddStatus(stun);
        Assert.False(h.statusChk.HasStatus(StatusEffect.Stun));
        Assert.Equal(1f, h.anim.speed);
    }

    [Fact]
    public void Character_AbilitiesByNameLinkedDeathAndDyingOnce()
    {
        MainCharacter h = Run();
        // GetAbility returns the concrete ability found under a name. An unknown name gives null,
        // and UseAbility returns false for it.
        Assert.IsType<JumpAbility>(h.GetAbility("jump2"));
        Assert.Null(h.GetAbility("nope"));
        Assert.False(h.UseAbility("nope"));
        Vector3 at = h.transform.position + new Vector3(8, 0);
        Enemy bat = Object.Instantiate(RunnerEnemySpawner.instance.enemies[1].enemy, at, Quaternion.identity).GetComponent<Enemy>();
        Frames(1);
        // A second Die call has no effect, and the death trigger fires only once.
        bat.Die();
        bat.Die();
        Frames(20);
        Assert.False(bat);
        Assert.Single(bat.anim.triggers, "death");
        Assert.Equal((2, 1, 1), (Count("Coin"), Count("Heart"), Game.kills)); // the egg went with the bat

        // Runs at most 1200 frames, 20 s, until the hero has sunk below 0.4.
        for (int i = 0; i < 1200 && h.transform.position.y > 0.4f; i++) Frames(1); // now over a pit
        Tap("pause", "quit");
        h.Die();
        Assert.Single(h.anim.triggers, "death");
        Tap("wait 3"); // its death ends the run; the fall into the remover must not end it again
        // A single run is counted in both the Runs high score and gamesPlayed.
        Assert.Equal((1, 1), (Data.highD["Runs"].data, Data.gamesPlayed));
    }

    [Fact]
    public void MeleeAttackBuff_AddsWhileItLastsAndRefreshes()
    {
        MainCharacter h = Run();
        MeleeAttack eat = (MeleeAttack)h.GetAbility("mainAttack");
        Assert.Equal(2, eat.damage); // 1 and the run's warm-up
        MeleeAttackBuff b = eat.gameObject.AddComponent<MeleeAttackBuff>();
        (b.duration, b.bonusDamage) = (0.5f, 3);
        Frames(1);
        Assert.Equal(4, eat.damage); // the running buff takes the new values instead of stacking
        Assert.Single(eat.GetComponentsInChildren<MeleeAttackBuff>());
        // At 26 frames, about 0.43 s, the bonus is still applied. At 36 frames, 0.6 s, the damage
        // has dropped back to the base value of 1.
        Frames(25);
        Assert.Equal(4, eat.damage);
        Frames(10);
        Assert.Equal(1, eat.damage);
    }

    [Fact]
    public void DataKeeper_SaveLoadHighsAndValidate()
    {
        Fresh();
        RunnerDataKeeper d = Data;
        (d.curD["SpiderCoins"].data, d.eqItemsD["Suit"].data, d.eqSetD["Suits"].data, d.levelUpD["Jump"].data, d.gamesPlayed, d.purchased) = (77, 'B', "SB".ToCharArray(), 1, 2, true);
        d.SaveData();
        (d.curD["SpiderCoins"].data, d.eqItemsD["Suit"].data, d.eqSetD["Suits"].data, d.levelUpD["Jump"].data, d.gamesPlayed, d.purchased) = (0, 'S', new[] { 'S' }, 0, 0, false);
        d.LoadData();
        Assert.Equal((77, 'B', "SB", 1, 2, true), (d.curD["SpiderCoins"].data, d.eqItemsD["Suit"].data, new string(d.eqSetD["Suits"].data), d.levelUpD["Jump"].data, d.gamesPlayed, d.purchased));

        // SetHigh cuts 12.9 down to 12 and returns true for a new high. A later 12 is not higher
        // and returns false, and the stored pref remains 12.
        Assert.True(d.SetHigh("Kills", 12.9f));
        Assert.Equal(12, d.highD["Kills"].data);
        Assert.False(d.SetHigh("Kills", 12));
        Assert.Equal(12, PlayerPrefs.GetInt("Kills"));
        // AddHigh also cuts its amount down to a whole number, so 2.7 adds 2.
        d.AddHigh("TotalKills", 2.7f);
        Assert.Equal(2, d.highD["TotalKills"].data);

        Assert.DoesNotContain("Duplicate", Log(d.ValidateData));
        // A high named "Suit" clashes with the equipped-item key "Suit", so all of these lists
        // share one key space.
        d.highs.Add(new IntDataInfo { name = "Suit" });
        Assert.Contains("Duplicate key found!!!", Log(d.ValidateData));
    }

    [Fact]
    public void DataKeeper_LevelsPricesCurrencyAndOneRatePrompt()
    {
        Fresh();
        RunnerDataKeeper d = Data;
        // Jump costs 100 at level 0 and 400 at level 1.
        Assert.Equal(100, d.GetLevelPrice("Jump"));
        d.UpgradeLevel("Jump", 1);
        Assert.Equal(400, d.GetLevelPrice("Jump"));
        d.UpgradeLevel("Jump", 1);
        d.UpgradeLevel("Jump", 1);
        // The third upgrade leaves the level at its cap of 2. A price of -1 then means there is no
        // further level to buy.
        Assert.Equal((2, -1, 2), (d.levelUpD["Jump"].data, d.GetLevelPrice("Jump"), PlayerPrefs.GetInt("Jump")));

        d.AddCurrency("SpiderCoins", 100);
        // Spending more than is held is refused and the balance stays at 100. Spending exactly the
        // balance succeeds and saves 0.
        Assert.False(d.UseCurrency("SpiderCoins", 101));
        Assert.Equal(100, Coins);
        Assert.True(d.UseCurrency("SpiderCoins", 100));
        Assert.Equal((0, 0), (Coins, PlayerPrefs.GetInt("SpiderCoins")));

        // AddGame returns true only on the call that brings gamesPlayed to 5. The count is saved,
        // so after a restart it is 6 and the next call is false.
        Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(0, 6).Select(i => d.AddGame()));
        Restart();
        Assert.Equal(6, Data.gamesPlayed);
        Assert.False(Data.AddGame());
    }

    [Fact]
    public void EnemySpawner_PoolBoundsWeightsRefillAndNothingToSpawn()
    {
        Fresh();
        RunnerGameManager game = null;
        RunnerEnemySpawner sp = null;
        GameObject a = Engine.Prefab("A"), b = Engine.Prefab("B"), c = Engine.Prefab("C");
        Engine.Build(() =>
        {
            game = Make<RunnerGameManager>("game");
            // The manager is disabled so that distanceRan keeps only the values the test assigns.
            game.enabled = false;
            game.distanceRan = 10;
            sp = Make<RunnerEnemySpawner>("spawner");
            sp.enemyTransform = new GameObject("enemies").transform;
            sp.enemies = new List<EnemyInfo> {
                new EnemyInfo { enemy = a, unlockDistance = -1, number = 3 },
                new EnemyInfo { enemy = b, unlockDistance = 10 },
                new EnemyInfo { enemy = c, unlockDistance = 0, endDistance = 10 } };
        });
        Frames(1);
        // At a distance of 10, only A can spawn: B needs more than 10, and C has ended at 10.
        for (int i = 0; i < 3; i++) sp.SpawnRandomEnemy(Vector2.zero);
        Assert.Equal((3, 0, 0), (Count("A"), Count("B"), Count("C")));
        game.distanceRan = 10.5f;
        // At 10.5 both A and B are available. With the fixed seed, four spawns give three A and
        // one B.
        for (int i = 0; i < 4; i++) sp.SpawnRandomEnemy(Vector2.zero);
        Assert.Equal((6, 1, 0), (Count("A"), Count("B"), Count("C")));
        game.distanceRan = -5;
        // At -5 nothing is unlocked yet, so no child is added and the count stays at 7.
        sp.SpawnRandomEnemy(Vector2.zero);
        Assert.Equal(7, sp.enemyTransform.childCount);
    }

    [Fact]
    public void ItemDropper_AllRandomSingleChanceAndExplosive()
    {
        Fresh();
        GameObject p = Engine.Prefab("P"), q = Engine.Prefab("Q"), r = Engine.Prefab("R"), s = Engine.Prefab("S"), t = Engine.Prefab("T");
        s.AddComponent<Rigidbody2D>();
        Entity e = null;
        Engine.Build(() =>
        {
            e = Make<Entity>("e");
            // Adds an ItemDropper as a child of e, holding one dropped item.
            ItemDropper Drop(GameObject item) { ItemDropper d = new GameObject("d").AddComponent<ItemDropper>(); d.transform.SetParent(e.transform); d.droppedItem = item; return d; }
            ItemDropper all = Drop(null);
            (all.allDrop, all.randomDrops, all.droppedItems, all.droppedAmount) = (true, true, new List<GameObject> { p, q }, 2);
            ItemDropper random = Drop(null);
            (random.randomDrops, random.droppedItems, random.droppedAmount) = (true, new List<GameObject> { r }, 1.5f);
            ItemDropper single = Drop(s);
            (single.explosiveDrop, single.explosiveForce) = (true, 3);
            Drop(t).dropChance = -1;
        });
        Frames(1);
        // When e dies, all four droppers fire.
        e.Die();
        // droppedAmount 2 over both items gives two P and two Q. The amount of 1.5 gives two R
        // with this seed. A dropChance of -1 means T is never dropped.
        Assert.Equal(new[] { 2, 2, 2, 1, 0 }, new[] { "P", "Q", "R", "S", "T" }.Select(Count));
        // S is the only prefab with a Rigidbody2D, and its speed equals explosiveForce, 3.
        Assert.Equal(3, Object.FindObjectOfType<Rigidbody2D>().velocity.magnitude, 3);
    }

    [Fact]
    public void BarDisplay_RowOfObjectsOrFill()
    {
        Fresh();
        GameObject icon = Engine.Prefab("I", typeof(RectTransform));
        ((RectTransform)icon.transform).sizeDelta = new Vector2(32, 32);
        BarDisplay row = null, fill = null;
        Engine.Build(() =>
        {
            row = Make<BarDisplay>("row", typeof(RectTransform));
            (row.objectDisplay, row.displayItem, row.displayContainer) = (true, icon, (RectTransform)row.transform);
            fill = Make<BarDisplay>("fill");
            (fill.fillDisplay, fill.fillItem) = (true, Make<Image>("img"));
        });
        // Setup(3.5) makes four icons, and Display(2.9) shows two of them. Skip(1) leaves out the
        // container itself.
        row.Setup(3.5f);
        row.Display(2.9f);
        RectTransform[] icons = row.GetComponentsInChildren<RectTransform>(true).Skip(1).ToArray();
        Assert.Equal(new[] { 0f, 32, 64, 96 }, icons.Select(i => i.anchoredPosition.x));
        Assert.Equal(new[] { true, true, false, false }, icons.Select(i => i.gameObject.activeSelf));
        fill.Setup(4);
        fill.Display(3);
        // A value of 3 out of 4 fills 0.75, and fill mode creates no child objects.
        Assert.Equal(0.75f, fill.fillItem.fillAmount);
        Assert.Empty(fill.transform.GetComponentsInChildren<RectTransform>());
        fill.fillItem = null;
        Assert.Contains("fill cannot display", Log(() => fill.Display(1)));
    }

    [Fact]
    public void CooldownCover_CountsDownUnlessTrigger()
    {
        Fresh();
        CooldownCover timed = null, trigger = null;
        Engine.Build(() =>
        {
            timed = Make<CooldownCover>("timed");
            trigger = Make<CooldownCover>("trigger");
            (timed.cdCover, trigger.cdCover, trigger.isTrigger) = (Make<Image>("a"), Make<Image>("b"), true);
        });
        foreach (CooldownCover c in new[] { timed, trigger })
        {
            // Both covers get a 1 s cooldown.
            c.SetCd(1);
            c.StartCooldown();
        }
        Frames(30);
        Assert.Equal(0.5f, timed.cdCover.fillAmount, 1);
        // After 30 frames the timed cover is half full. The trigger cover stays full and does not
        // count down.
        Assert.Equal((1f, 1f), (trigger.now, trigger.cdCover.fillAmount));
        Frames(31);
        Assert.Equal((0f, 0f), (timed.now, timed.cdCover.fillAmount));
    }

    [Fact]
    public void Shop_NotEnoughCoinsAndUpgradeAtLimit()
    {
        // Starts the shop with 50 coins and Jump already at level 2.
        RunnerShopManager s = Shop(() => { Data.curD["SpiderCoins"].data = 50; Data.levelUpD["Jump"].data = 2; });
        Tap("item 1", "act", "buy", "upgrade Health");
        // None of these taps spends coins or changes any level or count.
        Assert.Equal(new[] { "Not enough Points", "Not enough Points", "Not enough Coins" }, Messages());
        Assert.Equal((50, "S", 'S', 0, 0), (Coins, Suits, Suit, Data.levelUpD["Health"].data, Data.highD["Upgrades"].data));
        Assert.Contains("Jump is at its limit", Tap("upgrade Jump"));
        Tap("item 6", "buy"); // the details of an upgrade at its limit
        Assert.Equal((50, 2, 0), (Coins, Data.levelUpD["Jump"].data, Data.highD["Upgrades"].data));
    }

    [Fact]
    public void PurchaseGate_UnpaidChangesNothingPaidStopsAds()
    {
        RunnerShopManager s = Shop();
        Tap("buygame");
        // While the store answer is unpaid, buying changes nothing: the purchase isn't recorded,
        // saved or turned into the B suit, and boughtStuf stays shown.
        Assert.Equal((false, "S", 0, true), (Data.purchased, Suits, PlayerPrefs.GetInt("purchased"), s.boughtStuf.activeSelf));
        Assert.Equal("Locked", s.items[1].statusText.text);
        StandInStoreController.answerPaid = true;
        // With a paid answer, the purchase is recorded, saved and unlocks suit B, so item 1 reads
        // Owned.
        Tap("buygame");
        Assert.Equal((true, "SB", 1), (Data.purchased, Suits, PlayerPrefs.GetInt("purchased")));
        Assert.Equal("Owned", s.items[1].statusText.text);
        // When the shop is opened again after a purchase, boughtStuf is hidden.
        Tap("menu", "shop", "wait 1.1");
        Assert.False(RunnerShopManager.instance.boughtStuf.activeSelf);
        // After purchase, neither the banner nor the interstitial is shown.
        Ads.ShowBanner();
        Ads.ShowInterstitial();
        Assert.False(Ads.bannerView.isShowing);
        Assert.Equal(0, Ads.interstitial.timesShown);
    }
}
