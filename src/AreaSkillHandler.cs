using UnityEngine;
using DG.Tweening;

public class AreaSkillHandler : UnitActor
{
    private int bonusDamage;

    public AreaSkillHandler(Combatant2 owner) : base(owner)
    {
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        if (CurrentAction.Category == WeaponType.Blade)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.Charges = CurrentAction.GetMaxCharges(null);
            ((BattleUnit)Owner).jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.ApplyCrit(((BattleUnit)Owner).GetStats(false).CritStrike());
        }

        bonusDamage = 0;
        switch (CurrentAction.Effect)
        {
            case SkillEffect.Bleed:
                CurrentAction.Charges = ((BattleUnit)Target).aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks() / CurrentAction.GetAmount(null);
                bonusDamage = (int)(((BattleUnit)Owner).GetStats(false).GetFocusWithBuff() * CurrentAction.GetRatio(null));
                break;

            case SkillEffect.Momentum:
                bonusDamage = -(int)(((BattleUnit)Owner).GetTotalAttack() * CurrentAction.GetRatio(null));
                break;

            case SkillEffect.Ignite:
                bonusDamage = (int)(((BattleUnit)Owner).GetStats(false).GetFocusWithBuff() * CurrentAction.GetRatio(null));
                break;

            case SkillEffect.Fury:
                bonusDamage = (int)((((BattleUnit)Owner).GetStats(false).GetMaxHp() - ((BattleUnit)Owner).GetStats(false).GetHp()) * CurrentAction.GetRatio(null));
                break;
        }
    }

    private int RangeDamage(Combatant2 target)
    {
        int total = 0;
        HitType hitType = HitType.Normal;
        foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
        {
            if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side
                && Vector2.Distance(((BattleUnit)unit).GetHomePosition(), ((BattleUnit)target).GetHomePosition()) < 250f)
            {
                int bonus = bonusDamage;
                switch (CurrentAction.Effect)
                {
                    case SkillEffect.Flat:
                        bonus = CurrentAction.GetAmount(null);
                        break;

                    case SkillEffect.Slow:
                        bonus = (int)(((BattleUnit)unit).GetStats(false).GetHp() * CurrentAction.GetRatio(null));
                        break;

                    case SkillEffect.Gust:
                        bonus = (int)(((BattleUnit)unit).GetStats(false).GetSpdWithBuff() * CurrentAction.GetRatio(null));
                        break;

                    case SkillEffect.Frost:
                        int alive = 0;
                        foreach (Combatant2 other in ((BattleUnit)Owner).battle.Units)
                        {
                            if (((BattleUnit)other).GetStats(false) != null)
                            {
                                alive++;
                            }
                        }
                        bonus = (int)(((BattleUnit)Owner).GetTotalAttack() * alive * CurrentAction.GetRatio(null));
                        break;

                    case SkillEffect.Fury:
                        if (unit == target)
                        {
                            unit.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus, HitType.Critical, AttackType.Direct, CurrentAction, false);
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
                    hurt = unit.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus, hitType, AttackType.Direct, CurrentAction, false);
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeB(""), null);
                    ShowPopup(unit, StringDecoder.DecodeB(""), 1.5f);
                    if (CurrentAction.Effect == SkillEffect.Momentum)
                    {
                        bonusDamage = (int)(hurt * CurrentAction.GetSecondRatio(null));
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
                    switch (CurrentAction.Effect)
                    {
                        case SkillEffect.Frost:
                            ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetAmount(null));
                            break;

                        case SkillEffect.Bleed:
                            if (CurrentAction.Charges <= 0)
                            {
                                ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(CurrentAction.GetAmount(null));
                            }
                            break;

                        case SkillEffect.Slow:
                            ((BattleUnit)unit).AddSpeed(-CurrentAction.GetAmount(null));
                            break;

                        case SkillEffect.Blaze:
                            ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetAmount(null));
                            break;

                        case SkillEffect.Ignite:
                            if (CurrentAction.GetChance(null) > Random.Range(0, 100))
                            {
                                ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetAmount(null));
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
        SkillEffect effect = CurrentAction.Effect;
        if (effect == SkillEffect.Blaze || effect == SkillEffect.Frost || effect == SkillEffect.Fury)
        {
            foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
            {
                if (unit.Side != Owner.Side)
                {
                    hurt += RangeDamage(unit);
                }
            }

            if (CurrentAction.Effect == SkillEffect.Blaze)
            {
                int fireStacks = 0;
                int enemies = 0;
                foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                {
                    fireStacks += ((BattleUnit)unit).aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
                    if (unit.Side != Owner.Side)
                    {
                        enemies++;
                    }
                }
                foreach (Combatant2 unit in ((BattleUnit)Owner).battle.Units)
                {
                    if (unit.Side != Owner.Side)
                    {
                        unit.ApplyDamage(Owner, fireStacks * CurrentAction.GetFactor(null) / enemies, HitType.Critical, AttackType.Splash, CurrentAction, false);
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
