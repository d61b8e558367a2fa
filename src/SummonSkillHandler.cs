using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SummonSkillHandler : UnitActor
{
    private List<GearItem> gears = new List<GearItem>();

    public SummonSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        if (CurrentAction.Visuals == SkillKind.Arsenal)
        {
            gears.Clear();
            foreach (ItemBase item in ((BattleUnit)Owner).GetUnits())
            {
                if (item is GearItem)
                {
                    gears.Add((GearItem)item);
                }
            }
            CurrentAction.ResourceA = gears.Count;
            CurrentAction.AddExperience(((BattleUnit)Owner).GetStats(false).CritStrike());
            RecordUnlock(CurrentAction.name);
            ((BattleUnit)Owner).jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
        }
    }

    protected override void OnTick()
    {
        UpdateMovement();
    }

    protected override int Strike()
    {
        if (CurrentAction.Visuals == SkillKind.Arsenal && gears.Count > 0)
        {
            int hurt = 0;
            if (gears[0] != null)
            {
                ((BattleUnit)Owner).SetSlot(gears[0]);
                int agility = (int)(((BattleUnit)Target).GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputBRatio(null));
                ((BattleUnit)Owner).AddAgility(agility);
                ((BattleUnit)Target).AddAgility(-agility);
                int bonus = (int)((((BattleUnit)Target).GetStats(false).GetFocusWithBuff() + ((BattleUnit)Owner).GetStats(false).GetFocusWithBuff()) * CurrentAction.GetOutputARatio(null));
                HitType hitType = CurrentAction.GetOutputD(null) > Random.Range(0, 100) ? HitType.Critical : HitType.Normal;

                switch (gears[0].Kind)
                {
                    case SkillSchool.Sword:
                        if (((BattleUnit)Owner).GetTotalDefense() > Random.Range(0, 100))
                        {
                            hurt = Target.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1.5f + ((BattleUnit)Owner).GetSlot().OffsetX + ((BattleUnit)Owner).GetStats(false).GetJianRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, true);
                        }
                        else
                        {
                            hurt = Target.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetJianRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        }
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                        }
                        break;

                    case SkillSchool.Staff:
                        hurt = Target.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetStRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                            if (((BattleUnit)Owner).GetSlot().GetWeight() > Random.Range(0, 100))
                            {
                                Owner.ChangeHealth((int)(((BattleUnit)Owner).GetStats(false).GetMaxHp() * ((BattleUnit)Owner).GetSlot().OffsetX), null, null, true, HitType.Normal, false, false);
                            }
                            else
                            {
                                ((BattleUnit)Owner).AddAttack(((BattleUnit)Owner).GetSlot().GetDuration());
                            }
                        }
                        break;

                    case SkillSchool.Firearm:
                        hurt = Target.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetHwRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        if (((BattleUnit)Owner).GetSlot().GetWeight() > Random.Range(0, 100))
                        {
                            ShowPopup(Target, StringDecoder.DecodeD(""), 2f);
                            ((BattleUnit)Target).aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(((BattleUnit)Owner).GetSlot().GetDuration());
                        }
                        else
                        {
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                            ((BattleUnit)Owner).AddDefense(((BattleUnit)Owner).GetSlot().GetDuration());
                        }
                        break;

                    case SkillSchool.Spear:
                        if (((BattleUnit)Owner).GetSlot().GetWeight() > Random.Range(0, 100))
                        {
                            hitType = HitType.Critical;
                        }
                        hurt = Target.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetQiangRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                        }
                        break;

                    case SkillSchool.Blade:
                        foreach (BoardUnit unit in ((BattleUnit)Target).GetTile().items)
                        {
                            if (((BattleUnit)unit).GetStats(false) != null && unit.Side != Owner.Side
                                && Vector2.Distance(((BattleUnit)unit).GetHomePosition(), ((BattleUnit)Target).GetHomePosition()) < 250f)
                            {
                                if (unit == Target)
                                {
                                    unit.ApplyDamage(Owner, (int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                                    ShowPopup(unit, StringDecoder.DecodeD(""), 1.5f);
                                }
                                else
                                {
                                    unit.ApplyDamage(Owner, (int)(((int)(((BattleUnit)Owner).GetTotalAttack() * (1f + ((BattleUnit)Owner).GetStats(false).GetDaoRatio())) + bonus) * ((BattleUnit)Owner).GetSlot().OffsetX), hitType, AttackType.Splash, CurrentAction, false);
                                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                                    ShowPopup(unit, StringDecoder.DecodeD(""), 1.5f);
                                }
                            }
                        }
                        break;
                }
            }

            gears.RemoveAt(0);
            if (gears.Count <= 0)
            {
                CurrentAction.ResourceA = 0;
            }
            return hurt;
        }

        int damage = Target.ApplyDamage(Owner, ((BattleUnit)Owner).GetStats(false).GetAtkWithBuff(), HitType.Normal, AttackType.Melee, CurrentAction, false);
        if (damage > 0)
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
        }
        return damage;
    }
}
