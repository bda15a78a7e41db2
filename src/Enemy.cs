/*
 * Drives an AI-controlled Character each frame. It updates animator parameters, checks ground
 * contact and faces the sprite along its horizontal velocity. It then looks for a player target
 * and picks between attacking and moving, in this order: running, sub attack within subRange, main
 * attack within mainRange, then chasing. Attacks go through the inherited GetAbility and
 * UseAbility under the configured ability names.
 */
using UnityEngine;

public class Enemy : Character{
	[Header("Enemy")]
	[Header("Stats")]
	public Transform groundPos;
	public float detectionRadius = 5.0f;
	public float mainRange = 1.0f;
	public float subRange = 1.0f;
	public float maxFloating;
	public string mainAttackName;
	public string subAttackName;
	public string specialAttackName;
	public string moveSkillName;
	public AudioClip footstepsSound;

	[Header("Auto-Acquired")]
	public Character controlledUnit;

	[Header("State Flags")]
	public bool isRunning;
	public bool isChasing;
	private GameObject target;


	[Header("Flags")]
	public bool onGround;
	public override void Start() {
		base.Start();
	}

	public override void Update() {
		base.Update();
		anim.SetFloat("moveSpeed",Mathf.Abs(body.velocity.x));
        anim.SetFloat("airSpeed", body.velocity.y);

		// Ground contact means any Environment, Enemy or Objects collider within 0.2 units of
		// groundPos.
		onGround = Physics2D.OverlapCircle(groundPos.position, .2f, LayerMask.GetMask("Environment", "Enemy","Objects"));
        // scale is the unsigned x scale; the sign of localScale.x sets facing, and a negative sign
        // means left.
        float scale = Mathf.Abs(transform.localScale.x);

        if (body.velocity.x > 0 && transform.localScale.x < 0) {
			transform.localScale = new Vector3(scale, transform.localScale.y, transform.localScale.z);
		}
		if (body.velocity.x < 0 && scale > 0) {
			transform.localScale = new Vector3(-scale, transform.localScale.y, transform.localScale.z);
		}

		anim.SetBool("onGround", onGround);

		CheckArea();

		if (target != null) {
			if (isRunning) {
				// Running and chasing both pass (-1, 1) to the inherited Move, so its meaning is
				// set there.
				Move(new Vector2(-1, 1));
			} else if (Vector2.Distance(target.transform.position, this.transform.position) < subRange) {
				// A main attack is tried only when the sub attack was not used and the target is
				// also within mainRange. For example, with subRange 3, mainRange 1 and the target
				// at 2, a failed sub attack means no action this frame.
				if (!SubAttack()){
					if (Vector2.Distance(target.transform.position, this.transform.position) < mainRange){
						MainAttack();
					}
				}
			} else if (Vector2.Distance(target.transform.position, this.transform.position) < mainRange) {
				MainAttack();
			} else if (isChasing){
				Move(new Vector2(-1, 1));
			}
		}

		// While below maxFloating and alive, the enemy gets an upward push of moveSpeed.y every
		// frame.
		if (this.transform.position.y < maxFloating && !isDead) {
			body.AddForce(new Vector2(0.0f, moveSpeed.y));
		}

		
	}


	/// <summary>
	/// Picks the nearest Player-affinity collider within detectionRadius. Target is never cleared
	/// here, so it stays set once found.
	/// </summary>
	public void CheckArea() {
		// The target becomes the collider's own GameObject, not the Entity's. The search starts
		// from an infinite distance, so the first Player-affinity collider always qualifies and
		// closer ones replace it.
		Collider2D[] colls = Physics2D.OverlapCircleAll(this.transform.position, detectionRadius);
		float currDist = Mathf.Infinity;
		foreach (Collider2D c in colls) {
			if (c.GetComponentInParent<Entity>() != null) {
				if (c.GetComponentInParent<Entity>().affinity == Affinity.Player && Vector2.Distance(c.transform.position, this.transform.position) < currDist) {
					target = c.gameObject;
					currDist = Vector2.Distance(c.transform.position, this.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// The result of UseAbility is ignored here, unlike in SubAttack.
	/// </summary>
	public void MainAttack() {
		if (GetAbility(mainAttackName) != null) {
			UseAbility(mainAttackName);
		}
	}

	public bool SubAttack() {
		bool acted = false;
		if (GetAbility(subAttackName) != null) {
			acted = UseAbility(subAttackName);
		}
		return acted;
	}

	public override void Die() {
		base.Die();
	}

	
	/// <summary>
	/// Each hit cancels any pending DelayedActivation invoke on both attack abilities, so attacks
	/// not yet fired are dropped.
	/// </summary>
	public override void TakeDamage(float damage) {
		base.TakeDamage(damage);
		if (GetAbility(mainAttackName) != null) {
			GetAbility(mainAttackName).CancelInvoke("DelayedActivation");
		}

		if (GetAbility(subAttackName) != null) {
			GetAbility(subAttackName).CancelInvoke("DelayedActivation");
		}

		if (anim != null) {
			anim.SetTrigger("hit");
		}
	}

	public void PlayFootsteps() {
		soundPlayer.PlayOneShot(footstepsSound);
	}

}
