/*
 * Drains a cover image from full to empty over the time given to SetCd, once StartCooldown is
 * called, unless isTrigger is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CooldownCover : MonoBehaviour {

	public Image cdCover;
	public float full;
	public float now;
	public bool isTrigger;
	

	private bool coolingDown;

	public void SetCd(float cd)
	{
		this.full = cd;
	}

	public void StartCooldown()
	{
		now = full;
		coolingDown = true;
	}

	private void Update()
	{
		if (coolingDown && !isTrigger)
		{
			now -= Time.deltaTime;
			if (now <= 0)
			{
				coolingDown = false;
				now = 0;
				cdCover.fillAmount = 0;
			}
			
			cdCover.fillAmount = now / full;
		}
	}

}
