using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out enemies without replacement from a pool weighted by each entry's count. When the pool
/// runs dry it is refilled for the current distance.
/// </summary>
public class RunnerEnemySpawner : MonoBehaviour
{
    //This is a workaround the System.serializable and structs failing to display in inspector
    public List<EnemyInfo> enemies;

    //Spawning pool
    private List<GameObject> spawningPool = new List<GameObject>();
    public List<GameObject> enhancements;

    public Transform enemyTransform;

    public static RunnerEnemySpawner instance;

    //Make this a singleton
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

    //Build up basic pool so the fights start off appropriately
    private void Start()
    {       
        // This runs in Start, not Awake, because it reads RunnerGameManager.instance, which has to
        // be assigned by its own Awake first.
        BuildPool();
    }

    //This does exactly, what it says, spawns random enemy 
    public void SpawnRandomEnemy(Vector2 location)
    {
        if (spawningPool.Count > 0)
        {
            //Get random enemy from the pool
            int i = Random.Range(0, spawningPool.Count);
            Instantiate(spawningPool[i], location, Quaternion.identity, enemyTransform);
            // Removing the spawned prefab means each pooled copy is used once per refill.
            spawningPool.RemoveAt(i);
        }
        else
        {
            //Rebuild the pool if all of the enemies are dead/none were in the pool
            BuildPool();

            //It there are still no enemies in the pool - don't spawn anything
            if (spawningPool.Count < 1)
            {
                return;
            }

            //If not - same fuction as above
            int i = Random.Range(0, spawningPool.Count);
            Instantiate(spawningPool[i], location, Quaternion.identity, enemyTransform);
            spawningPool.RemoveAt(i);
        }
    }

    //Builds the spawning pool, depending on the distance ran by the player
    private void BuildPool()
    {
        foreach (var enemy in enemies)
        {
            // Both bounds are strict: an enemy appears only when distance is above unlockDistance
            // and below endDistance. An endDistance of -1 means it never drops out.
            if (RunnerGameManager.instance.distanceRan > enemy.unlockDistance)
            {
                if (RunnerGameManager.instance.distanceRan < enemy.endDistance || enemy.endDistance == -1)
                {
                    // number sets the weight. An entry with number 3 is three times as likely as
                    // one with 1 within a refill.
                    for (int i = 0; i < enemy.number; i++)
                    {
                        spawningPool.Add(enemy.enemy);
                    }
                }
            }
        }
    }
}
