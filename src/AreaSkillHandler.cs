using UnityEngine;
using DG.Tweening;

public class AreaSkillHandler : UnitActor
{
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
        if (CurrentAction.Owner == SkillSchool.Blade)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            ((BattleUnit)Owner).jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(((BattleUnit)Owner).GetStats(false).CritStrike());
        }

        bonusDamage = 0;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Bleed:
                CurrentAction.ResourceA = ((BattleUnit)Target).aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks() / CurrentAction.GetOutputF(null);
                bonusDamage = (int)(((BattleUnit)Owner).GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.Momentum:
                bonusDamage = -(int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.bew:
                bonusDamage = (int)(((BattleUnit)Owner).GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputARatio(null));
                break;

            case SkillKind.Fury:
                bonusDamage = (int)((((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp()) * CurrentAction.GetOutputARatio(null));
                break;
        }
    }

    private int RangeDamage(BoardUnit target)
    {
        int total = 0;
        HitType hitType = HitType.Normal;
        foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
        {
            if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side
                && Vector2.Distance(((BattleUnit)unit).GetHomePosition(), ((BattleUnit)target).GetHomePosition()) < 250f)
            {
                int bonus = bonusDamage;
                switch (CurrentAction.Visuals)
                {
                    case SkillKind.Flat:
                        bonus = CurrentAction.GetOutputF(null);
                        break;

                    case SkillKind.Slow:
                        bonus = (int)(((BattleUnit)unit).GetStats(false).GetHp() * CurrentAction.GetOutputARatio(null));
                        break;

                    case SkillKind.Gust:
                        bonus = (int)(((BattleUnit)unit).GetStats(false).GetSpdWithBuff() * CurrentAction.GetOutputARatio(null));
                        break;

                    case SkillKind.Frost:
                        int alive = 0;
                        foreach (BoardUnit other in ((BattleUnit)Owner).battle.Units)
                        {
                            if (((BattleUnit)other).GetStats(false) != null)
                            {
                                alive++;
                            }
                        }
                        bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * alive * CurrentAction.GetOutputARatio(null));
                        break;

                    case SkillKind.Fury:
                        if (unit == target)
                        {
                            unit.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus, HitType.Critical, AttackType.Melee, CurrentAction, false);
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                            ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                            continue;
                        }
                        unit.ApplyDamage(Owner, (int)(((int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus) * ((BattleUnit)Owner).GetSlot().OffsetX), HitType.Critical, AttackType.Splash, CurrentAction, false);
                        NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                        ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                        continue;
                }

                int hurt;
                if (unit == target)
                {
                    hurt = unit.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                    ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                    if (CurrentAction.Visuals == SkillKind.Momentum)
                    {
                        bonusDamage = (int)(hurt * CurrentAction.GetOutputBRatio(null));
                    }
                }
                else
                {
                    hurt = unit.ApplyDamage(Owner, (int)(((int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus) * ((BattleUnit)Owner).GetSlot().OffsetX), hitType, AttackType.Splash, CurrentAction, false);
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                    ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                }

                total += hurt;
                if (hurt > 0)
                {
                    switch (CurrentAction.Visuals)
                    {
                        case SkillKind.Frost:
                            ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.Bleed:
                            if (CurrentAction.ResourceA <= 0)
                            {
                                ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;

                        case SkillKind.Slow:
                            ((BattleUnit)unit).AddSpeed(-CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.Blaze:
                            ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                            break;

                        case SkillKind.bew:
                            if (CurrentAction.GetOutputD(null) > Random.Range(0, 100))
                            {
                                ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                            }
                            break;
                    }
                }
            }
        }

        return total;
    }

    protected override int Strike()
    {
        int hurt = 0;
        SkillKind effect = CurrentAction.Visuals;
        if (effect == SkillKind.Blaze || effect == SkillKind.Frost || effect == SkillKind.Fury)
        {
            foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
            {
                if (unit.Side != Owner.Side)
                {
                    hurt += RangeDamage(unit);
                }
            }

            if (CurrentAction.Visuals == SkillKind.Blaze)
            {
                int fireStacks = 0;
                int enemies = 0;
                foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
                {
                    fireStacks += ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
                    if (unit.Side != Owner.Side)
                    {
                        enemies++;
                    }
                }
                foreach (BoardUnit unit in ((BattleUnit)Owner).battle.Units)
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
