/*
 * Layered effect that is refused while the owner's Reserve module is non-empty and sets PowerRate
 * to 15% per stack, e.g. 2.25 at the 15-stack cap.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class ScaledEffect : LayeredEffect
{

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqp("lLm7"));
    }

    public override void AddStacks(int amount)
    {
        if (!Owner.aura.GetModule(ModuleManager.ModuleKind.Reserve).IsEmpty())
        {
            return;
        }
        base.AddStacks(amount);

        PowerRate = 0.15f * Stacks;
    }


}
