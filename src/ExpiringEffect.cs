/*
 * Layered effect that resets itself once its stacks run out and sets PowerRate to eight percent
 * per stack.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class ExpiringEffect : LayeredEffect
{


    protected override void OnTick()
    {
        if (this.Stacks <= 0)
        {
            Reset();
        }
    }

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqt("04Gr"));
    }

    public override void AddStacks(int amount)
    {
        if (!Owner.aura.GetModule(ModuleManager.ModuleKind.Hand).IsEmpty())
        {
            return;
        }

        if (Owner.FindCardFor(SkillKind.TurnModules) != null)
        {
            return;
        }
        base.AddStacks(amount);

        // Recomputed from current stacks even when the base call rejected the amount; e.g. 10
        // stacks give 0.8.
        PowerRate = this.Stacks * 0.08f;
    }


}
