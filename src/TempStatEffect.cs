/*
 * Layered effect that lowers the owner's attack by 3% per stack while active and, at 15 stacks,
 * trades that for a cut this class does not give back.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class TempStatEffect : LayeredEffect
{
    /// <summary>
    /// Attack currently taken away; Reset and OnStacksAdded return it.
    /// </summary>
    int count;

    public override void OnActivate()
    {
        InitView(StringDecoder.nqu("E5S7"));
    }

    protected override void OnTick()
    {

        if (this.Stacks >= 15)
        {
            // Reset returns the temporary cut first, then 30% of the stack count is removed; e.g.
            // 15 stacks cost 4 attack.
            int cha = this.Stacks;
            Reset();
            Owner.AddAttack(-(int)(cha * 0.3f));
        }
    }

    public override void Reset()
    {
        if (Owner.GetStats(false) != null)
        {
            Owner.AddAttack(this.count);
        }

        count = 0;
        base.Reset();
    }

    protected override void OnStacksAdded()
    {

        // The old reduction is returned before measuring, then 3% × stacks of the buffed attack is
        // taken; e.g. 5 stacks on 200 removes 30.
        Owner.AddAttack(count);

        count = (int)(Owner.GetStats(false).GetAtkWithBuff() * (0.03f * Stacks));

        Owner.AddAttack(-count);
    }

    public override void AddStacks(int amount)
    {
        // Replaces LayeredEffect's rules: there is no cap, no Layers entry and no Duration set
        // here.
        if (Owner.GetDelayedHeal() > Random.Range(0, 100))
        {
            return;
        }

        if (amount <= 0)
        {
            return;
        }

        if (Stacks == 0)
        {
            Stacks = Stacks + amount;
            OnActivate();
        }
        else
        {
            Stacks = Stacks + amount;
            RefreshLabel();
        }
        OnStacksAdded();
    }
}
