/*
 * On start, fills each static spawn position of every GroundInfo with one random pick from that
 * entry's possibleSpawnedItems. Each pick is parented to this block, so it moves and is destroyed
 * with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GroundBlock : MonoBehaviour{
	[Header("Dynamic Spawns")]
	public List<Transform> enemySpawnLocations;
	[Header("Static Spawns")]
	public List<GroundInfo> spawns;

	[Header("Stats")]
	public float length = 4.0f;

	// Start is called before the first frame update
	void Start(){
		
		if(spawns != null){
            foreach (GroundInfo g in spawns){
				
				foreach(Transform t in g.spawnPositions){
					Instantiate(g.possibleSpawnedItems[Random.Range(0,g.possibleSpawnedItems.Count)], t.position, Quaternion.identity, transform);
				}

            }
		}	

	}

}
