/*
 * Builds the three scenes in code. Register binds each scene name to a builder that SceneManager
 * calls when that scene loads. Each builder creates GameObjects through the small helpers (Obj,
 * Add, Label, Panel, Effect), sets component fields inside setup lambdas, and makes prefabs with
 * Engine.Prefab. The MainMenu and Game builders fill the static menu, playGames and pause fields,
 * which Host uses to reach objects that have no singleton. The Upgrades names feed the keeper's
 * level entries, the shop items and Host's state line, and they are paired with upgradeLimits by
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The three scenes as Unity would load them from their scene files: the game's components with their
/// inspector values, blank placeholder sprites and sounds, and the prefabs they use.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This order fixes both the order of the renderers Figure adds and the order of pictures in
    /// Bank's list: 16 parts per suit and tier.
    /// </summary>
    public static readonly string[] BodyParts = { "Head", "Neck", "UpperBody", "ShoulderR", "ShoulderL", "LowerBody", "ArmR", "HandR", "ArmL", "HandL", "ThighR", "LegR", "FootR", "ThighL", "LegL", "FootL" };
    /// <summary>
    /// Index-aligned with upgradeLimits: Dodge 5, Health 5, Reload 4, Capacity 5, Jump 2, Range 3.
    /// </summary>
    public static readonly string[] Upgrades = { "Dodge", "Health", "Reload", "Capacity", "Jump", "Range" };
    /// <summary>
    /// Read by index in MainMenu, so it must have at least as many entries as Upgrades or the
    /// lookup throws.
    /// </summary>
    static readonly int[] upgradeLimits = { 5, 5, 4, 5, 2, 3 };

    // What the host's taps reach that has no singleton of its own.
    public static RunnerMenuManager menu;
    /// <summary>
    /// Set when the MainMenu builder runs. pause is set by the Game builder.
    /// </summary>
    public static GPlayManager playGames;
    public static MenuController pause;

    /// <summary>
    /// Must run before any of these names is loaded.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Game", Game);
        SceneManager.Register("Shop", Shop);
    }

    // ---- Building blocks ----

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string layer = null, bool rect = false)
    {
        // UI objects under a canvas ask for a RectTransform by passing rect: true.
        GameObject g = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // With worldPositionStays false, x and y are offsets from the parent: Obj("GroundCheck",
        // hero, 0, -0.5f) sits half a unit below the hero's pivot.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        if (layer != null) g.layer = LayerMask.NameToLayer(layer);
        return g;
    }

    static T Add<T>(GameObject g, Action<T> setup = null) where T : Component
    {
        T c = g.AddComponent<T>();
        // Setup runs on the new component before Add returns, so a lambda can build and wire
        // nested objects and have its values in place by the next frame.
        setup?.Invoke(c);
        return c;
    }

    static Sprite Blank(string name) { return new Sprite { name = name }; }

    static Text Label(string name, Transform parent) { return Add<Text>(Obj(name, parent, rect: true)); }

    /// <summary>
    /// Panels start hidden. Host reads their activeSelf to decide which panel taps are allowed.
    /// </summary>
    static MenuController Panel(string name, Transform parent)
    {
        GameObject g = Obj(name, parent, rect: true);
        g.SetActive(false);
        return Add<MenuController>(g);
    }

    static void Background(Transform canvas)
    {
        // One cloud prefab is shared as bgObject, and the clouds go into a separate Clouds object
        // under the same canvas.
        GameObject cloud = Engine.Prefab("Cloud", typeof(RectTransform));
        Add<Image>(cloud, i => i.sprite = Blank("cloud"));
        Add<BackgroundManager>(Obj("Background", canvas, rect: true), b =>
        {
            b.bgObject = cloud;
            b.container = Obj("Clouds", canvas, rect: true);
        });
    }

    static void Bank(Transform root)
    {
        // Nests suit code (S, B), then tier (Normal, Plus, Max), then body part, giving 2 × 3 × 16
        // = 96 sprites named like "HeadSNormal", "NeckSNormal", … , "FootLBMax".
        Add<RunnerDataBank>(Obj("DataBank", root), bank => bank.pictures = "SB".SelectMany(suit => new[] { "Normal", "Plus", "Max" }
            .SelectMany(tier => BodyParts.Select(part => Blank(part + suit + tier)))).ToList());
    }

    static void Messages(Transform canvas)
    {
        // The message prefab carries only a Text.
        GameObject message = Engine.Prefab("Message", typeof(RectTransform));
        Add<Text>(message);
        Add<MessageManager>(Obj("Messages", canvas, rect: true), m =>
        {
            m.messagePrefab = message;
            // Messages are placed under the manager's own object, which is the container where
            // Host looks for new Texts.
            m.container = m.transform;
            m.messageTime = 1.5f;
        });
    }

    static Customizer Figure(GameObject g)
    {
        // Body holds one SpriteRenderer per BodyParts entry in that order, and Trails holds four
        // TrailRenderers (Head, Body, Arms, Legs).
        Transform body = Obj("Body", g.transform).transform;
        Transform trails = Obj("Trails", g.transform).transform;
        return Add<Customizer>(g, c =>
        {
            c.parts = BodyParts.Select(p => Add<SpriteRenderer>(Obj(p, body))).ToList();
            c.trails = new[] { "Head", "Body", "Arms", "Legs" }.Select(t => Add<TrailRenderer>(Obj(t, trails))).ToList();
        });
    }

    static GameObject Effect(string name, Transform parent)
    {
        // Starts hidden, with a sprite named after the effect. Callers register it under a name in
        // an EffectActivator's effects list.
        GameObject g = Obj(name, parent);
        Add<SpriteRenderer>(g, s => s.sprite = Blank(name));
        g.SetActive(false);
        return g;
    }

    // ---- MainMenu ----

    static void MainMenu()
    {
        // The keeper and the ads manager share this one object.
        GameObject kept = Obj("DataKeeper");
        Add<RunnerDataKeeper>(kept, d =>
        {
            // A fresh save owns only suit 'S' and has it equipped.
            d.purchasedItemSets = new List<CharSetDataInfo> { new CharSetDataInfo { name = "Suits", data = new[] { 'S' } } };
            d.equippedItems = new List<CharDataInfo> { new CharDataInfo { name = "Suit", data = 'S' } };
            // Each upgrade gets the limit at its own index, for example Jump gets upgradeLimits[4]
            // = 2.
            d.levelUpgrades = Upgrades.Select((u, i) => new IntDataInfo { name = u, dataLimit = upgradeLimits[i] }).ToList();
            d.currencies = new List<IntDataInfo> { new IntDataInfo { name = "SpiderCoins" } };
            d.highs = new[] { "Distance", "Coins", "Kills", "TotalDistance", "TotalCoins", "TotalKills", "Runs", "Upgrades" }
                .Select(h => new IntDataInfo { name = h }).ToList();
        });
        Add<AdsManager>(kept, a =>
        {
            a.bannerAdUnitId = "banner";
            a.interstitialAdUnitId = "interstitial";
            a.rewardedAdUnitId = "rewarded";
            a.showInitial = true;
        });
        // Created without setup values.
        Add<SceneShifter>(Obj("SceneShifter"));
        // Two leaderboard ids, one for distance and one for kills.
        playGames = Add<GPlayManager>(Obj("PlayGames"), g => g.leaderboard = new List<string> { "leaderboard_distance", "leaderboard_kills" });

        Transform canvas = Obj("Canvas", rect: true).transform;
        Background(canvas);
        menu = Add<RunnerMenuManager>(Obj("MenuManager"), m =>
        {
            // The two suit displays are Animators under the menu canvas, and animationDelay is 1
            // s.
            m.redDisplay = Add<Animator>(Obj("RedSuitDisplay", canvas, rect: true));
            m.blackDisplay = Add<Animator>(Obj("BlackSuitDisplay", canvas, rect: true));
            m.animationDelay = 1.0f;
            m.boughtStuf = Obj("BuyFullGame", canvas, rect: true);
            m.iap = Add<IAP>(Obj("IAP"));
        });
    }

    // ---- Game ----

    static GameObject Pickup(string name, int coins, float health)
    {
        // Pickups sit on the Objects layer with a 0.3-radius trigger. The coin gives 1 coin and
        // the heart gives 1 health.
        GameObject g = Engine.Prefab(name);
        g.layer = LayerMask.NameToLayer("Objects");
        Add<SpriteRenderer>(g, s => s.sprite = Blank(name));
        Add<CircleCollider2D>(g, c => { c.isTrigger = true; c.radius = 0.3f; });
        Add<Pickup>(g, p => { p.coins = coins; p.health = health; });
        return g;
    }

    /// <summary>
    /// Solid blocks get a length × 1 box collider and pits get none, which is how Host's State
    /// tells pits apart.
    /// </summary>
    static GameObject Block(string name, float length, bool solid, int coins, int enemies, GameObject coin)
    {
        GameObject g = Engine.Prefab(name);
        g.layer = LayerMask.NameToLayer("Environment");
        if (solid) Add<BoxCollider2D>(g, b => b.size = new Vector2(length, 1));
        Add<GroundBlock>(g, b =>
        {
            b.length = length;
            // Enemy spawns sit 1.5 up, starting a quarter length in and one unit apart. For length
            // 8 and one enemy that is x = 2.
            b.enemySpawnLocations = Enumerable.Range(0, enemies).Select(i => Obj("EnemySpawn", g.transform, length / 4 + i, 1.5f).transform).ToList();
            b.spawns = new List<GroundInfo> { new GroundInfo {
                // Coin spawns sit 1.2 up at i − coins/2 with integer division: 3 coins give x −1,
                // 0, 1, and 2 coins give −1, 0.
                spawnPositions = Enumerable.Range(0, coins).Select(i => Obj("CoinSpawn", g.transform, i - coins / 2, 1.2f).transform).ToList(),
                possibleSpawnedItems = new List<GameObject> { coin } } };
        });
        return g;
    }

    static T Attack<T>(string name, Transform owner, float x, float radius) where T : MeleeAttack
    {
        // A child at x along the owner, with a sprite and a trigger collider that starts disabled.
        GameObject g = Obj(name, owner, x);
        Add<SpriteRenderer>(g, s => s.sprite = Blank(name));
        CircleCollider2D reach = Add<CircleCollider2D>(g, c => { c.isTrigger = true; c.radius = radius; c.enabled = false; });
        return Add<T>(g, a =>
        {
            // Defaults that callers change through Also: weaponLife 0.2 s and attackDelay 0.1 s.
            a.type = AbilityType.Other;
            a.weaponLife = 0.2f;
            a.attackDelay = 0.1f;
        });
    }

    static GameObject EnemyPrefab(string name, float hp, float speed, float floating, GameObject coin, GameObject heart, GameObject puff)
    {
        GameObject g = Engine.Prefab(name);
        g.layer = LayerMask.NameToLayer("Enemy");
        Add<SpriteRenderer>(g, s => s.sprite = Blank(name));
        Add<Rigidbody2D>(g);
        Add<CircleCollider2D>(g, c => c.radius = 0.4f);
        Add<Animator>(g);
        Add<AudioSource>(g);
        Add<StatusChecker>(g);
        Add<EffectActivator>(g, e => e.effects.Add(new GameObjectItem { name = "stun", item = Effect("StunStars", g.transform) }));
        Add<Enemy>(g, e =>
        {
            e.affinity = Affinity.Enemy;
            e.maxHp = hp;
            // Vertical speed 14 is given only to floating enemies. Ground enemies get 0.
            e.moveSpeed = new Vector2(speed, floating > 0 ? 14 : 0);
            e.maxFloating = floating;
            e.detectionRadius = 6;
            e.mainRange = 1.5f;
            e.subRange = 2.5f;
            e.isChasing = true;
            e.mainAttackName = "bite";
            // Ground enemies get an empty sub attack name. Floating ones use the "screech" child
            // built below.
            e.subAttackName = floating > 0 ? "screech" : "";
            e.groundPos = Obj("GroundPos", g.transform, 0, -0.4f).transform;
            e.flashOnDamage = true;
            e.deathTime = 0.3f;
            // The puff object passed in, the shock wave in Game, is this enemy's death effect.
            e.deathEffects.Add(puff);
            e.hurtSounds.Add(new AudioClip { name = "hurt" });
        });
        // The bite overrides the Attack defaults: every 1.5 s, 1 damage, 0.3 s life, knockback of
        // (−0.5, 0.5).
        Attack<MeleeAttack>("bite", g.transform, 0.5f, 0.8f).Also(a => { a.cooldown = 1.5f; a.damage = 1; a.weaponLife = 0.3f; a.hitForce = new Vector2(-0.5f, 0.5f); });
        // On being destroyed the enemy drops two coins, and DestructionReporter counts it as a
        // kill.
        Add<ItemDropper>(g, d => { d.droppedItem = coin; d.droppedAmount = 2; });
        Add<DestructionReporter>(g, r => r.isKill = true);
        if (floating > 0)
        {
            // The bat carries an egg: when the bat goes, the egg dies too and drops a heart.
            Attack<ExplosiveMeleeAttack>("screech", g.transform, 0, 2).Also(a =>
            {
                // The screech fires every 4 s and stuns for 1 s in a radius of 2.
                a.cooldown = 4;
                a.explosionForce = 1;
                // attackRadius is the trigger collider that Attack added to this same child.
                a.attackRadius = a.GetComponent<CircleCollider2D>();
                a.appliedStats.Add(new StatusInfo { effect = StatusEffect.Stun, duration = 1 });
            });
            // The egg is an enemy-side entity with no spawn invulnerability, 0.3 below the bat.
            Entity egg = Add<Entity>(Obj("Egg", g.transform, 0, -0.3f), e => { e.affinity = Affinity.Enemy; e.spawnInvulnerability = 0; });
            Add<ItemDropper>(egg.gameObject, d => d.droppedItem = heart);
            Add<LinkedDestruct>(g, l => l.other = egg);
        }
        else
        {
            // Only ground enemies get SelfDestruct.
            Add<SelfDestruct>(g);
        }
        return g;
    }

    static void Game()
    {
        // The shock wave prefab serves as the sub attack's use effect and, passed as puff, as the
        // enemies' death effect.
        GameObject coin = Pickup("Coin", 1, 0);
        GameObject heart = Pickup("Heart", 0, 1);
        GameObject shockWave = Engine.Prefab("ShockWave");
        Add<ShockWave>(shockWave, s => s.growthSpeed = 10);

        // The start ground spans y −1 to 0 and the hero's radius is 0.5, so at y 0.5 the hero
        // rests exactly on its top.
        GameObject hero = Obj("Hero", null, 0, 0.5f, "Player");
        Add<SpriteRenderer>(hero, s => s.sprite = Blank("hero"));
        Add<Rigidbody2D>(hero, b => b.mass = 0.25f);
        Add<CircleCollider2D>(hero, c => c.radius = 0.5f);
        Add<Animator>(hero);
        Add<AudioSource>(hero);
        Add<StatusChecker>(hero);
        Add<EffectActivator>(hero, e =>
        {
            e.effects.Add(new GameObjectItem { name = "stun", item = Effect("StunStars", hero.transform) });
            e.effects.Add(new GameObjectItem { name = "dodge", item = Effect("DodgeBlur", hero.transform) });
        });
        // Placed at the hero's lowest point (−0.5), and it counts only the Environment layer as
        // ground.
        GroundCheck ground = Add<GroundCheck>(Obj("GroundCheck", hero.transform, 0, -0.5f), g => g.groundLayers = new List<string> { "Environment" });
        MainCharacter main = Add<MainCharacter>(hero, m =>
        {
            m.affinity = Affinity.Player;
            m.maxHp = 5;
            m.maxEnergy = 5;
            m.moveSpeed = new Vector2(5, 0);
            m.alwaysMoving = true;
            m.groundCheck = ground;
            // GetAbility finds abilities by object name, so these names must match the children
            // built below: "mainAttack", "subAttack", "dodgeMove" and "jump".
            m.mainAttackName = "mainAttack";
            m.subAttackName = "subAttack";
            m.specialAttackName = "dodgeMove";
            m.moveSkillName = "jump";
            m.displayMessages = true;
            m.flashOnDamage = true;
            m.deathTime = 1;
            m.hurtSounds.Add(new AudioClip { name = "ouch" });
            m.footstepsSound = new AudioClip { name = "steps" };
        });
        // The bite does 1 damage, gainAmp 1, and knocks forward and up by (1, 1).
        Eat eat = Attack<Eat>("mainAttack", hero.transform, 0.6f, 0.4f).Also(a => { a.damage = 1; a.gainAmp = 1; a.hitForce = new Vector2(1, 1); });
        // A warm-up: the bite is one stronger for the first 20 seconds of a run.
        Add<MeleeAttackBuff>(eat.gameObject, b => { b.duration = 20; b.bonusDamage = 1; });
        // A ring of radius 1.5 every 2 s for 2 damage, costing 3 of the hero's 5 energy.
        Attack<ExplosiveMeleeAttack>("subAttack", hero.transform, 0, 1.5f).Also(a =>
        {
            a.cooldown = 2;
            a.damage = 2;
            a.energyCost = 3;
            a.explosionForce = 3;
            a.useEffect = shockWave;
            a.attackRadius = a.GetComponent<CircleCollider2D>();
        });
        GameObject jump = Obj("jump", hero.transform);
        Add<SpriteRenderer>(jump, s => s.sprite = Blank("jump"));
        // Two charged jumps under one "jump" object, each reset by the ground check.
        // AbilityCharges groups them, which allows two jumps before landing.
        List<Ability> jumps = new[] { "jump1", "jump2" }.Select(n => (Ability)Add<JumpAbility>(Obj(n, jump.transform), j =>
        {
            j.type = AbilityType.Movement;
            j.resetCondition = ground;
            j.charged = true;
            j.animTriggerName = "jump";
        })).ToList();
        Add<AbilityCharges>(jump, c => { c.type = AbilityType.Movement; c.abilites = jumps; });
        Add<DodgeMove>(Obj("dodgeMove", hero.transform), d =>
        {
            d.type = AbilityType.Movement;
            d.dashForce = new Vector2(1, 0);
            d.invTime = 0.5f;
            d.useCharEffect = "dodge";
            d.effectTime = 0.5f;
            d.animTriggerName = "dodge";
        });
        GameObject drop = Obj("dropMove", hero.transform);
        // The drop pushes down with (0, −3), and its reset condition needs 3 energy.
        Add<JumpAbility>(drop, j =>
        {
            j.type = AbilityType.Movement;
            j.jumpForce = new Vector2(0, -3);
            j.resetCondition = Add<EnergyAmountCondition>(drop, c => c.energyAmount = 3);
            j.animTriggerName = "drop";
        });
        // Adds the body part renderers and trails under the hero.
        Figure(hero);
        // Rage amps of 0.5 and, when low, 0.25.
        Add<Rage>(hero, r => { r.rageAmp = 0.5f; r.rageAmpLow = 0.25f; });
        Add<ForceTransform>(hero, f => { f.forceZ = true; f.forceAngle = true; });

        // The manager tracks and holds the hero, and heartSpawn is 60.
        Add<RunnerGameManager>(Obj("GameManager"), g => { g.heartSpawn = 60; g.trackerPosition = hero.transform; g.hero = main; });
        // Slime: 1 hp, speed 2, not floating. Bat: 1 hp, speed 3, floating 2.5.
        GameObject slime = EnemyPrefab("Slime", 1, 2, 0, coin, heart, shockWave);
        GameObject bat = EnemyPrefab("Bat", 1, 3, 2.5f, coin, heart, shockWave);
        Add<RunnerEnemySpawner>(Obj("EnemySpawner"), s =>
        {
            // Slimes (up to 3) are unlocked from the start by distance −1, and a single bat from
            // distance 40.
            s.enemies = new List<EnemyInfo> {
                new EnemyInfo { enemy = slime, unlockDistance = -1, number = 3 },
                new EnemyInfo { enemy = bat, unlockDistance = 40, number = 1 } };
            s.enemyTransform = Obj("Enemies").transform;
        });
        Add<RunnerHeartSpawner>(Obj("HeartSpawner"), h => { h.spawnedItem = heart; h.y = 1; });
        // 20 wide and centred at 0, so it ends at x 10, where the ground spawner starts.
        Add<BoxCollider2D>(Obj("StartGround", null, 0, -0.5f, "Environment"), b => b.size = new Vector2(20, 1));
        // Each of Plain and Guarded appears twice among the five entries, and Pit once.
        Add<RunnerGroundSpawner>(Obj("GroundSpawner", null, 10, -0.5f), g => g.blocks = new List<GameObject> {
            Block("Plain", 8, true, 3, 0, coin), Block("Guarded", 8, true, 2, 1, coin),
            Block("Plain", 8, true, 3, 0, coin), Block("Guarded", 8, true, 2, 1, coin), Block("Pit", 3, false, 0, 0, coin) });
        GameObject camera = Obj("Main Camera", null, 3, 0);
        // The camera stays 3 ahead of the hero, never moves back, and sits at z −10.
        Add<CameraFollow>(camera, c => { c.target = hero.transform; c.offset = new Vector3(3, 0, -10); c.dontGoBack = true; });
        // A trigger 60 wide and 10 below the camera, moving with it.
        GameObject remover = Obj("GarbageRemover", camera.transform, 0, -10);
        Add<BoxCollider2D>(remover, b => { b.isTrigger = true; b.size = new Vector2(60, 2); });
        Add<GarbageRemover>(remover);
        // The bank has no parent.
        Bank(null);

        Transform canvas = Obj("Canvas", rect: true).transform;
        Background(canvas);
        Messages(canvas);
        GameObject hpIcon = Engine.Prefab("HpIcon", typeof(RectTransform));
        Add<Image>(hpIcon, i => i.sprite = Blank("heart"));
        ((RectTransform)hpIcon.transform).sizeDelta = new Vector2(32, 32);
        GameObject hud = Obj("HUD", canvas, rect: true);
        // The HUD shows hp as icons and energy as a fill.
        Add<StatusDisplayManager>(hud, s =>
        {
            s.hp = Add<BarDisplay>(Obj("HpBar", hud.transform, rect: true), b =>
            {
                b.objectDisplay = true;
                b.displayItem = hpIcon;
                b.displayContainer = (RectTransform)b.transform;
            });
            s.energy = Add<BarDisplay>(Obj("EnergyBar", hud.transform, rect: true), b =>
            {
                b.fillDisplay = true;
                b.fillItem = Add<Image>(Obj("Fill", b.transform, rect: true));
            });
            // Each control button gets an icon image and a cooldown cover image.
            ControlButton Button(string name)
            {
                GameObject g = Obj(name, hud.transform, rect: true);
                return Add<ControlButton>(g, c =>
                {
                    c.abilityIcon = Add<Image>(g);
                    c.cdCover = Add<Image>(Obj("Cover", g.transform, rect: true));
                });
            }
            s.main = Button("AttackButton");
            s.sub = Button("SubButton");
            s.special = Button("SpecialButton");
            s.jump = Button("JumpButton");
            // The game-over and rate panels hang from the canvas, not the HUD, and start hidden.
            s.gameOverPanel = Panel("GameOver", canvas);
            Transform over = s.gameOverPanel.transform;
            s.killsText = Label("Kills", over);
            s.distanceText = Label("Distance", over);
            s.coinsText = Label("Coins", over);
            s.recordText = Label("Record", over);
            s.ratePanel = Panel("RateUs", canvas);
        });
        // The pause panel is kept in the static field so Host can show it and check it.
        pause = Panel("Pause", canvas);
        GameObject hint = Obj("Hint", canvas, rect: true);
        Label("HintText", hint.transform).text = "Tap jump to leap the pits";
        // The hint stays fully visible for 3 s, then fades over 1 s through its CanvasGroup.
        Add<Dissapearer>(hint, d => { d.dissapearingTargets.Add(Add<CanvasGroup>(hint)); d.notDissapearTime = 3; d.fadeAwayTime = 1; });
    }

    // ---- Shop ----

    static void Shop()
    {
        // The shop builds its own bank and messages, but no background.
        Transform canvas = Obj("Canvas", rect: true).transform;
        Bank(null);
        Messages(canvas);
        ShopItem Item(ItemType type, string name, char code, int price, string desc)
        {
            GameObject g = Obj(name, canvas, rect: true);
            return Add<ShopItem>(g, i =>
            {
                i.type = type;
                i.itemName = name;
                i.itemCode = code;
                i.price = price;
                i.itemDesc = desc;
                i.itemImage = Add<Image>(g, im => im.sprite = Blank(name));
                i.statusText = Label("Status", g.transform);
                i.levelText = Label("Level", g.transform);
                i.priceText = Label("Price", g.transform);
                // The button's interactable flag is what Host's "upgrade" tap checks for the
                // limit.
                i.button = Add<Button>(g);
            });
        }
        // The list order is the index used by Host's "item N": 0 is Red Suit (S, free), 1 is Black
        // Suit (B, 5000), and 2–7 are the upgrades.
        List<ShopItem> items = new List<ShopItem> {
            Item(ItemType.Costume, "Red Suit", 'S', 0, "The suit every hero starts in."),
            Item(ItemType.Costume, "Black Suit", 'B', 5000, "A stealthy black suit.") };
        // Upgrade items get a blank code and price 0, and each is named after its upgrade so Host
        // can find it by name.
        items.AddRange(Upgrades.Select(u => Item(ItemType.Number, u, ' ', 0, "Upgrade " + u + " by one level.")));
        GameObject blackout = Obj("Details", canvas, rect: true);
        // Starts hidden. Host treats it as open when it is active and its buy button is
        // interactable.
        blackout.SetActive(false);
        Add<RunnerShopManager>(Obj("ShopManager"), s =>
        {
            s.items = items;
            s.blackout = blackout;
            s.title = Label("Title", blackout.transform);
            s.desc = Label("Description", blackout.transform);
            s.price = Label("Price", blackout.transform);
            s.coinImage = Add<Image>(Obj("CoinIcon", blackout.transform, rect: true));
            s.itemImage = Add<Image>(Obj("ItemImage", blackout.transform, rect: true));
            s.buyButton = Add<Button>(Obj("BuyButton", blackout.transform, rect: true));
            // The suit preview is a Figure with its own Animator, separate from the game's hero.
            s.heroDisplay = Figure(Obj("HeroPreview", canvas));
            s.anim = Add<Animator>(s.heroDisplay.gameObject);
            s.boughtStuf = Obj("BuyFullGame", canvas, rect: true);
            s.moneyText = Label("Money", canvas);
            s.iap = Add<IAP>(Obj("IAP"));
        });
    }

    /// <summary>
    /// Runs setup on the object and returns the same object, so field changes can follow a call
    /// like Attack&lt;T&gt;(...) in one expression.
    /// </summary>
    static T Also<T>(this T target, Action<T> setup)
    {
        setup(target);
        return target;
    }
}
