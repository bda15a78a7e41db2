using UnityEngine;
using UnityEngine.SceneManagement;

//Game manager for the runner. Has stats such as kills, damage taken and coins gathered
//Also transmits information to Game Over screen and tracks the distance ran
public class RunnerGameManager : MonoBehaviour
{
    //Stats and things to look at:
    [Header("Stats")]
    public float distanceRan;
    public int kills;
    public int coins;
    public float destruction;

    public float heartSpawn;
    /// <summary>
    /// Distance is summed from per-frame x deltas, so moving backwards lowers distanceRan.
    /// </summary>
    private float lastPosition;
    private float lastHeart;

    [Header("Components")]
    public Transform trackerPosition;
    public MainCharacter hero;

    public static RunnerGameManager instance;

    //Singleton configurations
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Base setup
    void Start()
    {
        lastPosition = trackerPosition.position.x;
        CharacterSetup();
    }

    //Since the hero can bypass it (via shielding) it is communicated when he hits an enemy
    public void ReportDamage(float hp, bool kill)
    {
        destruction += hp;
        if (kill)
        {
            kills++;
        }
    }

    //Coin pickups
    public void AddCoins(int amount)
    {
        coins += amount;
    }

    //Increases the distance ran, no big deal
    void Update()
    {
        distanceRan += trackerPosition.position.x - lastPosition;
        lastPosition = trackerPosition.position.x;

        // lastHeart moves by a fixed heartSpawn step, so at most one heart spawns per frame. A
        // large jump catches up over the following frames.
        if (distanceRan > lastHeart + heartSpawn)
        {
            RunnerHeartSpawner.instance.SpawnHeart(trackerPosition.position.x);
            lastHeart = lastHeart + heartSpawn;
        }
    }

    //Pause/Unpause by setting Time.timeScale to 0 and back to 1
    public void PauseGame(bool isPaused)
    {
        if (isPaused)
        {
            // A timeScale of 0 freezes Update-driven movement that scales by deltaTime, but Update
            // itself still runs.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    //A function on hero's death.
    //Actually makes some sense in its current setting (key functionality in ads)
    public void GameOver()
    {
        //Doubles the coins earned if the purchase has been made. Does it before records are checked, but only show the "doubled" information
        if(RunnerDataKeeper.instance.purchased)
        {
            // Doubling happens first, so the record, totals and currency all use the doubled
            // amount.
            coins = coins * 2;
        }
        //Shows the results in the Game Over menu
        StatusDisplayManager.instance.ShowGameOver(kills, RunnerDataKeeper.instance.SetHigh("Distance", distanceRan * 100), distanceRan, coins);

        //Depreciated data tracking as the high records are checked in the menu itself.
        RunnerDataKeeper.instance.SetHigh("Distance", distanceRan * 100);
        RunnerDataKeeper.instance.SetHigh("Coins", coins);
        RunnerDataKeeper.instance.SetHigh("Kills", kills);

        //Records the information for all of the stats accumulated for the game
        RunnerDataKeeper.instance.AddHigh("TotalDistance", distanceRan * 100);
        RunnerDataKeeper.instance.AddHigh("TotalCoins", coins);
        RunnerDataKeeper.instance.AddHigh("TotalKills", kills);
        RunnerDataKeeper.instance.AddHigh("Runs", 1);

        //Here comes the "interesting" part (aka earning the ingame currency)
        RunnerDataKeeper.instance.AddCurrency("SpiderCoins", coins);

        //Shows the ad if the corect function is utilized "rate us" if correct condition is met
        if (RunnerDataKeeper.instance.AddGame())
        {
            StatusDisplayManager.instance.ShowRate();
        }

        //Ad set, shows the interstitial and the banner after the Game Over.
        AdsManager.instance.ShowInterstitial();
        AdsManager.instance.ShowBanner();
    }

    //Loads scenes; Game, MainMenu and Shop are the 3 in total.
    public void Restart()
    {
        SceneShifter.instance.LoadScene("Game");
        AdsManager.instance.HideBanner();
    }

    public void MainMenu()
    {
        SceneShifter.instance.LoadScene("MainMenu");
        AdsManager.instance.HideBanner();
    }

    public void Shop()
    {
        SceneShifter.instance.LoadScene("Shop");
        AdsManager.instance.HideBanner();
    }

    //A callback function if the game is paused to exit.
    public void QuitGame()
    {
        // hp is set to 0 first so Die runs from a zero-health state.
        hero.hp = 0;
        hero.Die();
    }

    //Not sure, why this function is here, it can be just placed inside OnEnable/Start, but works fine.
    //The function requests information from the character customiser and assignes the correct sprites based off what suit the hero ataches
    //Also assigns the correct stats
    public void CharacterSetup()
    {
        Customizer cus = hero.GetComponent<Customizer>();

        // Throws if "Suit" or any upgrade key below is missing from the loaded data. The suit char
        // is prefixed to tier names, for example 'S' gives "SMax".
        char eq = RunnerDataKeeper.instance.eqItemsD["Suit"].data;

        if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 1)
        {
            // Every part uses tier Normal at level 0 and Plus at level 1 or higher. Max starts at
            // 5 for most parts, at 4 for Reload and at 2 for Jump, and only Max turns trails on.
            if (RunnerDataKeeper.instance.levelUpD["Dodge"].data >= 5)
            {
                cus.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", eq + "Max"));
                cus.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", eq + "Max"));
                cus.ActivateTrails("Head", eq);
            }
            else
            {
                cus.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", eq + "Plus"));
                cus.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", eq + "Plus"));
            }
        }
        else
        {
            cus.ChangeSprite("Head", RunnerDataBank.instance.GetPicture("Head", eq + "Normal"));
            cus.ChangeSprite("Neck", RunnerDataBank.instance.GetPicture("Neck", eq + "Normal"));
        }

        if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Health"].data >= 5)
            {
                cus.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", eq + "Max"));
                cus.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", eq + "Max"));
                cus.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", eq + "Max"));
                cus.ActivateTrails("Body", eq);
            }
            else
            {
                cus.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", eq + "Plus"));
                cus.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", eq + "Plus"));
                cus.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", eq + "Plus"));
            }
        }
        else
        {
            cus.ChangeSprite("UpperBody", RunnerDataBank.instance.GetPicture("UpperBody", eq + "Normal"));
            cus.ChangeSprite("ShoulderR", RunnerDataBank.instance.GetPicture("ShoulderR", eq + "Normal"));
            cus.ChangeSprite("ShoulderL", RunnerDataBank.instance.GetPicture("ShoulderL", eq + "Normal"));
        }

        if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Reload"].data >= 4)
            {
                cus.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", eq + "Max"));
            }
            else
            {
                cus.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", eq + "Plus"));
            }
        }
        else
        {
            cus.ChangeSprite("LowerBody", RunnerDataBank.instance.GetPicture("LowerBody", eq + "Normal"));
        }

        if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Capacity"].data >= 5)
            {
                cus.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", eq + "Max"));
                cus.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", eq + "Max"));
                cus.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", eq + "Max"));
                cus.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", eq + "Max"));
                cus.ActivateTrails("Arms", eq);
            }
            else
            {
                cus.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", eq + "Plus"));
                cus.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", eq + "Plus"));
                cus.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", eq + "Plus"));
                cus.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", eq + "Plus"));
            }
        }
        else
        {
            cus.ChangeSprite("ArmR", RunnerDataBank.instance.GetPicture("ArmR", eq + "Normal"));
            cus.ChangeSprite("HandR", RunnerDataBank.instance.GetPicture("HandR", eq + "Normal"));
            cus.ChangeSprite("ArmL", RunnerDataBank.instance.GetPicture("ArmL", eq + "Normal"));
            cus.ChangeSprite("HandL", RunnerDataBank.instance.GetPicture("HandL", eq + "Normal"));
        }

        if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 1)
        {
            if (RunnerDataKeeper.instance.levelUpD["Jump"].data >= 2)
            {
                cus.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", eq + "Max"));
                cus.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", eq + "Max"));
                cus.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", eq + "Max"));
                cus.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", eq + "Max"));
                cus.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", eq + "Max"));
                cus.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", eq + "Max"));
                cus.ActivateTrails("Legs", eq);
            }
            else
            {
                cus.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", eq + "Plus"));
                cus.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", eq + "Plus"));
                cus.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", eq + "Plus"));
                cus.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", eq + "Plus"));
                cus.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", eq + "Plus"));
                cus.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", eq + "Plus"));
            }
        }
        else
        {
            cus.ChangeSprite("ThighR", RunnerDataBank.instance.GetPicture("ThighR", eq + "Normal"));
            cus.ChangeSprite("LegR", RunnerDataBank.instance.GetPicture("LegR", eq + "Normal"));
            cus.ChangeSprite("FootR", RunnerDataBank.instance.GetPicture("FootR", eq + "Normal"));
            cus.ChangeSprite("ThighL", RunnerDataBank.instance.GetPicture("ThighL", eq + "Normal"));
            cus.ChangeSprite("LegL", RunnerDataBank.instance.GetPicture("LegL", eq + "Normal"));
            cus.ChangeSprite("FootL", RunnerDataBank.instance.GetPicture("FootL", eq + "Normal"));
        }

        cus.ChangeTrails(eq);

        float health = 5 + RunnerDataKeeper.instance.levelUpD["Health"].data;
        // Each Dodge level cuts 0.5 from a base of 3, so level 6 reaches 0. Reload loses 1 per
        // level from 5.
        float dodge = 3 - RunnerDataKeeper.instance.levelUpD["Dodge"].data * 0.5f;
        float jump = 2 + RunnerDataKeeper.instance.levelUpD["Jump"].data;
        float capacity = 5 + RunnerDataKeeper.instance.levelUpD["Capacity"].data;
        // Range gains 0.2 per level, so level 3 gives 1.0.
        float range = 0.4f + RunnerDataKeeper.instance.levelUpD["Range"].data * 0.2f;
        float reload = 5 - RunnerDataKeeper.instance.levelUpD["Reload"].data;
        cus.SetChar(health, capacity, dodge, jump, reload, range);

        StatusDisplayManager.instance.Setup();
    }
}
