/*
 * Layered effect whose ApplyRecoil hits the owner for a stack-based share of its HP.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class RecoilEffect : LayeredEffect
{

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqr("eqGA"));
    }

    public void ApplyRecoil()
    {
        // Does nothing at zero stacks; otherwise it deals 1.5% of GetHp per stack, truncated, e.g.
        // 120 for 10 stacks on 800, and PowerRate keeps that rate afterwards.
        if (this.Stacks > 0)
        {
            PowerRate = 0.015f * Stacks;
            Owner.ApplyDamage(null, (int)(Owner.GetStats(false).GetHp() * PowerRate), HitType.Normal, AttackType.Splash, null, false);
        }
    }
    public override void AddStacks(int amount)
    {
        base.AddStacks(amount);
    }
}
