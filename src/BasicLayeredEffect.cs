/*
 * Layered effect that only supplies its own caption on activation and keeps LayeredEffect's
 * stacking rules as they are.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class BasicLayeredEffect : LayeredEffect
{

    public override void OnActivate()
    {
        base.InitView(StringDecoder.nqo("7KaB"));
    }
    public override void AddStacks(int amount)
    {
        base.AddStacks(amount);
    }

}
