using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BuffSkillHandler : UnitActor
{
    private int statTotal;
    private int tempBuff;
    private bool soloEnemy;
    private int missingHpBonus;

    public BuffSkillHandler(Combatant2 owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        statTotal = 0;
        tempBuff = 0;
        if (CurrentAction.Category == WeaponType.Sword)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.Charges = CurrentAction.GetMaxCharges(null);
            ((BattleUnit)Owner).jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.ApplyCrit(((BattleUnit)Owner).GetStats(false).CritStrike());

            switch (CurrentAction.Effect)
            {
                case SkillEffect.Guard:
                    Combatant2 front = ((BattleUnit)Owner).GetTile().GetFront();
                    Combatant2 back = ((BattleUnit)Owner).GetTile().GetBack();
                    if (front.Side == Owner.Side || back.Side != Owner.Side)
                    {
                        CurrentAction.Charges = CurrentAction.GetMaxCharges(null);
                    }
                    else
                    {
                        CurrentAction.Charges = 0;
                    }
                    break;

                case SkillEffect.Scorch:
                    tempBuff = -CurrentAction.GetChance(null);
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillEffect.Whirlwind:
                    tempBuff = CurrentAction.GetAmount(null) * (((BattleUnit)Owner).GetStats(false).GetSpdWithBuff() / CurrentAction.GetFactor(null));
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillEffect.Shatter:
                    tempBuff = CurrentAction.GetChance(null);
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    break;

                case SkillEffect.Duel:
                    int enemies = 0;
                    tempBuff = CurrentAction.GetChance(null);
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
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
        if (GetAction(SkillEffect.Rage).GetChance(null) > Random.Range(0, 100))
        {
            foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
            {
                if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                {
                    hurt = BuffHit(unit);
                }
            }
            return hurt;
        }

        if (GetAction(SkillEffect.Curse).GetChance(null) > Random.Range(0, 100))
        {
            hurt = BuffHit(Target);
            ((BattleUnit)Target).aura.GetModule(ModuleManager.ModuleKind.Healer).AddStacks(CurrentAction.GetAmount(null));
            return hurt;
        }

        switch (CurrentAction.Effect)
        {
            case SkillEffect.Tide:
                if (((BattleUnit)Owner).battle.Round % 2 == 0)
                {
                    foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth((int)(CurrentAction.GetSecondRatio(null) * ((BattleUnit)Owner).GetStats(false).GetDefWithBuff()), null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                else
                {
                    foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                        {
                            hurt = BuffHit(unit);
                        }
                    }
                    return hurt;
                }
                break;

            case SkillEffect.Siphon:
                List<Combatant2> units = ((BattleUnit)Owner).battle.Units;
                foreach (Combatant2 unit in units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                if (hurt > 0)
                {
                    int allies = 0;
                    foreach (Combatant2 unit in units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            allies++;
                        }
                    }
                    int heal = (int)(hurt * CurrentAction.GetSecondRatio(null)) / allies;
                    foreach (Combatant2 unit in units)
                    {
                        if (((BattleUnit)unit).GetStats(false) != null && unit.Side == Owner.Side)
                        {
                            unit.ChangeHealth(heal, null, null, true, HitType.Normal, false, false);
                        }
                    }
                }
                return hurt;

            case SkillEffect.Shatter:
                foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            case SkillEffect.Inspire:
                hurt = BuffHit(Target);
                Target = ((BattleUnit)Owner).GetTile().FindTarget(Owner, false);
                if (hurt > 0)
                {
                    int mode = CurrentAction.Charges;
                    int boost = (int)(hurt * CurrentAction.GetSecondRatio(null));
                    foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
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

            case SkillEffect.Duel:
                foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                {
                    if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side)
                    {
                        hurt = BuffHit(unit);
                    }
                }
                return hurt;

            case SkillEffect.Pin:
            case SkillEffect.Scorch:
            case SkillEffect.Gamble:
            case SkillEffect.Flurry:
                hurt = BuffHit(Target);
                Target = ((BattleUnit)Owner).GetTile().FindTarget(Owner, false);
                return hurt;
        }

        hurt = BuffHit(Target);
        return hurt;
    }

    private int BuffHit(Combatant2 target)
    {
        int total = 0;
        int bonus = 0;
        float scale = 1f;
        AttackType attackType = AttackType.Direct;
        if (((BattleUnit)target).GetStats(false) != null)
        {
            switch (CurrentAction.Effect)
            {
                case SkillEffect.Mirror:
                    bonus = (int)(((BattleUnit)target).GetStats(false).GetAtkWithBuff() * CurrentAction.GetRatio(null));
                    break;
                case SkillEffect.Tide:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetRatio(null));
                    break;
                case SkillEffect.Siphon:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetRatio(null));
                    break;
                case SkillEffect.Gamble:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * (float)Random.Range(-CurrentAction.GetSpread(null), CurrentAction.GetCooldown(null)) / 100f);
                    break;
                case SkillEffect.Shatter:
                    bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetRatio(null));
                    ((BattleUnit)target).AddDefense(-(int)(CurrentAction.GetSecondRatio(null) * ((BattleUnit)Owner).GetStats(false).GetNl()));
                    break;
                case SkillEffect.Desperation:
                    missingHpBonus = (int)((((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp()) * CurrentAction.GetRatio(null));
                    tempBuff = missingHpBonus;
                    ((BattleUnit)Owner).GetStats(false).AddTmBuff(tempBuff);
                    bonus = (int)((((BattleUnit)Owner).GetTotalAttack() + ((BattleUnit)Owner).GetStats(false).GetDefWithBuff() + ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff() + ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff())
                                  * CurrentAction.GetSecondRatio(null) * (1f - ((BattleUnit)Owner).GetStats(false).GetHpRatio()));
                    break;
                case SkillEffect.Inspire:
                    bonus = -(int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetRatio(null));
                    break;
                case SkillEffect.Duel:
                    bonus = (int)(statTotal * CurrentAction.GetRatio(null));
                    break;
                case SkillEffect.Whirlwind:
                    bonus = (int)(CurrentAction.GetRatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                    break;
                case SkillEffect.Weaken:
                    bonus = (int)(CurrentAction.GetRatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillEffect.Combo:
                    bonus = (int)(CurrentAction.GetRatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                    break;
                case SkillEffect.Rage:
                    bonus = (int)(CurrentAction.GetRatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillEffect.Guard:
                    bonus = (int)(CurrentAction.GetRatio(null) * ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff());
                    break;
                case SkillEffect.Curse:
                    bonus = CurrentAction.GetFactor(null) * ((BattleUnit)Owner).aura.ComputeWeight();
                    break;
                case SkillEffect.Flurry:
                    scale = 1f - CurrentAction.GetRatio(null);
                    break;
            }

            int hurt = 0;
            HitType hitType = HitType.Normal;
            switch (CurrentAction.Effect)
            {
                case SkillEffect.Flurry:
                    if (((BattleUnit)Owner).GetStats(false).GetHpRatio() > Random.Range(0f, 1f))
                    {
                        hitType = HitType.Critical;
                    }
                    break;
                case SkillEffect.Duel:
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
                if (CurrentAction.Effect == SkillEffect.Flurry)
                {
                    CurrentAction.HitCount++;
                    if (CurrentAction.HitCount >= CurrentAction.GetAmount(null))
                    {
                        CurrentAction.Charges = 0;
                    }
                }
                if (hurt > 0)
                {
                    switch (CurrentAction.Effect)
                    {
                        case SkillEffect.Drain:
                            Owner.ChangeHealth((int)(CurrentAction.GetRatio(null) * (((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp())), null, null, true, HitType.Normal, false, false);
                            break;
                        case SkillEffect.Pin:
                            if (CurrentAction.GetChance(null) > Random.Range(0, 100))
                            {
                                ((BattleUnit)target).aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(CurrentAction.GetAmount(null));
                            }
                            break;
                        case SkillEffect.Rage:
                            ((BattleUnit)Owner).AddAttack(CurrentAction.GetAmount(null));
                            break;
                        case SkillEffect.Curse:
                            ((BattleUnit)target).AddAttack(-CurrentAction.GetPenalty(null));
                            break;
                    }
                }
            }
            else
            {
                bonus += (int)(GetAction(SkillEffect.Drain).GetSecondRatio(null) * ((BattleUnit)Owner).GetStats(false).GetSpdWithBuff());
                hurt = target.ApplyDamage(Owner, (int)((((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetJianRatio()) + bonus) * scale), hitType, attackType, CurrentAction, false);
                total += hurt;
                ((BattleUnit)Owner).AddAttack(((BattleUnit)Owner).GetSlot().GetDuration());
                GetAction(SkillEffect.Combo).Charges = 0;
            }

            if (hurt > 0)
            {
                switch (CurrentAction.Effect)
                {
                    case SkillEffect.Guard:
                        Combatant2 ally = ((BattleUnit)Owner).GetTile().FindWeakest(Owner.Side);
                        if (ally != null)
                        {
                            ally.ChangeHealth((int)(hurt * CurrentAction.GetSecondRatio(null)), null, null, true, HitType.Normal, false, false);
                        }
                        break;
                    case SkillEffect.Scorch:
                        if (CurrentAction.GetSecondChance(null) > Random.Range(0, 100))
                        {
                            ((BattleUnit)target).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetAmount(null));
                        }
                        break;
                    case SkillEffect.Weaken:
                    case SkillEffect.Siphon:
                        ((BattleUnit)target).AddAttack(-CurrentAction.GetAmount(null));
                        break;
                    case SkillEffect.Whirlwind:
                        foreach (Combatant2 unit in ((BattleUnit)target).GetTile().GetAdjacent(target))
                        {
                            CurrentAction.Cooldown += CurrentAction.GetSpread(null);
                            if (unit.Side == Owner.Side)
                            {
                                unit.ChangeHealth((int)(total * (1f - CurrentAction.GetDecay())), null, null, true, HitType.Normal, false, false);
                            }
                            else
                            {
                                unit.ApplyDamage(Owner, (int)(total * (1f - CurrentAction.GetDecay())), HitType.Normal, AttackType.Splash, CurrentAction, false);
                            }
                        }
                        break;
                }
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeC("DHRrX2ppYW4="), null);
                ShowPopup(target, StringDecoder.DecodeC(""), 1.5f);
            }
            else
            {
                GetAction(SkillEffect.Combo).Charges = 0;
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
