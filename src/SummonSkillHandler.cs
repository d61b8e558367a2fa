/*
 * Resolves Arsenal casts by firing the owner's gear items, one per strike. MoveToFront collects
 * every GearItem the owner holds into gears and stores the count in ResourceA. Each Strike equips
 * the first gear, attacks with rules chosen by that gear's school, removes it, and zeroes
 * ResourceA once the list is empty. When the action is not Arsenal or no gears are left, Strike
 * falls back to a plain attack using the owner's buffed attack.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SummonSkillHandler : UnitActor
{
    /// <summary>
    /// Gears still to fire this cast, in the order Owner.GetUnits returned them; index 0 is the
    /// next one.
    /// </summary>
    private List<GearItem> gears = new List<GearItem>();

    public SummonSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        base.MoveToFront();
        // The list is rebuilt only for Arsenal; other kinds leave it as it was.
        if (CurrentAction.Visuals == SkillKind.Arsenal)
        {
            gears.Clear();
            foreach (ItemBase item in Owner.GetUnits())
            {
                if (item is GearItem)
                {
                    gears.Add((GearItem)item);
                }
            }
            CurrentAction.ResourceA = gears.Count;
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
            RecordUnlock(CurrentAction.name);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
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
                // The gear is set as the slot before the attack. OffsetX, GetWeight and
                // GetDuration below are read through GetSlot after that call.
                Owner.SetSlot(gears[0]);
                // Agility equal to ratio B of the target's focus moves from the target to the
                // owner. The bonus is then ratio A of both units' focus, read after the transfer.
                int agility = (int)(Target.GetStats(false).GetFocusWithBuff() * CurrentAction.GetOutputBRatio(null));
                Owner.AddAgility(agility);
                Target.AddAgility(-agility);
                int bonus = (int)((Target.GetStats(false).GetFocusWithBuff() + Owner.GetStats(false).GetFocusWithBuff()) * CurrentAction.GetOutputARatio(null));
                // Output D is a percent crit chance shared by all gear schools; Spear can also
                // force a crit from the slot weight.
                HitType hitType = CurrentAction.GetOutputD(null) > Random.Range(0, 100) ? HitType.Critical : HitType.Normal;

                switch (gears[0].Kind)
                {
                    case SkillSchool.Sword:
                        // A percent roll on total defense picks attack * (1.5 + OffsetX + Jian
                        // ratio) over attack * (1 + Jian ratio), with bonus added in either case.
                        if (Owner.GetTotalDefense() > Random.Range(0, 100))
                        {
                            hurt = Target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1.5f + Owner.GetSlot().OffsetX + Owner.GetStats(false).GetJianRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, true);
                        }
                        else
                        {
                            hurt = Target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetJianRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        }
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                        }
                        break;

                    case SkillSchool.Staff:
                        hurt = Target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetStRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                            // Slot weight is a percent chance. On success the owner heals OffsetX
                            // of its max HP (for example 2000 * 0.1 = 200); otherwise it gains
                            // attack equal to the slot duration.
                            if (Owner.GetSlot().GetWeight() > Random.Range(0, 100))
                            {
                                Owner.ChangeHealth((int)(Owner.GetStats(false).GetMaxHp() * Owner.GetSlot().OffsetX), null, null, true, HitType.Normal, false, false);
                            }
                            else
                            {
                                Owner.AddAttack(Owner.GetSlot().GetDuration());
                            }
                        }
                        break;

                    case SkillSchool.Firearm:
                        hurt = Target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetHwRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        // Firearm applies its weight roll whether or not the hit did damage: Fire
                        // stacks go on the target on success, and the owner gains defense
                        // otherwise.
                        if (Owner.GetSlot().GetWeight() > Random.Range(0, 100))
                        {
                            ShowPopup(Target, StringDecoder.DecodeD(""), 2f);
                            Target.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(Owner.GetSlot().GetDuration());
                        }
                        else
                        {
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                            Owner.AddDefense(Owner.GetSlot().GetDuration());
                        }
                        break;

                    case SkillSchool.Spear:
                        if (Owner.GetSlot().GetWeight() > Random.Range(0, 100))
                        {
                            hitType = HitType.Critical;
                        }
                        hurt = Target.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetQiangRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                        if (hurt > 0)
                        {
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                            ShowPopup(Target, StringDecoder.DecodeD(""), 1.5f);
                        }
                        break;

                    case SkillSchool.Blade:
                        // Blade gear splashes every enemy with stats on the target's tile within
                        // 250 units. The target takes full Dao-ratio damage and the others take
                        // OffsetX of it. These hits do not feed the returned hurt, which stays 0.
                        foreach (BoardUnit unit in Target.GetTile().items)
                        {
                            if (unit.GetStats(false) != null && unit.Side != Owner.Side
                                && Vector2.Distance(unit.GetHomePosition(), Target.GetHomePosition()) < 250f)
                            {
                                if (unit == Target)
                                {
                                    unit.ApplyDamage(Owner, (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus, hitType, AttackType.Melee, CurrentAction, false);
                                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                                    ShowPopup(unit, StringDecoder.DecodeD(""), 1.5f);
                                }
                                else
                                {
                                    unit.ApplyDamage(Owner, (int)(((int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetDaoRatio())) + bonus) * Owner.GetSlot().OffsetX), hitType, AttackType.Splash, CurrentAction, false);
                                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
                                    ShowPopup(unit, StringDecoder.DecodeD(""), 1.5f);
                                }
                            }
                        }
                        break;
                }
            }

            // The first entry is removed even when it was null, so each Arsenal Strike consumes
            // exactly one entry.
            gears.RemoveAt(0);
            if (gears.Count <= 0)
            {
                CurrentAction.ResourceA = 0;
            }
            return hurt;
        }

        // Fallback: a normal melee hit for the owner's buffed attack, with a sound cue on damage
        // and no popup.
        int damage = Target.ApplyDamage(Owner, Owner.GetStats(false).GetAtkWithBuff(), HitType.Normal, AttackType.Melee, CurrentAction, false);
        if (damage > 0)
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeD(""), null);
        }
        return damage;
    }
}
