/*
 * Layered effect, refused while the Reserve module is non-empty, whose bonus is five per stack;
 * under LayeredEffect's 15-stack cap that bonus is at most 75.
 */
using UnityEngine.UI;
using UnityEngine;
using LitJson;

public class ScalingDamageEffect : LayeredEffect
{
    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqq("GZyp"));
    }

    public override int GetBonus()
    {
        return this.Stacks * 5;
    }

    public override void AddStacks(int amount)
    {
        if (!Owner.aura.GetModule(ModuleManager.ModuleKind.Reserve).IsEmpty())
        {
            return;
        }
        base.AddStacks(amount);
    }
}
