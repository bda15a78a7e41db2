using UnityEngine;

/// <summary>
/// One entry of RunnerEnemySpawner's list: the prefab, the distance window it spawns in and its
/// weight in the pool.
/// </summary>
[System.Serializable]
public class EnemyInfo
{
    public GameObject enemy;
    public float unlockDistance;
    // -1 means the enemy never drops out.
    public float endDistance = -1;
    public int number = 1;
}
