/*
 * Base for stacking negative effects. Each accepted AddStacks call adds stacks, capped at fifteen
 * in total, and books them into the Layers slot for duration 2, which StatusEffect.Tick ages and
 * expires.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class LayeredEffect : StatusEffect
{

    protected override void InitView(string caption)
    {
        // Set before the base call so the new view gets the negative tint.
        IsNegative = true;
        base.InitView(caption);
        RefreshLabel();
    }

    /// <summary>
    /// Empty hook; TempStatEffect overrides it and calls it from its own AddStacks.
    /// </summary>
    protected virtual void OnStacksAdded()
    {
    }
    public override void AddStacks(int amount)
    {
        if (Owner.GetDelayedHeal() > Random.Range(0, 100))
        {
            return;
        }

        if (Owner.GetStats(false).isAutoFight) {
            return;
        }

        // A single amount of 15 or more is dropped entirely rather than clamped.
        if (amount >= 15)
        {
            return;
        }

        Building resist = Owner.FindCardFor(SkillKind.bfw);
        if (resist != null && resist.GetOutputD(null) > Random.Range(0, 100))
        {
            return;
        }

        Duration = 2;
        if (Stacks <= 0)
        {
            OnActivate();
        }

        // Clamps the total to 15; e.g. 12 stacks plus 5 adds only 3.
        int maxc = 0;
        if (Stacks + amount > 15)
        {
            maxc = 15 - Stacks;
        }
        else
        {
            maxc = amount;
        }

        Stacks += maxc;

        // Duration is always 2 here, so calls within one tick pile into the same layer.
        if (Layers.ContainsKey(Duration))
        {
            int beforeCount = (int)Layers[Duration];
            Layers[Duration] = beforeCount + maxc;
        }
        else
        {
            Layers.Add(Duration, maxc);
        }
        RefreshLabel();
    }

}
