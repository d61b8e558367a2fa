using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BuffSkillHandler : UnitActor
{
    private int statTotal;
    private int tempBuff;
    private bool soloEnemy;
    private int missingHpBonus;

    public BuffSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        statTotal = 0;
        tempBuff = 0;
        if (CurrentAction.Owner == SkillSchool.Sword)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            ((BattleUnit)Owner).jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(((BattleUnit)Owner).GetStats(false).CritStrike());

            switch (CurrentAction.Visuals)
            {
                case SkillKind.Guard:
                    BoardUnit front = ((BattleUnit)Owner).GetTile().GetFront();
                    BoardUnit back = ((BattleUnit)Owner).GetTile().GetBack();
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
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Whirlwind:
                    tempBuff = CurrentAction.GetOutputF(null) * (((BattleUnit)Owner).GetStats(false).GetSpdWithBuff() / CurrentAction.GetOutputG(null));
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Shatter:
                    tempBuff = CurrentAction.GetOutputD(null);
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillKind.Duel:
                    int enemies = 0;
                    tempBuff = CurrentAction.GetOutputD(null);
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                    {
                        Combatant stats = ((BattleUnit)unit).GetStats(false);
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

    protected override int Strike()
    {
        int hurt = 0;
        if (GetAction(SkillKind.Rage).GetOutputD(null) > Random.Range(0, 100))
        {
            foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
            {
                if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                {
                    hurt = BuffHit(unit);
                }
            }
            return hurt;
        }

        if (GetAction(SkillKind.Curse).GetOutputD(null) > Random.Range(0, 100))
        {
            hurt = BuffHit(Target);
            ((BattleUnit)Target).aura.GetModule(ModuleManager.ModuleKind.Healer).AddStacks(CurrentAction.GetOutputF(null));
            return hurt;
        }

        switch (CurrentAction.Visuals)
        {
            case SkillKind.Tide:
                if (((BattleUnit)Owner).battle.Round % 2 == 0)
                {
                    foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth((int)(CurrentAction.GetOutputBRatio(null) * ((BattleUnit)Owner).GetStats(false).GetDefWithBuff()), null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                else
                {
                    foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                        {
                            hurt = BuffHit(unit);
                        }
                    }
                    return hurt;
                }
                break;

            case SkillKind.bda:
                List<BoardUnit> units = ((BattleUnit)Owner).battle.Units;
                foreach (BoardUnit unit in units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                if (hurt > 0)
                {
                    int allies = 0;
                    foreach (BoardUnit unit in units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            allies++;
                        }
                    }
                    int heal = (int)(hurt * CurrentAction.GetOutputBRatio(null)) / allies;
                    foreach (BoardUnit unit in units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth(heal, null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                return hurt;

            case SkillKind.Shatter:
                foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            case SkillKind.Inspire:
                hurt = BuffHit(Target);
                Target = ((BattleUnit)Owner).GetTile().FindNearbyItem(Owner, false);
                if (hurt > 0)
                {
                    int mode = CurrentAction.ResourceA;
                    int boost = (int)(hurt * CurrentAction.GetOutputBRatio(null));
                    foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            switch (mode)
                            {
                                case 2:
                                    ((BattleUnit)unit).AddAttack(boost);
                                    break;
                                case 1:
                                    ((BattleUnit)unit).AddDefense(boost);
                                    break;
                                case 0:
                                    ((BattleUnit)unit).AddSpeed(boost);
                                    break;
                            }
                        }
                    }
                }
                return hurt;

            case SkillKind.Duel:
                foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            case SkillKind.Pin:
            case SkillKind.bcw:
            case SkillKind.Gamble:
            case SkillKind.bcy:
                hurt = BuffHit(Target);
                Target = ((BattleUnit)Owner).GetTile().FindNearbyItem(Owner, false);
                return hurt;
        }

        hurt = BuffHit(Target);
        return hurt;
    }

    private int BuffHit(BoardUnit target)
    {
        int total = 0;
        int bonus = 0;
        float scale = 1f;
        AttackType attackType = AttackType.Melee;
        if (((BattleUnit)target).GetStats(false) != null)
        {
            switch (CurrentAction.Visuals)
            {
                case SkillKind.Mirror:
                    bonus = (int)(((BattleUnit)target).GetStats(false).GetAtkWithBuff() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Tide:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.bda:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Gamble:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * (float)Random.Range(-CurrentAction.GetOutputB(null), CurrentAction.GetOutputA(null)) / 100f);
                    break;
                case SkillKind.Shatter:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    ((BattleUnit)target).AddDefense(-(int)(CurrentAction.GetOutputBRatio(null) * ((BattleUnit)Owner).GetStats(false).GetNl()));
                    break;
                case SkillKind.Desperation:
                    missingHpBonus = (int)((((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp()) * CurrentAction.GetOutputARatio(null));
                    tempBuff = missingHpBonus;
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    bonus = (int)((((BattleUnit)Owner).GetTotalAttack() + ((BattleUnit)Owner).GetStats(false).GetDefWithBuff() + ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff() + ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff())
                                  * CurrentAction.GetOutputBRatio(null) * (1f - ((BattleUnit)Owner).GetStats(false).GetHpRatio()));
                    break;
                case SkillKind.Inspire:
                    bonus = -(int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Duel:
                    bonus = (int)(statTotal * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Whirlwind:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                    break;
                case SkillKind.Weaken:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Combo:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                    break;
                case SkillKind.Rage:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Guard:
                    bonus = (int)(CurrentAction.GetOutputARatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillKind.Curse:
                    bonus = CurrentAction.GetOutputG(null) * ((BattleUnit)Owner).aura.ComputeWeight();
                    break;
                case SkillKind.bcy:
                    scale = 1f - CurrentAction.GetOutputARatio(null);
                    break;
            }

            int hurt = 0;
            HitType hitType = HitType.Normal;
            switch (CurrentAction.Visuals)
            {
                case SkillKind.bcy:
                    if (((BattleUnit)Owner).GetStats(false).GetHpRatio() > Random.Range(0f, 1f))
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

            if (((BattleUnit)Owner).GetTotalDefense() > Random.Range(0, 100))
            {
                hurt = target.ApplyDamage(Owner, (int)((((BattleUnit)Owner).GetTotalAttack() * (1.5f + ((BattleUnit)Owner).GetSlot().OffsetX + ((BattleUnit)Owner).GetStats(false).GetJianRatio()) + bonus) * scale), hitType, attackType, CurrentAction, true);
                total += hurt;
                if (CurrentAction.Visuals == SkillKind.bcy)
                {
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
                            Owner.ChangeHealth((int)(CurrentAction.GetOutputARatio(null) * (((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp())), null, null, true, HitType.Normal, false, false);
                            break;
                        case SkillKind.Pin:
                            if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                            {
                                ((BattleUnit)target).aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;
                        case SkillKind.Rage:
                            ((BattleUnit)Owner).AddAttack(CurrentAction.GetOutputF(null));
                            break;
                        case SkillKind.Curse:
                            ((BattleUnit)target).AddAttack(-CurrentAction.GetOutputH(null));
                            break;
                    }
                }
            }
            else
            {
                bonus += (int)(GetAction(SkillKind.bdb).GetOutputBRatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                hurt = target.ApplyDamage(Owner, (int)((((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetJianRatio()) + bonus) * scale), hitType, attackType, CurrentAction, false);
                total += hurt;
                ((BattleUnit)Owner).AddAttack(((BattleUnit)Owner).GetSlot().GetDuration());
                GetAction(SkillKind.Combo).ResourceA = 0;
            }

            if (hurt > 0)
            {
                switch (CurrentAction.Visuals)
                {
                    case SkillKind.Guard:
                        BoardUnit ally = ((BattleUnit)Owner).GetTile().FindLowestValueItemOf(Owner.Side);
                        if (ally != null)
                        {
                            ally.ChangeHealth((int)(hurt * CurrentAction.GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                        }
                        break;
                    case SkillKind.bcw:
                        if (CurrentAction.GetOutputE(null) > Random.Range(0, 100))
                        {
                            ((BattleUnit)target).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                        }
                        break;
                    case SkillKind.Weaken:
                    case SkillKind.bda:
                        ((BattleUnit)target).AddAttack(-CurrentAction.GetOutputF(null));
                        break;
                    case SkillKind.Whirlwind:
                        foreach (BoardUnit unit in ((BattleUnit)target).GetTile().GetItemsSortedByDistance(target))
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
                GetAction(SkillKind.Combo).ResourceA = 0;
            }
        }

        return total;
    }

    protected override void ResetState()
    {
        ((BattleUnit)Owner).GetStats(false).AddTmBuff(-tempBuff);
        base.ResetState();
    }
}
