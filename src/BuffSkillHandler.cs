/*
 * Handles single-target melee skills that combine temporary stat buffs with conditional hits.
 * MoveToFront resets per-cast fields and, for Sword-school actions, applies a temporary buff and
 * gathers data such as the board-wide stat sum. Strike decides which units to hit, checking the
 * chance-based Rage and Curse procs first. BuffHit computes one hit, its bonus and its
 * after-effects. tempBuff records each temporary buff added during the cast, so ResetState can
 * take it back off.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BuffSkillHandler : UnitActor
{
    /// <summary>
    /// Sum of attack, defense, speed and focus (with buffs) over every unit with stats. It is
    /// computed for Duel in MoveToFront and scaled by ratio A into the Duel bonus.
    /// </summary>
    private int statTotal;
    /// <summary>
    /// Net temporary buff applied to the owner during this cast. ResetState subtracts it, so each
    /// AddTmBuff in this class also adds into this field.
    /// </summary>
    private int tempBuff;
    /// <summary>
    /// True when exactly one enemy existed at Duel setup, which makes Duel hits critical. Only the
    /// Duel case assigns it, so other casts keep the last value.
    /// </summary>
    private bool soloEnemy;
    /// <summary>
    /// Missing-health buff from the latest Desperation hit; it is already folded into tempBuff.
    /// </summary>
    private int missingHpBonus;

    public BuffSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        // Both fields are reset every cast. Only Duel accumulates statTotal, while tempBuff is
        // filled by the buff cases and by Desperation hits.
        statTotal = 0;
        tempBuff = 0;
        // The buff switch sits inside the Sword check, so actions from other schools receive no
        // setup buff.
        if (CurrentAction.Owner == SkillSchool.Sword)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());

            switch (CurrentAction.Visuals)
            {
                case SkillKind.Guard:
                    BoardUnit front = Owner.GetTile().GetFront();
                    BoardUnit back = Owner.GetTile().GetBack();
                    if (front.Side == Owner.Side || back.Side != Owner.Side)
                    {
                        CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
                    }
                    else
                    {
                        CurrentAction.ResourceA = 0;
                    }
                    break;

                case SkillKind.bcw:
                    tempBuff = -CurrentAction.GetOutputD(null);
                    Owner.GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Whirlwind:
                    // The integer division happens first. For example, speed 45, output G 10 and
                    // output F 3 give 3 * 4 = 12, and speeds below G give no buff.
                    tempBuff = CurrentAction.GetOutputF(null) * (Owner.GetStats(false).GetSpdWithBuff() / CurrentAction.GetOutputG(null));
                    Owner.GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Shatter:
                    tempBuff = CurrentAction.GetOutputD(null);
                    Owner.GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Duel:
                    int enemies = 0;
                    tempBuff = CurrentAction.GetOutputD(null);
                    Owner.GetStats(false).AddTmBuff(tempBuff);
                    // Stats are summed over every unit with stats on both sides, the owner
                    // included, but enemies are counted without the stats check.
                    foreach (BoardUnit unit in Owner.battle.Units)
                    {
                        Combatant stats = unit.GetStats(false);
                        if (stats != null)
                        {
                            statTotal += stats.GetAtkWithBuff() + stats.GetDefWithBuff() + stats.GetSpdWithBuff() + stats.GetFocusWithBuff();
                        }
                        if (Owner.Side != unit.Side)
                        {
                            enemies++;
                        }
                    }
                    soloEnemy = enemies == 1;
                    break;
            }
        }
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    /// <summary>
    /// In the multi-target branches hurt is overwritten for each enemy, so the value returned is
    /// the last enemy's hit. bda is the exception and returns the sum.
    /// </summary>
    protected override int Strike()
    {
        int hurt = 0;
        // The Rage action's output D is rolled as a percent chance whatever the current action is.
        // On success, every enemy with stats is hit and the kind logic below is skipped.
        if (GetAction(SkillKind.Rage).GetOutputD(null) > Random.Range(0, 100))
        {
            foreach (BoardUnit unit in Owner.battle.Units)
            {
                if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                {
                    hurt = BuffHit(unit);
                }
            }
            return hurt;
        }

        // Curse proc: one hit on Target plus Healer stacks from the current action's output F,
        // then return.
        if (GetAction(SkillKind.Curse).GetOutputD(null) > Random.Range(0, 100))
        {
            hurt = BuffHit(Target);
            Target.aura.GetModule(ModuleManager.ModuleKind.Healer).AddStacks(CurrentAction.GetOutputF(null));
            return hurt;
        }

        switch (CurrentAction.Visuals)
        {
            case SkillKind.Tide:
                // Tide alternates by round. On even rounds it heals every ally with stats by ratio
                // B of the owner's defense and then breaks to the single hit on Target at the end.
                // On odd rounds it hits every enemy instead.
                if (Owner.battle.Round % 2 == 0)
                {
                    foreach (BoardUnit unit in Owner.battle.Units)
                    {
                        if (unit.GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth((int)(CurrentAction.GetOutputBRatio(null) * Owner.GetStats(false).GetDefWithBuff()), null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                else
                {
                    foreach (BoardUnit unit in Owner.battle.Units)
                    {
                        if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                        {
                            hurt = BuffHit(unit);
                        }
                    }
                    return hurt;
                }
                break;

            // bda sums damage over all enemies. If any damage landed, it splits ratio B of it
            // evenly among allies with stats, the owner included when it has stats.
            case SkillKind.bda:
                List<BoardUnit> units = Owner.battle.Units;
                foreach (BoardUnit unit in units)
                {
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt += BuffHit(unit);
                    }
                }
                if (hurt > 0)
                {
                    int allies = 0;
                    foreach (BoardUnit unit in units)
                    {
                        if (unit.GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            allies++;
                        }
                    }
                    // The ratio is applied before the integer division: 200 damage, ratio B 0.3
                    // and 3 allies heal 20 each.
                    int heal = (int)(hurt * CurrentAction.GetOutputBRatio(null)) / allies;
                    foreach (BoardUnit unit in units)
                    {
                        if (unit.GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth(heal, null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                return hurt;

            case SkillKind.Shatter:
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            case SkillKind.Inspire:
                hurt = BuffHit(Target);
                // Target is replaced with a unit found near the owner after the hit, so the next
                // strike of this action aims there.
                Target = Owner.GetTile().FindNearbyItem(Owner, false);
                if (hurt > 0)
                {
                    int mode = CurrentAction.ResourceA;
                    int boost = (int)(hurt * CurrentAction.GetOutputBRatio(null));
                    foreach (BoardUnit unit in Owner.battle.Units)
                    {
                        if (unit.GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            // ResourceA picks the stat raised on every ally: 2 for attack, 1 for
                            // defense, 0 for speed; other values grant nothing. The boost is ratio
                            // B of the damage dealt.
                            switch (mode)
                            {
                                case 2:
                                    unit.AddAttack(boost);
                                    break;
                                case 1:
                                    unit.AddDefense(boost);
                                    break;
                                case 0:
                                    unit.AddSpeed(boost);
                                    break;
                            }
                        }
                    }
                }
                return hurt;

            case SkillKind.Duel:
                foreach (BoardUnit unit in Owner.battle.Units)
                {
                    if (unit.GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            // These kinds hit Target once and then retarget the same way Inspire does.
            case SkillKind.Pin:
            case SkillKind.bcw:
            case SkillKind.Gamble:
            case SkillKind.bcy:
                hurt = BuffHit(Target);
                Target = Owner.GetTile().FindNearbyItem(Owner, false);
                return hurt;
        }

        // Kinds not listed, and Tide on even rounds, end with a single hit on Target.
        hurt = BuffHit(Target);
        return hurt;
    }

    /// <summary>
    /// Resolves one hit on target and returns its damage, or 0 when the target has no stats. The
    /// first switch sets a flat bonus or a damage scale per kind, and the second picks the hit
    /// type. A percent roll on the owner's total defense then chooses between a stronger hit and a
    /// weaker one.
    /// </summary>
    private int BuffHit(BoardUnit target)
    {
        int total = 0;
        int bonus = 0;
        float scale = 1f;
        AttackType attackType = AttackType.Melee;
        if (target.GetStats(false) != null)
        {
            switch (CurrentAction.Visuals)
            {
                case SkillKind.Mirror:
                    bonus = (int)(target.GetStats(false).GetAtkWithBuff() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Tide:
                    bonus = (int)(Owner.GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.bda:
                    bonus = (int)(Owner.GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Gamble:
                    // Random.Range with integers excludes the upper bound. For example, attack
                    // 200, output B 20 and output A 50 roll -20 to 49, giving a bonus from -40 to
                    // 98.
                    bonus = (int)(Owner.GetTotalAttack() * (float)Random.Range(-CurrentAction.GetOutputB(null), CurrentAction.GetOutputA(null)) / 100f);
                    break;
                case SkillKind.Shatter:
                    bonus = (int)(Owner.GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    target.AddDefense(-(int)(CurrentAction.GetOutputBRatio(null) * Owner.GetStats(false).GetNl()));
                    break;
                // Desperation stacks another temporary buff on every hit and records it in
                // tempBuff for ResetState. Its bonus is the owner's four stats scaled by ratio B
                // and by the missing health fraction: stats 400, ratio B 0.5 and HP ratio 0.25
                // give 150.
                case SkillKind.Desperation:
                    missingHpBonus = (int)((Owner.GetStats(false).GetMaxHp() - Owner.GetStats(false).GetHp()) * CurrentAction.GetOutputARatio(null));
                    tempBuff += missingHpBonus;
                    Owner.GetStats(false).AddTmBuff(missingHpBonus);
                    bonus = (int)((Owner.GetTotalAttack() + Owner.GetStats(false).GetDefWithBuff() + Owner.GetStats(false).GetSpdWithBuff() + Owner.GetStats(false).GetFocusWithBuff())
                                  * CurrentAction.GetOutputBRatio(null) * (1f - Owner.GetStats(false).GetHpRatio()));
                    break;
                case SkillKind.Inspire:
                    bonus = -(int)(Owner.GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Duel:
                    bonus = (int)(statTotal * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Whirlwind:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetSpdWithBuff());
                    break;
                case SkillKind.Weaken:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Combo:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetSpdWithBuff());
                    break;
                case SkillKind.Rage:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Guard:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * Owner.GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Curse:
                    bonus = CurrentAction.GetOutputG(null) * Owner.aura.ComputeWeight();
                    break;
                case SkillKind.bcy:
                    // bcy lowers the whole hit by ratio A instead of adding a bonus: ratio A 0.2
                    // leaves 80% damage.
                    scale = 1f - CurrentAction.GetOutputARatio(null);
                    break;
            }

            int hurt = 0;
            HitType hitType = HitType.Normal;
            switch (CurrentAction.Visuals)
            {
                case SkillKind.bcy:
                    // bcy's crit chance equals the owner's current HP ratio, so a unit at 70%
                    // health crits about 70% of the time.
                    if (Owner.GetStats(false).GetHpRatio() > Random.Range(0f, 1f))
                    {
                        hitType = HitType.Critical;
                    }
                    break;
                case SkillKind.Duel:
                    if (soloEnemy)
                    {
                        hitType = HitType.Critical;
                    }
                    break;
            }

            // GetTotalDefense acts as a percent chance for the strong branch. At 0 or below it
            // never triggers, and at 100 or above it always does.
            if (Owner.GetTotalDefense() > Random.Range(0, 100))
            {
                // Strong hit: attack times (1.5 + OffsetX + Jian ratio), plus bonus, then scale.
                // Attack 100, OffsetX 0.2, Jian ratio 0.3 and bonus 20 give 220.
                hurt = target.ApplyDamage(Owner, (int)((Owner.GetTotalAttack() * (1.5f + Owner.GetSlot().OffsetX + Owner.GetStats(false).GetJianRatio()) + bonus) * scale), hitType, attackType, CurrentAction, true);
                total += hurt;
                if (CurrentAction.Visuals == SkillKind.bcy)
                {
                    // bcy counts strong hits in ResourceB and zeroes ResourceA once the count
                    // reaches output F.
                    CurrentAction.ResourceB++;
                    if (CurrentAction.ResourceB >= CurrentAction.GetOutputF(null))
                    {
                        CurrentAction.ResourceA = 0;
                    }
                }
                if (hurt > 0)
                {
                    switch (CurrentAction.Visuals)
                    {
                        case SkillKind.bdb:
                            Owner.ChangeHealth((int)(CurrentAction.GetOutputARatio(null) * (Owner.GetStats(false).GetMaxHp() - Owner.GetStats(false).GetHp())), null, null, true, HitType.Normal, false, false);
                            break;
                        case SkillKind.Pin:
                            if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                            {
                                target.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;
                        case SkillKind.Rage:
                            Owner.AddAttack(CurrentAction.GetOutputF(null));
                            break;
                        case SkillKind.Curse:
                            target.AddAttack(-CurrentAction.GetOutputH(null));
                            break;
                    }
                }
            }
            else
            {
                // Weak hit: ratio B of the bdb action, applied to speed, is added to the bonus,
                // and the multiplier drops to 1 + Jian ratio (the example above gives 150 before
                // the speed bonus). The owner also gains attack equal to the slot duration, and
                // the Combo action's ResourceA is cleared.
                bonus += (int)(GetAction(SkillKind.bdb).GetOutputBRatio(null) * Owner.GetStats(false).GetSpdWithBuff());
                hurt = target.ApplyDamage(Owner, (int)((Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetJianRatio()) + bonus) * scale), hitType, attackType, CurrentAction, false);
                total += hurt;
                Owner.AddAttack(Owner.GetSlot().GetDuration());
                GetAction(SkillKind.Combo).ResourceA = 0;
            }

            // The post-hit effects use the hurt of whichever branch ran.
            if (hurt > 0)
            {
                switch (CurrentAction.Visuals)
                {
                    case SkillKind.Guard:
                        BoardUnit ally = Owner.GetTile().FindLowestValueItemOf(Owner.Side);
                        if (ally != null)
                        {
                            ally.ChangeHealth((int)(hurt * CurrentAction.GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                        }
                        break;
                    case SkillKind.bcw:
                        if (CurrentAction.GetOutputE(null) > Random.Range(0, 100))
                        {
                            target.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                        }
                        break;
                    case SkillKind.Weaken:
                    case SkillKind.bda:
                        target.AddAttack(-CurrentAction.GetOutputF(null));
                        break;
                    case SkillKind.Whirlwind:
                        // Whirlwind walks every unit on the target's tile, sorted by distance, and
                        // raises BonusPercent by output B before each one. Each unit therefore
                        // gets (1 - bonus ratio) of total as the ratio grows. Allies are healed by
                        // that amount and enemies take it as splash.
                        foreach (BoardUnit unit in target.GetTile().GetItemsSortedByDistance(target))
                        {
                            CurrentAction.BonusPercent += CurrentAction.GetOutputB(null);
                            if (unit.Side == Owner.Side)
                            {
                                unit.ChangeHealth((int)(total * (1f - CurrentAction.GetBonusRatio())), null, null, true, HitType.Normal, false, false);
                            }
                            else
                            {
                                unit.ApplyDamage(Owner, (int)(total * (1f - CurrentAction.GetBonusRatio())), HitType.Normal, AttackType.Splash, CurrentAction, false);
                            }
                        }
                        break;
                }
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeC("DHRrX2ppYW4="), null);
                ShowPopup(target, StringDecoder.DecodeC(""), 1.5f);
            }
            else
            {
                // A hit that did no damage also clears the Combo action's ResourceA.
                GetAction(SkillKind.Combo).ResourceA = 0;
            }
        }

        return total;
    }

    protected override void ResetState()
    {
        // Removes every temporary buff stacked during the cast before the base reset runs.
        Owner.GetStats(false).AddTmBuff(-tempBuff);
        base.ResetState();
    }
}
