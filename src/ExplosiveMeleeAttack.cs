/*
 * Melee attack that blasts targets outward: DelayedActivation enables the collider, builds a fresh
 * Damage, boosts the user and spawns visuals, then schedules Deactivate after weaponLife. While
 * active, each trigger contact with an Entity of another affinity that dmg.Apply accepts spawns
 * the hit effect, adds statuses and pushes the target away from the attack's center.
 */
using UnityEngine;

public class ExplosiveMeleeAttack : MeleeAttack
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(isActive == true)
        {
            Entity e;
            if((e = collision.gameObject.GetComponent<Entity>()) != null)
            {
                // Entities sharing the attacker's affinity are skipped before damage.
                if (e.affinity == affinity)
                {
                    return;
                }

                if (dmg.Apply(e))
                {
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

                    // Direction from this attack to the target: attack at (0,0) and target at
                    // (3,4) gives (0.6, 0.8), so explosionForce 10 adds an impulse of (6, 8).
                    Vector2 expDir = (collision.gameObject.transform.position - transform.position).normalized;

                    collision.gameObject.GetComponent<Rigidbody2D>().AddForce(expDir * explosionForce, ForceMode2D.Impulse);
                    // hitForce is also added, with the default Force mode rather than as an
                    // impulse.
                    collision.gameObject.GetComponent<Rigidbody2D>().AddForce(hitForce);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every physics step while overlapping and repeats the Enter steps.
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

                    Vector2 expDir = (collision.gameObject.transform.position - transform.position).normalized;

                    collision.gameObject.GetComponent<Rigidbody2D>().AddForce(expDir * explosionForce, ForceMode2D.Impulse);
                    collision.gameObject.GetComponent<Rigidbody2D>().AddForce(hitForce);
                }
            }
        }
    }

    public override void DelayedActivation()
    {
        GetComponent<Collider2D>().enabled = true;
        // A new Damage each activation, so DamageDealt is attached once to each Damage.
        dmg = new Damage(damage, hitForce);
        dmg.OnDealDamage += DamageDealt;
        isActive = true;
        user.GetComponent<Rigidbody2D>().AddForce(boostForce, ForceMode2D.Impulse);

        if(useEffect != null)
        {
            GameObject effect = Instantiate(useEffect, transform.position, Quaternion.identity);
            // The shockwave grows to the attack radius, matching the area that can hit.
            effect.GetComponent<ShockWave>().maxSize = attackRadius.radius;
        }

        if (trail != null)
        {
            trail.enabled = true;
            Invoke("DisableTrail", weaponLife);
        }


        Invoke("Deactivate", weaponLife);
    }

    public float explosionForce;
    public CircleCollider2D attackRadius;
    
}
