/*
 * Keeps a list of timed status effects for a unit and answers whether abilities or movement are
 * allowed. Only Stun blocks anything, and it blocks only Other and Movement. Update ticks every
 * effect, passes expired ones to RemoveStatus and then drops them. AddStatus stores a new
 * StatusInfo built from the given one, unless that effect is in immunities.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusChecker : MonoBehaviour{
	public List<StatusInfo> effects;
	public List<StatusEffect> immunities;
	
	public bool CanUse(AbilityType aType) {
		foreach(StatusInfo stat in effects){
			if(!isCanUse(aType, stat.effect)){
				return false;
			}
		}
		// An empty effects list allows everything.
		return true;	
	}

	/// <summary>
	/// Same result as CanUse(AbilityType.Movement).
	/// </summary>
	public bool CanMove() {
		foreach(StatusInfo stat in effects){
			if(!isCanUse(AbilityType.Movement, stat.effect)){
				return false;
			}
		}
		return true;
	}

	public bool isCanUse(AbilityType aType, StatusEffect effect) {

		if(aType == AbilityType.Other && effect == StatusEffect.Stun){
			return false;
		}
		if(aType == AbilityType.Movement && effect == StatusEffect.Stun){
			return false;
		}
		return true;
	}

	void Update() {
		// Expiry is checked only after every effect has been ticked for this frame.
		effects.ForEach(t => t.Tick(Time.deltaTime));

		// RemoveStatus runs while the expired entries are still listed, and its check skips
		// expired ones.
		effects.ForEach(t => { if (t.isExpired) RemoveStatus(t); });

		effects.RemoveAll(t => t.isExpired);
		
	}

	public void RemoveStatus(StatusInfo stat) {

		// With two stuns where only one expires, the other still counts, so the animator stays
		// frozen and the effect stays on.
		if (stat.effect == StatusEffect.Stun && !effects.Exists(t => t.effect == StatusEffect.Stun && !t.isExpired)){

			GetComponentInParent<Animator>().speed = 1;
			GetComponentInParent<EffectActivator>().DeactivateEffect("stun"); 
		}

	}

	public void AddStatus(StatusInfo stat) {
		if (immunities.Contains(stat.effect)) {
			return;
		}

		effects.Add(new StatusInfo(stat));

		// Stun zeroes velocity and freezes the animator. RemoveStatus restores animator speed to
		// 1 once no stun is left.
		if (stat.effect == StatusEffect.Stun) {
			GetComponentInParent<Rigidbody2D>().velocity = Vector2.zero;
			GetComponentInParent<Animator>().speed = 0;
			GetComponentInParent<EffectActivator>().ActivateEffect("stun");
		}
	}

	public bool HasStatus(StatusEffect status) {
		bool ret = false;
		effects.ForEach(t => { if (t.effect == status) ret = true; });

		return ret;
	}
}
