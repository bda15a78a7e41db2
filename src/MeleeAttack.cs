using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hit that strikes after attackDelay through the trigger collider on this object and stays
/// active for weaponLife.
/// </summary>
public class MeleeAttack : CooldownBasedAbility
{
    [Header("Melee Attack")]
    [Header("Stats")]
    public float damage;
    public Vector2 hitForce;
    public Vector2 boostForce;
    public float weaponLife;
    public float attackDelay;
    public float energyCost;

    [Header("Optional Components")]
    public GameObject hitEffect;
    public GameObject useEffect;
    public TrailRenderer trail;
    public List<StatusInfo> appliedStats;

    [Header("Flags")]
    public bool isActive;
    // Damage of the current strike.
    public Damage dmg;

    /// <summary>
    /// Fails without spending anything when the user lacks the energy, so the ability stays ready.
    /// </summary>
    public override bool PerformAction()
    {
        if (energyCost > 0 && !user.UseEnergy(energyCost))
        {
            return false;
        }

        // Invoked by name so Enemy.TakeDamage can cancel a pending strike.
        Invoke("DelayedActivation", attackDelay);
        return true;
    }

    public virtual void DelayedActivation()
    {
        GetComponent<Collider2D>().enabled = true;
        // A fresh Damage per strike, so every target can be hit once again.
        dmg = new Damage(damage, hitForce);
        dmg.OnDealDamage += DamageDealt;
        isActive = true;
        user.GetComponent<Rigidbody2D>().AddForce(boostForce, ForceMode2D.Impulse);

        if (useEffect != null)
        {
            Instantiate(useEffect, transform.position, Quaternion.identity);
        }

        if (trail != null)
        {
            trail.enabled = true;
            Invoke("DisableTrail", weaponLife);
        }

        Invoke("Deactivate", weaponLife);
    }

    public void Deactivate()
    {
        isActive = false;
        GetComponent<Collider2D>().enabled = false;
    }

    public void DisableTrail()
    {
        if (trail != null)
        {
            trail.enabled = false;
        }
    }

    public void DamageDealt(float amount)
    {
        if (OnDamageDealt != null)
        {
            OnDamageDealt(amount);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Strike(collision);
    }

    /// <summary>
    /// Also hits targets already overlapping when the attack turns active.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        Strike(collision);
    }

    private void Strike(Collider2D collision)
    {
        if (isActive == true)
        {
            Entity e;
            if ((e = collision.gameObject.GetComponent<Entity>()) != null)
            {
                // Entities of the same affinity are never hit.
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
                }
            }
        }
    }
}
