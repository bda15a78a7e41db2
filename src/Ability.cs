/*
 * Base for abilities: Start finds the nearest Entity in the parents and caches it, its affinity
 * and its status checker, which subclasses check in Activate.
 */
using UnityEngine;

public abstract class Ability : MonoBehaviour
{
    protected void Start()
    {
        user = GetComponentInParent<Entity>();
        // Read once here, so if the Entity later assigns a new value to its field, this copy keeps
        // the old one.
        affinity = GetComponentInParent<Entity>().affinity;
        statusChk = GetComponentInParent<Entity>().statusChk;
    }

    public virtual bool CanUse()
    {
        return canUse;
    }

    public abstract bool Activate();

    [Header("Ability")]
    [Header("Stats")]
    public float endPeriod;
    public AbilityType type;

    [Header("Auto-Acquired")]
    public Entity user;
    public Affinity affinity;
    public StatusChecker statusChk;
    [Header("Flags")]
    public bool canUse;

    public NumberEvent OnDamageDealt;
}
