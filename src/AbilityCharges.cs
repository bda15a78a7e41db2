/*
 * Groups child abilities under one cooldown: using it fires the first child, in list order, whose
 * Activate succeeds, and the shared cooldown starts only then; with an empty list nothing fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityCharges : CooldownBasedAbility
{
    public override bool PerformAction()
    {
        foreach(Ability a in abilites)
        {
            if (a.Activate())
            {
                return true;
            }
        }

        return false;
    }

    public override bool CanUse()
    {
        foreach (Ability a in abilites)
        {
            if(a.CanUse())
            {
                return true;
            }
        }

        return false;
    }

    public List<Ability> abilites;
}
