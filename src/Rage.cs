/*
 * Turns combat into energy for the parent Character. Taking damage adds damage × rageAmp and
 * dealing damage adds damage × rageAmpLow, both through GainEnergy. For example, 10 damage taken
 * with rageAmp 0.5 gives 5.
 */
using UnityEngine;

public class Rage : MonoBehaviour
{
    public float rageAmpLow;
    public float rageAmp;
    private Character owner;
    // Start is called before the first frame update
    void Start()
    {

        if (GetComponentInParent<Character>() == null){
            Debug.LogWarning("Item dropper not attached to Character!");
            return;
        }

        owner = GetComponentInParent<Character>();

        owner.OnTakeDamage += AddRage;

        owner.OnDealDamage += AddRageLess;

    }

    public void AddRageLess(float damage){
        float rage = damage * rageAmpLow;
        owner.GainEnergy(rage);
    }

    public void AddRage(float damage){
        float rage = damage * rageAmp;
        owner.GainEnergy(rage);
    }
}
