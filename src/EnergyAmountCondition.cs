/*
 * Condition on the parent Character's energy against energyAmount.
 */
using UnityEngine;

public class EnergyAmountCondition : AbilityCondition
{
    public Character owner;
    public float energyAmount;
    public bool isMore = true;

    // Use this for initialization
    void Start()
    {
        owner = GetComponentInParent<Character>();
    }

    public override bool CheckCondition()
    {
        if(isMore)
        {
            // Inclusive: with energyAmount 50, energy 50 passes whether isMore is true or false.
            return owner.energy >= energyAmount;
        }

        return owner.energy <= energyAmount;
    }
}
