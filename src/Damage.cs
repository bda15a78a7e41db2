/*
 * Holds one hit's damage and knockback and applies it at most once per Entity. Apply skips targets
 * already hit or invulnerable; for the rest it reports the dealt amount, hurts and pushes the
 * target, then records it in hitTargets.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Damage {
	public float damage;
	public Vector2 hitForce;

	public NumberEvent OnDealDamage;
	
	public List<Entity> hitTargets = new List<Entity>();

	public Damage(float amount, Vector2 hitForce) {
		damage = amount;
		this.hitForce = hitForce;
	}

	public bool Apply(Entity target) {
		if (!hitTargets.Contains(target) && !target.isInvulnerable) {
			if (OnDealDamage != null){
				// The reported amount is capped at the target's remaining hp, so 30 damage on 12
				// hp reports 12.
				if (target.hp < damage){
					OnDealDamage(target.hp);
				} else{
					OnDealDamage(damage);
				}
				
			}
			
			target.TakeDamage(damage);
			if (target.GetComponent<Rigidbody2D>() != null) {
				target.GetComponent<Rigidbody2D>().AddForce(hitForce, ForceMode2D.Impulse);
			}
			hitTargets.Add(target);
			return true;
		}
		return false;
	}
}
