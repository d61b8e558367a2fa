/*
 * Carries out a support skill for its owner, branching on CurrentAction.Visuals, and its hits are
 * applied as melee attacks. MoveToFront resets bonusDamage and, only for Firearm-school skills,
 * records the unlock, refills ResourceA, grants experience and runs kind-specific setup such as
 * Guard stacks, a focus drain or an attack and focus swap. Strike hits Target, or for Scorch every
 * enemy followed by a burn pass, through HitTarget. HitTarget scales attack, adds bonusDamage and,
 * on a damaging hit, rolls the slot crit chance to choose between Fire stacks on the target and
 * defense for the owner.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 辅助行动
/// </summary>
public class SupportAction : UnitActor
{
    /// <summary>
    /// Flat damage added to every hit. MoveToFront sets it for Firearm kinds, and Overpower,
    /// FlatBonus and ShieldStrike overwrite it on each hit.
    /// </summary>
    private int bonusDamage;

    public SupportAction(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        bonusDamage = 0;
        // Non-Firearm actions keep a zero bonus and skip all the setup below.
        if (CurrentAction.Owner != SkillSchool.Firearm)
        {
            return;
        }

        RecordUnlock(CurrentAction.name);
        CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
        Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
        CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Rampage:
                Owner.aura.GetModule(ModuleManager.ModuleKind.Guard).ApplyDuration(2);
                Owner.aura.GetModule(ModuleManager.ModuleKind.Guard).AddStacks(CurrentAction.GetOutputF(null));
                // The int overload of Random.Range excludes its upper bound, so ResourceA runs
                // from output G to H − 1. The float draw on the next line can return either ratio.
                CurrentAction.ResourceA = Random.Range(CurrentAction.GetOutputG(null), CurrentAction.GetOutputH(null));
                bonusDamage = (int)(Owner.GetTotalAttack() * Random.Range(CurrentAction.GetOutputARatio(null), CurrentAction.GetOutputBRatio(null)));
                break;
            case SkillKind.Scorch:
                bonusDamage = 0;
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        // Scorch drains ratio A of each enemy's focus and adds the truncated
                        // amounts into bonusDamage. Two enemies with 40 and 60 focus at ratio 0.5
                        // give a bonus of 50, added to every hit.
                        int drained = (int)(unit.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                        bonusDamage += drained;
                        unit.AddAgility(-drained);
                    }
                }
                break;
            case SkillKind.Hex:
                bonusDamage = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetFocusWithBuff());
                break;
            case SkillKind.Chain:
                //攻击与专注互换
                int attack = Owner.GetStats(false).GetAtkWithBuff();
                int focus = Owner.GetStats(false).GetFocusWithBuff();
                Owner.AddAgility(attack - focus);
                Owner.AddAttack(focus - attack);
                bonusDamage = (int)(Owner.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
        }
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    private int HitTarget(BoardUnit target, HitType quality = HitType.Normal)
    {
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Overpower:
                if (Owner.GetStats(false).GetDefWithBuff() > target.GetStats(false).GetDefWithBuff())
                {
                    bonusDamage = (int)((Owner.GetStats(false).GetDefWithBuff() - target.GetStats(false).GetDefWithBuff()) * CurrentAction.GetOutputARatio(null));
                }
                break;
            case SkillKind.FlatBonus:
                bonusDamage = CurrentAction.GetOutputF(null);
                break;
            case SkillKind.ShieldStrike:
                bonusDamage = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetDefWithBuff());
                break;
            case SkillKind.Rampage:
                // Rampage sets Target to a new nearby unit on each hit, but this hit still lands
                // on the target passed in; the new Target takes effect on the next Strike.
                Target = Owner.GetTile().FindNearbyItem(Owner, false);
                break;
        }

        int attack;
        if (CurrentAction.Visuals == SkillKind.Inferno)
        {
            attack = (int)((1f + CurrentAction.GetBonusRatio()) * Owner.GetTotalAttack());
            int burn = target.aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
            if (burn > 0)
            {
                // Integer division halves the Fire stacks first. Five stacks with ratio B 0.2 give
                // 2 × 0.2, so attack × 1.4, and a single stack adds nothing.
                attack = (int)(attack * (1f + burn / 2 * CurrentAction.GetOutputBRatio(null)));
            }
        }
        else
        {
            attack = Owner.GetTotalAttack();
        }

        // Damage is attack × (1 + HwRatio) plus bonusDamage, truncated as one sum.
        int damage = target.ApplyDamage(Owner, (int)(attack * (1f + Owner.GetStats(false).GetHwRatio()) + bonusDamage), quality, AttackType.Melee, CurrentAction, false);

        // Inferno runs the follow-ups even when the hit dealt no damage.
        if (damage > 0 || CurrentAction.Visuals == SkillKind.Inferno)
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeSupport(""), null);
            if (CurrentAction.Visuals == SkillKind.Chain)
            {
                // Chain hands the dealt damage to the first unit in the list sorted by distance
                // from the target: as healing if that unit is an ally, as critical effect damage
                // otherwise. Index 0 throws if the list is empty.
                List<BoardUnit> neighbours = target.GetTile().GetItemsSortedByDistance(target);
                if (neighbours[0].Side == Owner.Side)
                {
                    neighbours[0].ChangeHealth(damage, null, null, true, HitType.Normal, false, false);
                }
                else
                {
                    neighbours[0].ApplyDamage(Owner, damage, HitType.Critical, AttackType.Effect, CurrentAction, false);
                }
            }

            // A second crit roll, separate from the quality passed in, decides the follow-up: the
            // slot's GetEvade value becomes Fire stacks on the target, or the slot's GetBlock
            // value becomes owner defense.
            if (Owner.GetSlot().GetCritChance() > Random.Range(0, 100))
            {
                ShowPopup(target, StringDecoder.DecodeSupport(""), 2f);
                target.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(Owner.GetSlot().GetEvade());
                if (CurrentAction.Visuals == SkillKind.Inferno)
                {
                    // Inferno counts its crits in ResourceB, and once the count has reached output
                    // F, the next crit sets ResourceA to 0.
                    if (CurrentAction.ResourceB >= CurrentAction.GetOutputF(null))
                    {
                        CurrentAction.ResourceA = 0;
                    }
                    else
                    {
                        CurrentAction.ResourceB++;
                    }
                }
            }
            else
            {
                ShowPopup(target, StringDecoder.DecodeSupport(""), 1.5f);
                Owner.AddDefense(Owner.GetSlot().GetBlock());
            }
        }

        // Hex adds Mage stacks on every hit, whether or not it dealt damage.
        if (CurrentAction.Visuals == SkillKind.Hex)
        {
            target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
        }
        return damage;
    }

    protected override int Strike()
    {
        int damage = 0;
        // Scorch returns only the last value assigned, not a sum. The first loop hits every enemy,
        // and the second deals burn stacks × owner defense × ratio B as critical damage to each
        // enemy that has Fire stacks.
        if (CurrentAction.Visuals == SkillKind.Scorch)
        {
            foreach (BoardUnit unit in Owner.battle.Units)
            {
                if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                {
                    damage = HitTarget(unit, HitType.Normal);
                }
            }
            foreach (BoardUnit unit in Owner.battle.Units)
            {
                if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                {
                    int burn = unit.aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
                    if (burn > 0)
                    {
                        damage = unit.ApplyDamage(Owner, (int)(burn * Owner.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputBRatio(null)), HitType.Critical, AttackType.Melee, CurrentAction, false);
                    }
                }
            }
        }
        else
        {
            damage = HitTarget(Target, HitType.Normal);
        }
        return damage;
    }
}
