/*
 * Carries out a melee skill for its owner unit, branching on CurrentAction.Visuals. MoveToFront
 * prepares the action: for Spear-school skills it records the unlock, refills ResourceA and grants
 * experience, then it computes bonusDamage or moves stats for the current kind. Strike decides who
 * is hit (Target, every enemy with stats, or a bouncing target) and adds up what HitTarget
 * returns. HitTarget rolls the hit quality, adds bonusDamage to the owner's scaled attack, applies
 * the hit and then any on-hit stat changes. Defense that Siphon takes is kept in stolenDefense and
 * returned in ResetState, so each Siphon setup needs a matching reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 近战行动
/// </summary>
public class DamageShare : UnitActor
{
    /// <summary>
    /// Flat damage added to each hit of the current action. MoveToFront zeroes it and sets it for
    /// some kinds, and Flurry and Ricochet overwrite it inside HitTarget for every target they hit.
    /// </summary>
    private int bonusDamage;
    /// <summary>
    /// Maps each enemy that Siphon drained to the defense taken from it, so ResetState can return
    /// exactly that amount. Hashtable.Add throws when a key is already present, so ResetState must
    /// clear the table before the next Siphon setup.
    /// </summary>
    private Hashtable stolenDefense = new Hashtable();

    public DamageShare(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        if (CurrentAction.Owner == SkillSchool.Spear)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
        }
        // Zeroed before the switch so that kinds which set no bonus do not carry one over from the
        // previous action.
        bonusDamage = 0;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.ShieldBash:
                // ShieldBash scales with the target's buffed defense. For example, 40 defense with
                // ratio 0.5 gives 20, and the int cast truncates any fraction.
                bonusDamage = (int)(Target.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.Flurry:
                // With int arguments Random.Range excludes its upper bound, so the +1 lets output
                // G itself be drawn. With F = 2 and G = 4, ResourceA is 2, 3 or 4.
                CurrentAction.ResourceA = Random.Range(CurrentAction.GetOutputF(null), CurrentAction.GetOutputG(null) + 1);
                break;
            case SkillKind.Ricochet:
                // Ricochet starts with a large ResourceA, which Strike sets to 0 once enough
                // bounces have come back to Origin.
                CurrentAction.ResourceA = 999;
                break;
            case SkillKind.Sacrifice:
                // Sacrifice takes a share of the owner's current HP as bonus damage. It then
                // lowers the owner's attack by a share of its total attack, which is read after
                // the bonus is computed.
                bonusDamage = (int)(Owner.GetStats(false).GetHp() * CurrentAction.GetOutputARatio(null));
                Owner.AddAttack(-(int)(Owner.GetTotalAttack() * CurrentAction.GetOutputBRatio(null)));
                break;
            case SkillKind.Sweep:
                bonusDamage = (int)(Target.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.Crush:
                // Crush counts only the defense the target gains from buffs. A buffed 50 over a
                // base 30 with ratio 1 gives 20, and a target with no defense buff gives 0.
                bonusDamage = (int)((Target.GetStats(false).GetDefWithBuff() - Target.GetStats(false).GetDef()) * CurrentAction.GetOutputARatio(null));
                break;
            case SkillKind.Siphon:
                //从敌人身上夺取防御转为攻击
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    // Only units with stats on the other side are drained. Each enemy loses what
                    // the owner gains in attack, so the total attack gain is the sum over all
                    // enemies.
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        int amount = (int)(unit.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputARatio(null));
                        stolenDefense.Add(unit, amount);
                        Owner.AddAttack(amount);
                        unit.AddDefense(-amount);
                    }
                }
                break;
        }
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    protected override int Strike()
    {
        // The area kinds add their hits into this total; the single-target kinds return just one
        // hit.
        int damage = 0;
        List<BoardUnit> units = Owner.battle.Units;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Ricochet:
                damage = HitTarget(Target);
                // After each Ricochet hit there is a 45 in 100 chance that the next target is
                // Origin; otherwise it is whatever FindNearbyItem returns for the owner. ResourceB
                // counts the times the bounce lands back on Origin, and reaching output F sets
                // ResourceA to 0.
                if (Random.Range(0, 100) < 45)
                {
                    Target = Origin;
                }
                else
                {
                    Target = Owner.GetTile().FindNearbyItem(Owner, false);
                }
                if (Origin == Target)
                {
                    CurrentAction.ResourceB++;
                }
                if (CurrentAction.ResourceB >= CurrentAction.GetOutputF(null))
                {
                    CurrentAction.ResourceA = 0;
                }
                break;
            case SkillKind.Cleave:
                // Random.Range(0, 100) yields 0 to 99, so output D works as a percentage. With D =
                // 30, Cleave hits every enemy on 30 of the 100 values and hits only Target
                // otherwise.
                if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                {
                    foreach (BoardUnit unit in units)
                    {
                        if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                        {
                            damage += HitTarget(unit);
                        }
                    }
                }
                else
                {
                    damage = HitTarget(Target);
                }
                break;
            case SkillKind.Sacrifice:
            case SkillKind.Sweep:
            case SkillKind.Siphon:
                // These kinds always hit every enemy with stats. For Siphon, MoveToFront has
                // already lowered those enemies' defense before the hits land.
                foreach (BoardUnit unit in units)
                {
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        damage += HitTarget(unit);
                    }
                }
                break;
            default:
                damage = HitTarget(Target);
                break;
        }
        return damage;
    }

    private int HitTarget(BoardUnit target)
    {
        // The base quality comes from the owner slot's crit chance, read as a percentage. Siphon
        // can still force a critical below.
        HitType quality = Owner.GetSlot().GetCritChance() > Random.Range(0, 100) ? HitType.Critical : HitType.Normal;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Siphon:
                // Siphon is critical against any target whose buffed defense is below the owner's;
                // the defense it took in MoveToFront makes this more likely.
                if (target.GetStats(false).GetDefWithBuff() < Owner.GetStats(false).GetDefWithBuff())
                {
                    quality = HitType.Critical;
                }
                break;
            case SkillKind.Flurry:
                // Flurry sets bonusDamage only when the owner out-defends this target. Owner 60
                // against target 20 with ratio 0.5 gives 20; otherwise the value from the previous
                // hit, or the 0 from MoveToFront, stays.
                if (Owner.GetStats(false).GetDefWithBuff() > target.GetStats(false).GetDefWithBuff())
                {
                    bonusDamage = (int)((Owner.GetStats(false).GetDefWithBuff() - target.GetStats(false).GetDefWithBuff()) * CurrentAction.GetOutputARatio(null));
                }
                break;
            case SkillKind.Ricochet:
                bonusDamage = (int)(Owner.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputARatio(null));
                break;
        }

        // Damage is total attack × (1 + QiangRatio), truncated, plus bonusDamage. Attack 100,
        // ratio 0.2 and bonus 15 give 135. The value ApplyDamage returns decides the on-hit
        // effects below.
        int damage = target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetQiangRatio())) + bonusDamage, quality, AttackType.Melee, CurrentAction, false);

        if (CurrentAction.Visuals == SkillKind.DoubleStrike)
        {
            // DoubleStrike adds a second hit that is always critical, worth the owner's buffed
            // defense × ratio A. Its result is not added to the damage returned.
            int extraDamage = target.ApplyDamage(Owner, (int)(Owner.GetStats(false).GetDefWithBuff() * CurrentAction.GetOutputARatio(null)), HitType.Critical, AttackType.Melee, CurrentAction, false);
            if (extraDamage > 0)
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeShare(""), null);
            }
        }
        else if (CurrentAction.Visuals == SkillKind.Siphon)
        {
            // Siphon clears IsActive after every hit, whatever damage the hit dealt.
            CurrentAction.IsActive = false;
        }

        // Stat changes, the sound and the popup happen only when the hit dealt damage.
        if (damage > 0)
        {
            switch (CurrentAction.Visuals)
            {
                case SkillKind.ShieldBash:
                    // ShieldBash moves output F defense from the target to the owner, but only
                    // while the target's buffed defense is still positive.
                    if (target.GetStats(false).GetDefWithBuff() > 0)
                    {
                        target.AddDefense(-CurrentAction.GetOutputF(null));
                        Owner.AddDefense(CurrentAction.GetOutputF(null));
                    }
                    break;
                case SkillKind.Ricochet:
                    // Ricochet gives defense while the owner is above half HP, and heals by output
                    // H at or below half.
                    if (Owner.GetStats(false).GetHpRatio() > 0.5f)
                    {
                        Owner.AddDefense(CurrentAction.GetOutputG(null));
                    }
                    else
                    {
                        Owner.ChangeHealth(CurrentAction.GetOutputH(null), null, null, true, HitType.Normal, false, false);
                    }
                    break;
                case SkillKind.Sweep:
                    if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                    {
                        // A damaging Sweep hit adds Archer stacks with a chance of output D
                        // percent, and always lowers the target's agility by output G.
                        target.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(CurrentAction.GetOutputF(null));
                    }
                    target.AddAgility(-CurrentAction.GetOutputG(null));
                    break;
                case SkillKind.Crush:
                    target.AddDefense(-CurrentAction.GetOutputF(null));
                    break;
            }
            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeShare(""), null);
            ShowPopup(target, StringDecoder.DecodeShare(""), 1.5f);
        }

        // Cleave lowers the target's offset and speed whether or not the hit dealt damage, but
        // only when the owner's buffed defense beats the target's.
        if (CurrentAction.Visuals == SkillKind.Cleave && Owner.GetStats(false).GetDefWithBuff() > target.GetStats(false).GetDefWithBuff())
        {
            target.AddOffset(-CurrentAction.GetOutputF(null));
            target.AddSpeed(-CurrentAction.GetOutputF(null));
        }
        return damage;
    }

    protected override void ResetState()
    {
        // For Siphon, each drained enemy gets its recorded defense back, and the owner loses the
        // same amount of attack.
        if (CurrentAction.Visuals == SkillKind.Siphon)
        {
            //归还夺取的防御
            foreach (DictionaryEntry entry in stolenDefense)
            {
                int amount = (int)entry.Value;
                ((BoardUnit)entry.Key).AddDefense(amount);
                Owner.AddAttack(-amount);
            }
            // If the owner's buffed attack ends below its base, the attack buff is cleared and
            // AddAttack(0) is called after it, the same pair SkillEffect.EndTurn uses.
            if (Owner.GetStats(false).GetAtkWithBuff() < Owner.GetStats(false).GetAtk())
            {
                Owner.GetStats(false).ClearAtkBuff();
                Owner.AddAttack(0);
            }
            // Emptied here so the next Siphon setup can Add the same units again.
            stolenDefense.Clear();
        }
        base.ResetState();
    }
}
