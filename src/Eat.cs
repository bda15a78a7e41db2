/*
 * Melee attack that feeds its user: each hit that dmg.Apply accepts on an Entity of another
 * affinity grants energy to the user's Character, spawns the hit effect and adds the listed
 * statuses to the target.
 */
using UnityEngine;

public class Eat : MeleeAttack
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isActive == true)
        {
            Entity e;
            if ((e = collision.gameObject.GetComponent<Entity>()) != null)
            {
                // Targets sharing the attacker's affinity are ignored before any damage.
                if (e.affinity == affinity)
                {
                    return;
                }

                if(dmg.Apply(e))
                {
                    // Energy is damage times gainAmp, so damage 10 with gainAmp 0.5 gives 5 per
                    // accepted hit.
                    user.GetComponent<Character>().GainEnergy(damage * gainAmp);
                    if(hitEffect != null)
                    {
                        Instantiate(hitEffect, transform.position, Quaternion.identity);
                    }
                    if(appliedStats != null)
                    {
                        foreach(StatusInfo s in appliedStats)
                        {
                            e.statusChk.AddStatus(s);
                        }
                    }


                }
            }     
        }
    }

    /// <summary>
    /// Unity calls this on every physics step while the colliders overlap, repeating the Enter
    /// steps; how often that lands depends on dmg.Apply.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (isActive == true)
        {
            Entity e;
            if ((e = collision.gameObject.GetComponent<Entity>()) != null)
            {
                if (e.affinity == affinity)
                {
                    return;
                }

                if (dmg.Apply(e))
                {
                    user.GetComponent<Character>().GainEnergy(damage * gainAmp);
                    if (hitEffect != null)
                    {
                        Instantiate(hitEffect, transform.position, Quaternion.identity);
                    }
                    if (appliedStats != null)
                    {
                        foreach (StatusInfo s in appliedStats)
                        {
                            e.statusChk.AddStatus(s);
                        }
                    }


                }
            }
        }
    }

    public float gainAmp;
}
