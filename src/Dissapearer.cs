/*
 * Waits notDissapearTime seconds, then lowers the alpha of every listed CanvasGroup from 1 toward
 * 0 in small timed steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dissapearer : MonoBehaviour
{
	public List<CanvasGroup> dissapearingTargets;
	public float notDissapearTime;
	public float fadeAwayTime;
	// Start is called before the first frame update
	void Start(){
		Invoke("FadeAway", notDissapearTime);
	}

	public void FadeAway(){
		StartCoroutine(Fading());
	}

	IEnumerator Fading(){

		float timer = fadeAwayTime;

		while (timer > 0){
			dissapearingTargets.ForEach(dt => dt.alpha = timer / fadeAwayTime);
			// The timer falls by 0.01 per 0.01 s wait, so with fadeAwayTime 1 the alpha steps
			// through 1, 0.99, 0.98 and so on.
			timer -= 0.01f;

			yield return new WaitForSeconds(0.01f);
		}

		
	}
}
