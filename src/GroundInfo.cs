/*
 * Holds a list of spawn transforms and a list of spawnable GameObjects.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class GroundInfo
{

    public List<Transform> spawnPositions; //those are recommendations
    public List<GameObject> possibleSpawnedItems;
}
