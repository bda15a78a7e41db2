/*
 * Timer-gated ability: an Activate whose PerformAction succeeds sets currentCd to cooldown and
 * clears canUse, and Update counts it down and restores canUse.
 */
using UnityEngine;

public abstract class CooldownBasedAbility : Ability
{
    [Header("Cooldown Based Ability")]
    public float cooldown;
    public float currentCd;

    public override bool Activate()
    {
        if(canUse)
        {
            if (statusChk.CanUse(type))
            {
                if (PerformAction())
                {
                    currentCd = cooldown;
                    canUse = false;
                    return true;
                }
            }
        } 
        return false;
    }

    public void Update()
    {
        // With cooldown 1 and 0.25 s frames, four frames bring currentCd to 0 and the fifth frame
        // restores use.
        if (currentCd > 0 && !canUse)
        {
            currentCd -= Time.deltaTime;
        }
        else
        {
            currentCd = 0;
            canUse = true;
        }
    }

    public abstract bool PerformAction();
}
