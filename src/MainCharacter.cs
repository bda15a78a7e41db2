/*
 * Player-controlled Character. Each frame it updates animator and ground state, adds downward
 * force while falling, keeps moving when alwaysMoving is set, and sets its special attack to
 * dropMove whenever that ability can be used, else dodgeMove. Attack and jump methods pass the
 * configured ability names to UseAbility, and DelayedDeath ends the run through RunnerGameManager.
 */
using UnityEngine;

public class MainCharacter : Character{
	[Header("Components")]
	public AudioClip footstepsSound;
	public AbilityCondition groundCheck;
	[Header("Stats")]
	public string mainAttackName;
	public string subAttackName;
	public string specialAttackName;
	public string moveSkillName;

	[Header("Flags")]
	public bool alwaysMoving;
	public Vector2 moveSpeedAmp = Vector2.one;
	public float descentAmp = -1.0f;

	private bool onGround = true;

	public override void Start() {
		base.Start();
		// Energy starts empty, overriding the base Start that fills it to maxEnergy.
		energy = 0;
	}

	public override void Update() {
		base.Update();
		anim.SetFloat("moveSpeed", body.velocity.x);
		anim.SetFloat("airSpeed", body.velocity.y);

		onGround = groundCheck.CheckCondition();

		anim.SetBool("onGround", onGround);

		// With the default descentAmp of -1, falling bodies get an extra downward pull; a
		// timeScale of 0 skips it.
		if (body.velocity.y < 0 && Time.timeScale > 0) {
			body.AddForce(new Vector2(0.0f,descentAmp));
		}

		if (alwaysMoving && Time.timeScale > 0 && !isDead) {
			Move(moveSpeedAmp);
		}

		// SetupButtons runs on every frame in both branches, whichever name is chosen.
		if (GetAbility("dropMove").CanUse()) {
			specialAttackName = "dropMove";
			StatusDisplayManager.instance.SetupButtons();
		} else {
			specialAttackName = "dodgeMove";
			StatusDisplayManager.instance.SetupButtons();
		}
	}

	public void PlayFootsteps() {
		soundPlayer.PlayOneShot(footstepsSound);
	}

	public override void TakeDamage(float damage) {
		base.TakeDamage(damage);
		anim.SetTrigger("hit");
	}

	public bool MainAttack() {
		return UseAbility(mainAttackName);
	}

	public bool SubAttack() {
		return UseAbility(subAttackName);
	}

	public bool SpecialAttack() {
		return UseAbility(specialAttackName);
	}

	public bool Jump() {
		return UseAbility(moveSkillName);
	}

	public override void DelayedDeath() {
		RunnerGameManager.instance.GameOver();
	}

	/// <summary>
	/// Current and maximum hp are set together, but current energy is left unchanged.
	/// </summary>
	public void SetupStats(int hp, int energy) {
		this.hp = hp;
		maxHp = hp;
		maxEnergy = energy;
	}
}
