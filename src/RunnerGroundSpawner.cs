using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays random ground blocks end to end ahead of the tracker, fills their enemy spawn locations and
/// removes blocks left behind.
/// </summary>
public class RunnerGroundSpawner : MonoBehaviour
{
    [Header("Blocks")]
    public List<GameObject> blocks;

    [Header("Stats")]
    public float spawnAhead = 20.0f;
    public float removeBehind = 10.0f;

    // Left edge of the next block; the first one starts at this object's x.
    private float nextEdge;
    private List<GroundBlock> spawned = new List<GroundBlock>();

    public static RunnerGroundSpawner instance;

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
        nextEdge = transform.position.x;
    }

    void Update()
    {
        float trackerX = RunnerGameManager.instance.trackerPosition.position.x;

        while (blocks.Count > 0 && nextEdge < trackerX + spawnAhead)
        {
            GameObject prefab = blocks[Random.Range(0, blocks.Count)];
            // Blocks have their pivot at the centre.
            float length = prefab.GetComponent<GroundBlock>().length;
            if (length <= 0)
            {
                // A block without length would never move the edge on.
                Debug.LogError("Ground block " + prefab.name + " has no length!");
                break;
            }
            GameObject clone = Instantiate(prefab, new Vector3(nextEdge + length / 2, transform.position.y), Quaternion.identity);
            GroundBlock block = clone.GetComponent<GroundBlock>();
            nextEdge += length;
            spawned.Add(block);

            // The clone's own locations, so enemies stand on the new block.
            foreach (Transform t in block.enemySpawnLocations)
            {
                RunnerEnemySpawner.instance.SpawnRandomEnemy(t.position);
            }
        }

        // Blocks already destroyed elsewhere are dropped from the list too.
        spawned.RemoveAll(b =>
        {
            if (b == null)
            {
                return true;
            }
            if (b.transform.position.x + b.length / 2 < trackerX - removeBehind)
            {
                Destroy(b.gameObject);
                return true;
            }
            return false;
        });
    }
}
