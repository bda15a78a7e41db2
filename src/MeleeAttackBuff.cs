/*
 * Buff that adds bonusDamage to a MeleeAttack's damage on Enhance and takes it off on UnEnhance,
 * which is skipped when the target is gone.
 */
using UnityEngine;

public class MeleeAttackBuff : Buff<MeleeAttack>{
    public int bonusDamage;

    public override void Enhance() {
        buffTarget.damage += bonusDamage;
    }

    public override void UnEnhance() {
        if (buffTarget != null) {
            buffTarget.damage -= bonusDamage;
        }
    }

    public override void Tick(float time) {

    }

    /// <summary>
    /// Copies the duration and bonus from another buff, which must be a MeleeAttackBuff for the
    /// bonus read to work.
    /// </summary>
    public override void Replicate(Buff<MeleeAttack> buff) {
        this.duration = buff.duration;
        this.bonusDamage = (buff as MeleeAttackBuff).bonusDamage;
    }
}
