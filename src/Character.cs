using UnityEngine;

/// <summary>
/// Entity that moves, uses the abilities under it and plays a death animation before it is removed.
/// </summary>
public class Character : Entity{
	[Header("Character")]
	[Header("Stats")]
	public Vector2 moveSpeed;
	public float deathTime;

	[Header("Auto-Acquired")]
	public Animator anim;
	public Rigidbody2D body;

	[Header("Flags")]
	public bool isDead;

	public NumberEvent OnDealDamage;

	public override void Awake(){
		base.Awake();
		anim = GetComponent<Animator>();
		body = GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Damage dealt by any ability under the character is reported through OnDealDamage.
	/// </summary>
	public override void Start(){
		base.Start();
		foreach (Ability a in GetComponentsInChildren<Ability>()){
			a.OnDamageDealt += DealtDamage;
		}
	}

	public virtual void Update(){
		if (anim != null){
			anim.SetBool("isDead", isDead);
		}
	}

	public void DealtDamage(float amount){
		if (OnDealDamage != null){
			OnDealDamage(amount);
		}
	}

	/// <summary>
	/// Horizontal speed is moveSpeed.x × amp.x; the vertical speed is kept, scaled by amp.y.
	/// Stuns block it.
	/// </summary>
	public void Move(Vector2 amp){
		if (statusChk == null || statusChk.CanMove()){
			body.velocity = new Vector2(moveSpeed.x * amp.x, body.velocity.y * amp.y);
		}
	}

	/// <summary>
	/// Looked up by object name on every call, so it does not depend on the abilities' Start order.
	/// </summary>
	public Ability GetAbility(string name){
		foreach (Ability a in GetComponentsInChildren<Ability>()){
			if (a.gameObject.name == name){
				return a;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns whether the ability acted; false when there is no such ability.
	/// </summary>
	public bool UseAbility(string name){
		Ability a = GetAbility(name);
		if (a == null){
			return false;
		}
		return a.Activate();
	}

	/// <summary>
	/// Plays the death animation; the entity's own death runs after deathTime.
	/// </summary>
	public override void Die(){
		if (isDead){
			return;
		}
		isDead = true;
		if (anim != null){
			anim.SetTrigger("death");
		}
		Invoke("DelayedDeath", deathTime);
	}

	public virtual void DelayedDeath(){
		base.Die();
	}
}
