/*
 * Base health and energy holder for units. Start fills hp and energy to their maxima and grants
 * spawn invulnerability. TakeDamage raises OnTakeDamage, plays a hurt sound and a red flash, and
 * subtracts hp. Die raises OnDeath, spawns a death effect and removes the object. UseEnergy
 * refuses rather than going negative, and the gain methods clamp to the maxima.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Entity : MonoBehaviour{
	[Header("Entity")]
	[Header("Stats")]
	public float hp;
	public float energy;
	public float maxHp = 1.0f;
	public float maxEnergy = 10.0f;
	public Affinity affinity;
	public float spawnInvulnerability = 0.1f;

	[Header("Optional Components")]
	public List<GameObject> deathEffects;
	public List<AudioClip> hurtSounds;
	public List<AudioClip> deathSounds;

	[Header("Auto-Acquired")]
	public StatusChecker statusChk;
	public EffectActivator effects;
	public AudioSource soundPlayer;

	[Header("Flags")]
	public bool displayMessages;
	public bool flashOnDamage;
	public bool isInvulnerable;

	public SimpleEvent OnDeath;
	public NumberEvent OnTakeDamage;

	public virtual void Awake(){
		statusChk = GetComponent<StatusChecker>();
		soundPlayer = GetComponent<AudioSource>();
		effects = GetComponent<EffectActivator>();
	}

	public virtual void Start() {
		hp = maxHp;
		energy = maxEnergy;
		if (spawnInvulnerability > 0){
			isInvulnerable = true;
			// Vulnerable is invoked by name after spawnInvulnerability seconds; with 0 or less the
			// unit starts out vulnerable.
			Invoke("Vulnerable", spawnInvulnerability);
		}
	}

	public void Vulnerable(){
		isInvulnerable = false;
	}

	public virtual void TakeDamage(float damage) {

		// Invulnerability blocks the event, sound, flash and hp loss alike.
		if (isInvulnerable){
			return;
		}

		if (OnTakeDamage != null){
			OnTakeDamage(damage);
		}

		if (hurtSounds.Count > 0 && soundPlayer != null) {
			soundPlayer.PlayOneShot(hurtSounds[Random.Range(0, hurtSounds.Count)]);
		}
		if (flashOnDamage) {
			// Stopping by name first restarts the flash if a hit lands mid-flash. The name form is
			// needed because StopCoroutine with a string only stops coroutines started with a
			// string.
			StopCoroutine("DamageFlash");
		}
		if (flashOnDamage) {
			StartCoroutine("DamageFlash");
		}
		// hp is not clamped and can go below zero. A hit equal to the remaining hp kills.
		hp -= damage;
		
		if (hp <= 0) {
			Die();
		}
	}

	public virtual void GainHealth(float amount) {
		hp += amount;
		if (hp > maxHp) {
			hp = maxHp;
		}
	}

	public virtual bool UseEnergy(float amount) {
		// Spending exactly the remaining energy succeeds and leaves 0. A refused call leaves
		// energy unchanged.
		if (energy >= amount) {
			energy -= amount;
			return true;
		} else {
			if (displayMessages) {
				MessageManager.Instance.DisplayMessage(this.transform.position, "Not enough energy", Color.red);
			}
			return false;
		}
	}

	public virtual void GainEnergy(float amount) {
		energy += amount;
		if (energy > maxEnergy) {
			energy = maxEnergy;
		}
	}

	public virtual void Die() {

		if (OnDeath != null){
			OnDeath();
		}

		if(deathEffects.Count > 0){
			// One entry from deathEffects is picked at random and spawned at the unit's position.
			Instantiate(deathEffects[Random.Range(0,deathEffects.Count)], transform.position, Quaternion.identity);
		}

		// A SelfDestruct component, when present, takes over removal.
		if (GetComponent<SelfDestruct>() != null) {
			GetComponent<SelfDestruct>().DestroyObject();
		} else {
			Destroy(gameObject);
		}

	}

	public virtual IEnumerator DamageFlash() {
		// Green and blue drop from 0.9 to 0 and climb back to 1 in tenths, with a 0.01 s wait per
		// step. The sprites go red and end white.
		float colorBalance = 10;
		List<SpriteRenderer> sprites = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());


		while (colorBalance > 0) {
			colorBalance--;
			foreach (SpriteRenderer spr in sprites) {
				spr.color = new Color(1, colorBalance * 0.1f, colorBalance * 0.1f);
			}

			yield return new WaitForSeconds(0.01f);

		}

		while (colorBalance < 10) {
			colorBalance++;

			foreach (SpriteRenderer spr in sprites) {
				spr.color = new Color(1, colorBalance * 0.1f, colorBalance * 0.1f);
			}

			yield return new WaitForSeconds(0.01f);
		}
	}
}
