/*
 * Places a copy of the heart prefab at a requested x and the fixed height y, through one shared
 * instance.
 */
using UnityEngine;

public class RunnerHeartSpawner : MonoBehaviour
{
    public GameObject spawnedItem;
    public float y;

    public static RunnerHeartSpawner instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Any later copy removes itself, so the first one stays the instance.
            Destroy(gameObject);
        }
    }

    public void SpawnHeart(float x)
    {
        Instantiate(spawnedItem, new Vector3(x, y), Quaternion.identity);
    }
}
