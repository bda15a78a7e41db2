using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dresses the hero: swaps body part sprites by name, switches on and colours the suit trails, and
/// hands the upgrade stats to the MainCharacter on the same object.
/// </summary>
public class Customizer : MonoBehaviour {

	[Header("Body Parts")]
	public List<SpriteRenderer> parts;

	[Header("Trails")]
	public List<TrailRenderer> trails;
	// One colour per suit code, in the same order: 'S' is the red suit, 'B' the black one.
	public string suitCodes = "SB";
	public List<Color> suitColors = new List<Color> { Color.red, Color.black };

	private void Awake()
	{
		// Trails are off until an upgrade reaches Max.
		foreach (TrailRenderer t in trails)
		{
			t.enabled = false;
		}
	}

	public void ChangeSprite(string part, Sprite sprite)
	{
		SpriteRenderer r = parts.Find(p => p.gameObject.name == part);
		if (r != null)
		{
			r.sprite = sprite;
		}
		else
		{
			Debug.LogWarning("No body part named " + part);
		}
	}

	/// <summary>
	/// Switches on the trail of a body group (Head, Body, Arms or Legs) in the suit's colour.
	/// </summary>
	public void ActivateTrails(string group, char suit)
	{
		TrailRenderer t = trails.Find(p => p.gameObject.name == group);
		if (t != null)
		{
			t.enabled = true;
			ColorTrail(t, suit);
		}
	}

	public void ChangeTrails(char suit)
	{
		foreach (TrailRenderer t in trails)
		{
			ColorTrail(t, suit);
		}
	}

	// Unknown suits fall back to white; the trail fades out towards its end.
	void ColorTrail(TrailRenderer t, char suit)
	{
		int i = suitCodes.IndexOf(suit);
		Color c = (i >= 0 && i < suitColors.Count) ? suitColors[i] : Color.white;
		t.startColor = c;
		t.endColor = new Color(c.r, c.g, c.b, 0);
	}

	/// <summary>
	/// Hands each upgrade figure to the hero part it names.
	/// </summary>
	public void SetChar(float health, float capacity, float dodge, float jump, float reload, float range)
	{
		MainCharacter hero = GetComponent<MainCharacter>();
		hero.SetupStats((int)health, (int)capacity);

		CooldownBasedAbility dodgeMove = hero.GetAbility("dodgeMove") as CooldownBasedAbility;
		if (dodgeMove != null)
		{
			dodgeMove.cooldown = dodge;
		}

		// The jump may be an AbilityCharges holding several JumpAbility children (double jump).
		Ability move = hero.GetAbility(hero.moveSkillName);
		if (move != null)
		{
			foreach (JumpAbility j in move.GetComponentsInChildren<JumpAbility>())
			{
				j.jumpForce = new Vector2(j.jumpForce.x, jump);
			}
		}

		// The main attack's reach is the radius of its trigger circle.
		CooldownBasedAbility mainAttack = hero.GetAbility(hero.mainAttackName) as CooldownBasedAbility;
		if (mainAttack != null)
		{
			mainAttack.cooldown = reload;
			CircleCollider2D reach = mainAttack.GetComponent<CircleCollider2D>();
			if (reach != null)
			{
				reach.radius = range;
			}
		}
	}
}
