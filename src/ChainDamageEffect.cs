/*
 * Layered damage-over-time effect: each tick the owner loses a share of its HP that grows with
 * stacks, and opposing units holding a LifeLink card may regain part of that loss.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class ChainDamageEffect : LayeredEffect
{

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqn("6a+S"));
    }

    protected override void OnTick()
    {
        // Two percent per stack of the GetHp value, truncated; e.g. 5 stacks on 1000 gives 100
        // damage.
        float percent = this.Stacks * 0.02f;
        int damage = (int)(Owner.GetStats(false).GetHp() * percent);
        Owner.ChangeHealth(-damage, null, null, true, HitType.Normal, false, false);

        foreach (BoardUnit sx in Owner.battle.Units)
        {

            if (sx.GetStats(false) != null && sx.Side != Owner.Side)
            {
                Building item = sx.FindCardFor(SkillKind.LifeLink);
                // GetOutputD acts as a percent chance against a roll of 0–99, and the heal is at
                // least 1 even when the damage truncated to 0.
                if (item != null && Random.Range(0, 100) < item.GetOutputD(null))
                {
                    int duo = (int)(damage * item.GetOutputARatio(null));
                    duo = duo == 0 ? 1 : duo;
                    sx.ChangeHealth(duo, null, null, true, HitType.Normal, false, false);
                }
            }
        }
    }

    public override void AddStacks(int amount)
    {
        // Stacks are refused while the owner has a RangedMarkOnHit card or a non-empty Journal
        // module.
        if (Owner.FindCardFor(SkillKind.RangedMarkOnHit) != null)
        {
            return;
        }

        if (!Owner.aura.GetModule(ModuleManager.ModuleKind.Journal).IsEmpty())
        {
            return;
        }

        base.AddStacks(amount);
    }
}
