/*
 * Switches named GameObjectItem effects on and off by matching their name in the effects list. The
 * timed overload turns an effect on and starts a coroutine that turns it off after effectTime
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectActivator : MonoBehaviour{
	public List<GameObjectItem> effects = new List<GameObjectItem>();

	public void ActivateEffect(string effectName){
		GameObjectItem item;
		// Find returns the first item with that name, or null when none matches, in which case
		// nothing happens.
		item = effects.Find(e => e.name == effectName);
		if (item != null){
			item.SetActive(true);
		}
	}

	public void ActivateEffect(string effectName, float effectTime){
		GameObjectItem item;
		item = effects.Find(e => e.name == effectName);

		if (item != null) {
			item.SetActive(true);
		}

		// The deactivation is scheduled even when no item matched.
		StartCoroutine(WaitToDeactivate(effectName,effectTime));
		
	}

	public void DeactivateEffect(string effectName){
		GameObjectItem item;
		item = effects.Find(e => e.name == effectName);

		if (item != null) {
			item.SetActive(false);
		}
	}

	IEnumerator WaitToDeactivate(string effectName, float delayTime){
		yield return new WaitForSeconds(delayTime);
		DeactivateEffect(effectName);
	}
}
