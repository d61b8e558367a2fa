/*
 * Layered effect that raises PowerRate with stacks and damages the owner by max HP whenever a
 * layer of stacks expires.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class RetaliationEffect : LayeredEffect
{

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqs("ybyk"));
    }

    public override void OnLayerExpired(int amount)
    {
        if (Owner != null && Owner.GetStats(false) != null)
        {
            // 1.5% of max HP per expiring stack, capped at 20%, which 14 or more stacks reach;
            // e.g. 10 stacks deal 15%.
            float percent = amount * 0.015f;
            if (percent > 0.2f)
            {
                percent = 0.2f;
            }
            Owner.ApplyDamage(null, (int)(percent * Owner.GetStats(false).GetMaxHp()), HitType.Normal, AttackType.Splash, null, false);
        }
    }

    public override void AddStacks(int amount)
    {
        if (!Owner.aura.GetModule(ModuleManager.ModuleKind.Hand).IsEmpty())
        {
            return;
        }
        base.AddStacks(amount);

        // 7% per stack, reaching the 0.9 cap from 13 stacks on.
        PowerRate = this.Stacks * 0.07f;
        if (PowerRate > 0.9f)
        {
            PowerRate = 0.9f;
        }
    }
}
