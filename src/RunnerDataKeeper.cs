using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps persistent progress in the inspector lists and mirrors each entry into a dictionary keyed
/// by name. Every entry name doubles as its PlayerPrefs key, so names must be unique across all
/// five lists.
/// </summary>
public class RunnerDataKeeper : MonoBehaviour
{
    //Variables for exporting in a easy to read way
    [Header("Shop Data")]
    public List<CharSetDataInfo> purchasedItemSets;
    public List<CharDataInfo> equippedItems;
    public List<IntDataInfo> levelUpgrades;

    [Header("Money")]
    public List<IntDataInfo> currencies;

    [Header("Game Stats")]
    public List<IntDataInfo> highs;

    public int gamesPlayed;
    public int rated;

    public bool purchased;

    //dictionaries for easier data manipulation
    public Dictionary<string, CharSetDataInfo> eqSetD = new Dictionary<string, CharSetDataInfo>();
    public Dictionary<string, CharDataInfo> eqItemsD = new Dictionary<string, CharDataInfo>();
    public Dictionary<string, IntDataInfo> levelUpD = new Dictionary<string, IntDataInfo>();
    public Dictionary<string, IntDataInfo> curD = new Dictionary<string, IntDataInfo>();
    public Dictionary<string, IntDataInfo> highD = new Dictionary<string, IntDataInfo>();

    public static RunnerDataKeeper instance;

    //On awake make it a singleton
    private void Awake()
    {
        // Only the first keeper survives scene loads. Later copies destroy themselves before
        // loading, so the dictionaries are filled exactly once.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Load must come before DictionarySetup so the dictionaries hold the already loaded
            // objects. They share references with the lists, so later list edits show through the
            // dictionaries.
            LoadData();
            DictionarySetup();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    //Fills the current info in the dictionaries (because afterwards the Lists do not save in inspector in runtime)
    public void DictionarySetup()
    {
        // Dictionary.Add throws on a repeated name, so a duplicate within one list stops setup
        // partway.
        foreach (var set in purchasedItemSets)
        {
            eqSetD.Add(set.name, set);
        }

        foreach (var set in equippedItems)
        {
            eqItemsD.Add(set.name, set);
        }

        foreach (var set in levelUpgrades)
        {
            levelUpD.Add(set.name, set);
        }

        foreach (var set in currencies)
        {
            curD.Add(set.name, set);
        }

        foreach (var set in highs)
        {
            highD.Add(set.name, set);
        }
    }

    //Sets a new high in the damage/stuff that are considered "personal records"
    public bool SetHigh(string highName, float newHigh)
    {
        // Find returns null when no entry has this name, and the comparison then throws. Fractions
        // are dropped before comparing, as on store, so 12.9 does not beat a record of 12.
        IntDataInfo data = highs.Find(f => f.name == highName);
        if ((int)newHigh > data.data)
        {
            data.data = (int)newHigh;
            SaveData();
            return true;
        }
        return false;
    }

    //Adds more damage to specific stats that won't count as records, but will serve as a way to track stats
    public void AddHigh(string highName, float addedHigh)
    {
        IntDataInfo data = highs.Find(f => f.name == highName);
        // Truncation happens per call, so adding 0.6 ten times adds nothing.
        data.data += (int)addedHigh;
        SaveData();
    }

    //Fairly self-explanatory: unlocks specific items in the shop (Suits in this specific case)
    public void UnlockItem(string itemSet, string itemName, char itemCode)
    {
        CharSetDataInfo data = purchasedItemSets.Find(f => f.name == itemSet);
        // The suit set is stored as a char array with one char per unlocked suit. Adding a code
        // that is already present is a no-op with no save.
        List<char> unlocked = new List<char>(data.data);
        if (unlocked.Contains(itemCode))
        {
            Debug.Log("Already unlocked!");
            return;
        }
        unlocked.Add(itemCode);
        data.data = unlocked.ToArray();
        SaveData();
    }

    //Upgrades a level by +1 inside of the shop
    public void UpgradeLevel(string levelName, int upgradeNumber)
    {
        IntDataInfo data = levelUpgrades.Find(f => f.name == levelName);
        // The check is made before adding, so an upgradeNumber above 1 can push the level past
        // dataLimit. Saving happens even when nothing changed.
        if (data.data < data.dataLimit)
        {
            data.data += upgradeNumber;
        }
        SaveData();
    }

    //The get function for getting the prices in the shop for upgrading a level
    public int GetLevelPrice(string levelName)
    {
        IntDataInfo data = levelUpgrades.Find(f => f.name == levelName);
        // -1 signals that the level is already maxed, so callers must check for it before
        // charging.
        if (data.data >= data.dataLimit)
        {
            return -1;
        }
        else
        {
            // The price grows with the square of the next level. Level 0 costs 100, level 2 costs
            // 900 and level 4 costs 2500.
            return (data.data + 1) * (data.data + 1) * 100;
        }
    }

    //Adding currency when Coins have been picked up inside of the game
    public void AddCurrency(string currencyName, int amount)
    {
        IntDataInfo data = currencies.Find(f => f.name == currencyName);
        data.data += amount;
        SaveData();
    }

    //Remove currency when purchasing a certail upgrade
    public bool UseCurrency(string currencyName, int amount)
    {
        IntDataInfo data = currencies.Find(f => f.name == currencyName);
        // A balance equal to the price is enough, and the balance never goes negative through this
        // path.
        if (data.data >= amount)
        {
            data.data -= amount;
            SaveData();
            return true;
        }
        return false;
    }

    //Function that ADDs gamesPlayed and then returns a bool that checks if it is time to show the Ad for asking for a rating
    public bool AddGame()
    {
        gamesPlayed++;
        // rated is set to 1 the first time the fifth game is reached, so the rating prompt fires
        // once per install.
        if (gamesPlayed >= 5 && rated == 0)
        {
            rated = 1;
            SaveData();
            return true;
        }
        SaveData();
        return false;
    }

    //Loads the PlayerPrefs data into game data, using the current values of the inspector lists as defaults
    public void LoadData()
    {
        gamesPlayed = PlayerPrefs.GetInt("games", 0);
        rated = PlayerPrefs.GetInt("rated", 0);
        // purchased is stored as an int because PlayerPrefs has no bool type, with 1 meaning true.
        purchased = PlayerPrefs.GetInt("purchased", 0) == 1 ? true : false;

        foreach (var data in highs)
        {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }

        foreach (var data in currencies)
        {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }

        foreach (var data in levelUpgrades)
        {
            data.data = PlayerPrefs.GetInt(data.name, data.data);
        }

        foreach (var data in equippedItems)
        {
            // Only the first char of the stored string is used. An empty stored string makes
            // indexing the array throw.
            data.data = PlayerPrefs.GetString(data.name, data.data.ToString()).ToCharArray()[0];
        }

        foreach (var data in purchasedItemSets)
        {
            // The inspector value is the default when no key exists, so a fresh install starts
            // with the designer-set unlocks.
            data.data = PlayerPrefs.GetString(data.name, new string(data.data)).ToCharArray();
        }
    }

    //Saves the game data into PlayerPrefs, again using the inspector lists instead of dictionary as it is the only way to acces the informaiton at runtime (Unity demands)
    public void SaveData()
    {
        PlayerPrefs.SetInt("games", gamesPlayed);
        PlayerPrefs.SetInt("rated", rated);
        PlayerPrefs.SetInt("purchased", purchased ? 1 : 0);

        foreach (var data in highs)
        {
            PlayerPrefs.SetInt(data.name, data.data);
        }

        foreach (var data in currencies)
        {
            PlayerPrefs.SetInt(data.name, data.data);
        }

        foreach (var data in levelUpgrades)
        {
            PlayerPrefs.SetInt(data.name, data.data);
        }

        foreach (var data in equippedItems)
        {
            PlayerPrefs.SetString(data.name, data.data.ToString());
        }

        foreach (var data in purchasedItemSets)
        {
            PlayerPrefs.SetString(data.name, new string(data.data));
        }
        // Flushing on every change costs disk writes but keeps progress if the app is killed.
        PlayerPrefs.Save();
    }

    //Ensures that data is stored in correct locations by reporting duplicate keys
    public void ValidateData()
    {
        // One shared name list covers every list, because all the entries share a single
        // PlayerPrefs key space. Duplicates are only logged, not removed.
        List<string> names = new List<string>();
        foreach (var list in purchasedItemSets)
        {
            if (names.Contains(list.name))
            {
                Debug.LogError("Duplicate key found!!!");
                continue;
            }
            else
            {
                names.Add(list.name);
            }
        }
        foreach (var list in equippedItems)
        {
            if (names.Contains(list.name))
            {
                Debug.LogError("Duplicate key found!!!");
                continue;
            }
            else
            {
                names.Add(list.name);
            }
        }
        foreach (var list in levelUpgrades)
        {
            if (names.Contains(list.name))
            {
                Debug.LogError("Duplicate key found!!!");
                continue;
            }
            else
            {
                names.Add(list.name);
            }
        }
        foreach (var list in highs)
        {
            if (names.Contains(list.name))
            {
                Debug.LogError("Duplicate key found!!!");
                continue;
            }
            else
            {
                names.Add(list.name);
            }
        }
        foreach (var list in currencies)
        {
            if (names.Contains(list.name))
            {
                Debug.LogError("Duplicate key found!!!");
                continue;
            }
            else
            {
                names.Add(list.name);
            }
        }
    }

    //Wipes all player progress but doesn't restore the original data
    public void WipeData()
    {
        // DeleteAll also removes keys not owned by this class. LoadData then falls back to the
        // current in-memory values, so the numbers are zeroed first; suits keep what is in memory.
        PlayerPrefs.DeleteAll();
        highs.ForEach(f => f.data = 0);
        currencies.ForEach(f => f.data = 0);
        levelUpgrades.ForEach(f => f.data = 0);
        LoadData();
    }

    //Used for adding the IAP
    public void BuyGame()
    {
        // The purchase also unlocks suit 'B' alongside the ad-free flag.
        UnlockItem("Suits", "", 'B');
        purchased = true;
        SaveData();
    }
}
