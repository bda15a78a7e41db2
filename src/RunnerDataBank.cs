using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the suit sprites, each named body part + key (for example "Head" + "SMax" = "HeadSMax"),
/// and hands price lookups on to RunnerDataKeeper.
/// </summary>
public class RunnerDataBank : MonoBehaviour
{
    [Header("Sprites")]
    public List<Sprite> pictures;

    public static RunnerDataBank instance;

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

    //Returns the sprite for a body part and key (suit char + Normal, Plus or Max), null when missing
    public Sprite GetPicture(string part, string key)
    {
        string spriteName = part + key;
        Sprite picture = pictures.Find(p => p != null && p.name == spriteName);
        if (picture == null)
        {
            Debug.LogWarning("No picture named " + spriteName);
        }
        return picture;
    }

    //The price rule lives in RunnerDataKeeper; -1 means the level is maxed
    public int GetPrice(string itemName, int level)
    {
        return RunnerDataKeeper.instance.GetLevelPrice(itemName);
    }
}
