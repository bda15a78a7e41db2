/*
 * Dash ability on a cooldown: it plays an optional effect, animation and sound, pushes the parent
 * Rigidbody2D by dashForce and makes the user invulnerable for invTime seconds.
 */
using UnityEngine;

public class DodgeMove : CooldownBasedAbility
{
    public Rigidbody2D body;
    public AudioSource sound;
    public Vector2 dashForce;
    public float invTime;

    public Animator anim;
    public string animTriggerName;

    public EffectActivator charEffects;
    public string useCharEffect;
    public float effectTime;

    private void Start()
    {
        // The base Start must run first, since charEffects is read from user, which it sets.
        base.Start();
        body = GetComponentInParent<Rigidbody2D>();
        anim = GetComponentInParent<Animator>();
        charEffects = user.effects;
    }

    public override bool PerformAction()
    {
        if(useCharEffect != string.Empty)
        { 
            charEffects.ActivateEffect(useCharEffect, effectTime);
        }

        if(animTriggerName != string.Empty)
        {
            anim.SetTrigger(animTriggerName);
        }

        if(sound != null)
        {
            sound.Play();
        }
        
        body.AddForce(dashForce, ForceMode2D.Impulse);
        user.isInvulnerable = true;
        // Invoke calls the Entity's Vulnerable method by name after invTime seconds.
        user.Invoke("Vulnerable", invTime);
        return true;
    }
}
