/*
 * Binds a UI button to an ability, using the ability's sprite as the icon and updating a cover
 * image each frame. Setup caches the ability under one of three subtypes. Update tests the same
 * subtypes in the same order, so it reads the field that Setup filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlButton : MonoBehaviour {

	public Ability linkedAbility;
	public Image cdCover;
	public Image abilityIcon;
	CooldownBasedAbility cdAbility;
	ConditionBasedAbility ctAbility;
	AbilityCharges aCharges;

	public void Setup(Ability ability)
	{
		this.linkedAbility = ability;
		if(ability.GetComponent<SpriteRenderer>() != null)
        {
			abilityIcon.sprite = ability.GetComponent<SpriteRenderer>().sprite;
		}
		
		if (linkedAbility is ConditionBasedAbility)
        {
			ctAbility = ability.GetComponent<ConditionBasedAbility>();
		}
		else if (linkedAbility is AbilityCharges)
        {
			aCharges = ability.GetComponent<AbilityCharges>();
		}
		else if (linkedAbility is CooldownBasedAbility)
        {
			cdAbility = ability.GetComponent<CooldownBasedAbility>();
		}
	}

	private void Update()
	{
		if (linkedAbility is ConditionBasedAbility)
		{
			if (ctAbility.CanUse())
			{
				cdCover.fillAmount = 0;
			}
			else
			{
				cdCover.fillAmount = 1;
			}
		}
		else if (linkedAbility is AbilityCharges)
		{
			if (aCharges.CanUse())
			{
				cdCover.fillAmount = 0;
			}
			else
			{
				cdCover.fillAmount = 1;
			}
		}
		else if (linkedAbility is CooldownBasedAbility)
		{
			// Only this subtype gets a partial cover: currentCd 3 with cooldown 10 gives a fill of
			// 0.3.
			cdCover.fillAmount = cdAbility.currentCd / cdAbility.cooldown;
		}
	}
}
