/*
 * Ability gated by an AbilityCondition instead of a timer: Activate spends the charge and returns
 * true, and Update restores the charge when resetCondition holds.
 */
using UnityEngine;

public abstract class ConditionBasedAbility : Ability
{
	public float graceTime = 0.1f;

	private float gracePeriod;

	public override bool Activate()
	{
		if (canUse)
		{
			if (statusChk.CanUse(type))
			{
				canUse = false;
				gracePeriod = graceTime;
				PerformAction();
				return true;
			}
		}

		return false;
	}

	private void Update()
	{
		// When charged, use is followed by graceTime of waiting (0.1 s is about six frames at 60
		// fps) before polling; otherwise canUse mirrors the condition every frame.
		if (charged)
        {
			if (canUse == false && gracePeriod <= 0)
			{
				canUse = resetCondition.CheckCondition();
			}
			if (gracePeriod > 0)
			{
				gracePeriod -= Time.deltaTime;
			}
		}else
        {
			canUse = resetCondition.CheckCondition();
		}
	}

	public abstract void PerformAction();

	[Header("Condition Based Ability")]
	public AbilityCondition resetCondition;
	public bool charged;
}
