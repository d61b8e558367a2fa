/*
 * Resolves area attacks for a unit. MoveToFront prepares per-cast state, Strike picks how many
 * blast centres to use, and RangeDamage deals the damage for one blast. Each blast hits every
 * enemy with stats whose home position lies within 250 units of the centre: the centre unit takes
 * full damage and the others take a splash share scaled by the slot's OffsetX. The bonusDamage
 * field links these calls: MoveToFront computes it per skill kind before striking, and a Momentum
 * hit can replace it partway through a blast. OnTick only advances movement.
 */
using UnityEngine;
using DG.Tweening;

public class AreaSkillHandler : UnitActor
{
    /// <summary>
    /// Extra flat damage added to each blast hit. MoveToFront sets it from the skill kind, and for
    /// Momentum RangeDamage overwrites it after the centre unit is hit.
    /// </summary>
    private int bonusDamage;

    public AreaSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        // Blade-school actions get ResourceA seeded from output I, an orange popup with the action
        // name, and experience from the owner's CritStrike before any kind-specific setup.
        if (CurrentAction.Owner == SkillSchool.Blade)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
        }

        // Cleared before the switch so that kinds without a case here strike with no bonus carried
        // over from a previous cast.
        bonusDamage = 0;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Bleed:
                // Bleed stores the target's Rogue stack count divided by output F in ResourceA.
                // RangeDamage later adds Rogue stacks only while this value is zero or below.
                CurrentAction.ResourceA = Target.aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks() / CurrentAction.GetOutputF(null);
                bonusDamage = (int)(Owner.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.Momentum:
                // Momentum starts with a negative bonus, so the first hit is weaker until
                // RangeDamage replaces it. For example, total attack 200 and ratio A 0.25 give
                // -50.
                bonusDamage = -(int)(Owner.GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.bew:
                bonusDamage = (int)(Owner.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.Fury:
                // Fury scales with missing health: max HP 1000, current HP 400 and ratio A 0.1
                // give a bonus of 60.
                bonusDamage = (int)((Owner.GetStats(false).GetMaxHp() - Owner.GetStats(false).GetHp()) * CurrentAction.GetOutputARatio(null));
                break;
        }
    }

    /// <summary>
    /// Deals one blast centred on target and returns the summed ApplyDamage results of the non-Fury
    /// hits. Fury hits continue past the accumulation and the status effects, so they add nothing
    /// to the result.
    /// </summary>
    private int RangeDamage(BoardUnit target)
    {
        int total = 0;
        HitType hitType = HitType.Normal;
        foreach (BoardUnit unit in Owner.battle.Units)
        {
            // Own-side units and units without stats are skipped. Distance is measured between
            // home positions with a strict 250 limit.
            if (unit.GetStats(false) != null && unit.Side != Owner.Side
                && Vector2.Distance(unit.GetHomePosition(), target.GetHomePosition()) < 250f)
            {
                // The per-unit copy lets the kinds below override the bonus for this unit alone
                // without touching bonusDamage.
                int bonus = bonusDamage;
                switch (CurrentAction.Visuals)
                {
                    case SkillKind.Flat:
                        bonus = CurrentAction.GetOutputF(null);
                        break;

                    case SkillKind.Slow:
                        bonus = (int)(unit.GetStats(false).GetHp() * CurrentAction.GetOutputARatio(null));
                        break;

                    case SkillKind.Gust:
                        bonus = (int)(unit.GetStats(false).GetSpdWithBuff() * CurrentAction.GetOutputARatio(null));
                        break;

                    case SkillKind.Frost:
                        // Frost counts every unit in the battle that has stats, allies included,
                        // so its bonus grows with the total number of combatants. For example,
                        // attack 100, 6 units and ratio A 0.05 give 30.
                        int alive = 0;
                        foreach (BoardUnit other in Owner.battle.Units)
                        {
                            if (other.GetStats(false) != null)
                            {
                                alive++;
                            }
                        }
                        bonus = (int)(Owner.GetTotalAttack() * alive * CurrentAction.GetOutputARatio(null));
                        break;

                    // Fury hits are always critical. They use continue to skip the generic hit
                    // code and the on-hit switch below.
                    case SkillKind.Fury:
                        if (unit == target)
                        {
                            unit.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus, HitType.Critical, AttackType.Melee, CurrentAction, false);
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                            ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                            continue;
                        }
                        unit.ApplyDamage(Owner, (int)(((int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus) * Owner.GetSlot().OffsetX), HitType.Critical, AttackType.Splash, CurrentAction, false);
                        NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                        ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                        continue;
                }

                // The centre unit takes (int)(attack * (1 + Dao ratio)) + bonus as melee, and the
                // others take that sum times OffsetX as splash. With attack 100, Dao ratio 0.2,
                // bonus 30 and OffsetX 0.5, the centre takes 150 and the neighbours take 75.
                int hurt;
                if (unit == target)
                {
                    hurt = unit.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                    ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                    // Momentum turns the damage just dealt into the new bonusDamage through ratio
                    // B. Units processed later in this blast, and later blasts, use that value
                    // until MoveToFront resets it.
                    if (CurrentAction.Visuals == SkillKind.Momentum)
                    {
                        bonusDamage = (int)(hurt * CurrentAction.GetOutputBRatio(null));
                    }
                }
                else
                {
                    hurt = unit.ApplyDamage(Owner, (int)(((int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus) * Owner.GetSlot().OffsetX), hitType, AttackType.Splash, CurrentAction, false);
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                    ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                }

                total += hurt;
                // Status effects land only on units that actually took damage.
                if (hurt > 0)
                {
                    switch (CurrentAction.Visuals)
                    {
                        case SkillKind.Frost:
                            unit.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.Bleed:
                            if (CurrentAction.ResourceA <= 0)
                            {
                                unit.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;

                        case SkillKind.Slow:
                            unit.AddSpeed(-CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.Blaze:
                            unit.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.bew:
                            // Random.Range with integer bounds returns 0 to 99, so output D acts
                            // as a percent chance: D = 30 succeeds on 30 of 100 rolls.
                            if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                            {
                                unit.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;
                    }
                }
            }
        }

        return total;
    }

    /// <summary>
    /// Blaze, Frost and Fury fire one blast centred on each enemy, so enemies standing close
    /// together are hit once per nearby centre. Other kinds fire a single blast on Target.
    /// </summary>
    protected override int Strike()
    {
        int hurt = 0;
        SkillKind effect = CurrentAction.Visuals;
        if (effect == SkillKind.Blaze || effect == SkillKind.Frost || effect == SkillKind.Fury)
        {
            // No stats check is made here, because RangeDamage filters the units it damages.
            foreach (BoardUnit unit in Owner.battle.Units)
            {
                if (unit.Side != Owner.Side)
                {
                    hurt += RangeDamage(unit);
                }
            }

            if (CurrentAction.Visuals == SkillKind.Blaze)
            {
                // Blaze then pools Fire stacks from every unit on both sides, counted after the
                // blasts added theirs, and splits the pool across the enemies. For example, 12
                // stacks, output G 5 and 3 enemies give 20 critical splash damage each. This
                // damage is not included in the returned total.
                int fireStacks = 0;
                int enemies = 0;
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    fireStacks += unit.aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
                    if (unit.Side != Owner.Side)
                    {
                        enemies++;
                    }
                }
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    if (unit.Side != Owner.Side)
                    {
                        unit.ApplyDamage(Owner, fireStacks * CurrentAction.GetOutputG(null) / enemies, HitType.Critical, AttackType.Splash, CurrentAction, false);
                    }
                }
            }
        }
        else
        {
            hurt = RangeDamage(Target);
        }

        return hurt;
    }

    protected override void ResetState()
    {
        base.ResetState();
    }
}
