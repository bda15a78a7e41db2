/*
 * Jump ability recharged by a condition: it plays an optional effect, animation and sound, then
 * launches the parent Rigidbody2D with jumpForce.
 */
using UnityEngine;

public class JumpAbility : ConditionBasedAbility
{
    public Animator anim;
    public Rigidbody2D body;
    public AudioSource sound;

    public string animTriggerName;

    public Vector2 jumpForce;

    public EffectActivator charEffects;
    public string useCharEffect;
    public float effectTime;

    private void Start()
    {
        // Runs the base Start first so user is set before charEffects is read from it.
        base.Start();
        body = GetComponentInParent<Rigidbody2D>();
        anim = GetComponentInParent<Animator>();
        charEffects = user.effects;
    }

    public override void PerformAction()
    {
        if (useCharEffect != string.Empty)
        {
            charEffects.ActivateEffect(useCharEffect, effectTime);
        }

        if (animTriggerName != string.Empty)
        {
            anim.SetTrigger(animTriggerName);
        }

        if (sound != null)
        {
            sound.Play();
        }

        // Vertical speed is zeroed so a jump lifts the same whether falling or rising: velocity
        // (3, -5) becomes (3, 0) before the impulse.
        body.velocity = new Vector2(body.velocity.x, 0);
        body.AddForce(jumpForce, ForceMode2D.Impulse);
    }


}
