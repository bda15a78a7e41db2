/*
 * In Start, subscribes to the parent Entity's OnDeath. When the Entity dies, it rolls against
 * dropChance and spawns items at this position with a random z rotation. allDrop spawns all of
 * droppedItems per round, randomDrops one random entry per round, and otherwise droppedItem is
 * spawned, for droppedAmount rounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDropper : MonoBehaviour
{
    [Header("Dropped Items")]
    [Tooltip("Drops ALL items in Dropped Items, Dropped Amount times")]
    public bool allDrop;
    [Tooltip("Drops Dropped Amount number of items chosen randomly from Dropped Items")]
    public bool randomDrops;
    public GameObject droppedItem;
    public List<GameObject> droppedItems;

    [Header("Stats")]
    public bool explosiveDrop;
    public float explosiveForce;

    [Header("Item Drop Numbers")]
    [Tooltip("Chance of any items dropping at all")]
    public float dropChance = 100.0f;
    public float droppedAmount = 1.0f;

    // Start is called before the first frame update
    void Start()
    {

        // Without an Entity above it, the dropper never subscribes and so never drops.
        if (GetComponentInParent<Entity>() == null){
            Debug.LogWarning("Item dropper not attached to Entity!");
            return;
        }

        GetComponentInParent<Entity>().OnDeath += DropItem;
        
    }

    /// <summary>
    /// Only the plain branch uses droppedItem, so SetItem changes what drops only when allDrop and
    /// randomDrops are both off.
    /// </summary>
    public void SetItem(float amount, GameObject item){
        droppedAmount = amount;
        droppedItem = item;
    }

    public void DropItem(){
        // Integer Random.Range gives 0 to 99, so dropChance 100 always drops and 30 drops on rolls
        // 0 to 30, which is 31 in 100.
        float chance = Random.Range(0, 100);

        if (chance <= dropChance){

            // A fractional droppedAmount rounds up: 2.5 runs at 2.5, 1.5 and 0.5, which is three
            // rounds. Zero or less drops nothing.
            for (float i = droppedAmount; i > 0; i--){
                // allDrop takes precedence when both flags are set.
                if(allDrop){
                    foreach(GameObject drp in droppedItems){
                        GameObject drop = Instantiate(drp, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                        if (explosiveDrop && drop.GetComponent<Rigidbody2D>() != null) {
                            // The drop was given a random rotation, so its transform.up, and with
                            // it the push, points in a random direction.
                            drop.GetComponent<Rigidbody2D>().AddForce(drop.transform.up * explosiveForce, ForceMode2D.Impulse);
                        }
                    }
                } else if (randomDrops){

                    GameObject drop = Instantiate(droppedItems[Random.Range(0, droppedItems.Count)], transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                    if (explosiveDrop && drop.GetComponent<Rigidbody2D>() != null) {
                        drop.GetComponent<Rigidbody2D>().AddForce(drop.transform.up * explosiveForce, ForceMode2D.Impulse);
                    }
                } else{
                    GameObject drop = Instantiate(droppedItem, transform.position, Quaternion.Euler(0, 0, Random.Range(0, 360)));
                    if (explosiveDrop && drop.GetComponent<Rigidbody2D>() != null) {
                        drop.GetComponent<Rigidbody2D>().AddForce(drop.transform.up * explosiveForce, ForceMode2D.Impulse);
                    }
                }
                
            }    
        }
        
    }
}
