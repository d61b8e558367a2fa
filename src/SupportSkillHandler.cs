/*
 * Runs ranged throws whose effect depends on the owner's equipped slot item. MoveToFront shows a
 * marker named after the slot item and OnTick advances it. OnMarkerCleared either chains another
 * throw or hands back to the base class. Strike chooses a damage weight per skill kind, and
 * RangeAtk applies the item-specific damage and status stacks. bfm bounces between targets and
 * Volley spends slot quantity; both weaken at each step through BonusPercent.
 */
using UnityEngine;
using DG.Tweening;

public class SupportSkillHandler : UnitActor
{
    public SupportSkillHandler(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        // Hidden-school actions get ResourceA from output I, an orange popup with the action name,
        // and experience before the marker appears.
        if (CurrentAction.Owner == SkillSchool.Hidden)
        {
            RecordUnlock(CurrentAction.name);
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
        }

        ShowMarker(Owner.GetSlot().GetDisplayName());
    }

    /// <summary>
    /// Returns 0 when the target has no stats or the slot's display name matches none of the
    /// branches. weight scales most branches, but the last one ignores it.
    /// </summary>
    private int RangeAtk(BoardUnit target, float weight = 1f)
    {
        int hurt = 0;
        if (target.GetStats(false) != null)
        {
            // The default damage uses the target's own defense: defense 80 and Aq ratio 0.25 give
            // 100 before weight.
            int damage = (int)(target.GetStats(false).GetDefWithBuff() * (1f + Owner.GetStats(false).GetAqRatio()));
            string itemName = Owner.GetSlot().GetDisplayName();

            if (itemName == StringDecoder.DecodeA("UJy56Zuz5by5"))
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeA("32lyZWJvbWI="), null);
                target.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(Owner.GetSlot().GetDuration());
                // Stacks are added before this check. While the target holds fewer than 10 Rogue
                // stacks, the branch deals a critical hit of 70% of the owner's focus; from 10
                // stacks on, it deals the defense-based normal hit.
                if (target.aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks() < 10)
                {
                    damage = (int)(Owner.GetStats(false).GetFocusWithBuff() * 0.7f);
                    hurt = target.ApplyDamage(Owner, (int)(damage * weight), HitType.Critical, AttackType.Ranged, CurrentAction, false);
                }
                else
                {
                    hurt = target.ApplyDamage(Owner, (int)(damage * weight), HitType.Normal, AttackType.Ranged, CurrentAction, false);
                }
            }
            else if (itemName == StringDecoder.DecodeA("XbiD5pif5by5"))
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeA("32lyZWJvbWI="), null);
                target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(Owner.GetSlot().GetDuration());
                // Under 10 Mage stacks the damage becomes OffsetX of the target's current HP (for
                // example 600 * 0.05 = 30); from 10 stacks on, the defense-based value stays.
                if (target.aura.GetModule(ModuleManager.ModuleKind.Mage).GetStacks() < 10)
                {
                    damage = (int)(target.GetStats(false).GetHp() * Owner.GetSlot().OffsetX);
                }
                hurt = target.ApplyDamage(Owner, (int)(damage * weight), HitType.Normal, AttackType.Ranged, CurrentAction, false);
            }
            else if (itemName == StringDecoder.DecodeA("UKOe6ZWW"))
            {
                hurt = target.ApplyDamage(Owner, (int)(Owner.GetStats(false).GetAtkWithBuff() * weight * (1f + Owner.GetStats(false).GetAqRatio())), HitType.Normal, AttackType.Ranged, CurrentAction, false);
                if (hurt > 0)
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeA(""), null);
                }
            }
            else if (itemName == StringDecoder.DecodeA(""))
            {
                hurt = target.ApplyDamage(Owner, 0, HitType.Miss, AttackType.Ranged, null, false);
            }
            else if (itemName == StringDecoder.DecodeA("X6+S6KKW6ZKI"))
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeA(""), null);
                target.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(Owner.GetSlot().GetDuration());
                hurt = target.ApplyDamage(Owner, (int)(damage * weight), HitType.Normal, AttackType.Ranged, CurrentAction, false);
            }
            else if (itemName == StringDecoder.DecodeA("UJOB56CC57KJ"))
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeA(""), null);
                hurt = target.ApplyDamage(Owner, (int)(damage * weight), HitType.Normal, AttackType.Ranged, CurrentAction, false);
                target.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(Owner.GetSlot().GetDuration());
            }
            else if (itemName == StringDecoder.DecodeA("UbWk57+O"))
            {
                // This branch deals half of the owner's attack scaled by the Aq ratio and ignores
                // weight.
                hurt = target.ApplyDamage(Owner, (int)(Owner.GetStats(false).GetAtkWithBuff() * (1f + Owner.GetStats(false).GetAqRatio()) * 0.5f), HitType.Normal, AttackType.Ranged, CurrentAction, false);
                target.aura.GetModule(ModuleManager.ModuleKind.Healer).AddStacks(Owner.GetSlot().GetDuration());
            }
        }

        return hurt;
    }

    protected override int Strike()
    {
        int hurt = 0;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.bfm:
                // bfm acts only while ResourceA is above 0, and ReturnSpeed is reset to BaseSpeed
                // on each bounce.
                if (CurrentAction.ResourceA > 0)
                {
                    ReturnSpeed = BaseSpeed;
                    if (Target != Owner)
                    {
                        // Each bounce's weight is 1 minus the bonus ratio, which grows by output A
                        // after every bounce. When the target is the owner, the owner heals for
                        // output F instead.
                        hurt = RangeAtk(Target, 1f - CurrentAction.GetBonusRatio());
                    }
                    else
                    {
                        Owner.ChangeHealth(CurrentAction.GetOutputF(null), null, null, true, HitType.Normal, false, false);
                    }
                    // Target moves to a unit chosen by PickRandomOtherGroup, and RotateMarker runs
                    // before the action is consumed.
                    Target = Target.tile.PickRandomOtherGroup(Target, Owner, true);
                    RotateMarker();
                    ConsumeAction(CurrentAction);
                    CurrentAction.BonusPercent += CurrentAction.GetOutputA(null);
                }
                break;

            case SkillKind.Volley:
                float weight = 1f - CurrentAction.GetBonusRatio();
                // Volley weight is floored at 0.1, so later throws never fall below 10% damage.
                if (weight < 0.1f)
                {
                    weight = 0.1f;
                }
                hurt = RangeAtk(Target, weight);
                break;

            default:
                hurt = RangeAtk(Target, 1f);
                break;
        }

        return hurt;
    }

    /// <summary>
    /// Returns early while CanAct is true. bfm defers the base cleanup until ResourceA reaches 0.
    /// </summary>
    protected override void OnMarkerCleared()
    {
        if (CanAct())
        {
            return;
        }

        switch (CurrentAction.Visuals)
        {
            case SkillKind.bfm:
                if (CurrentAction.ResourceA == 0)
                {
                    base.OnMarkerCleared();
                }
                break;

            case SkillKind.Volley:
                // Volley chains another throw while the slot has quantity and ResourceA is
                // positive. The old marker is destroyed, one unit of quantity is spent,
                // BonusPercent is raised by output A, and a new marker is aimed at a nearby unit.
                // The early return skips the base cleanup.
                if (Owner.GetSlot().GetQuantity() > 0 && CurrentAction.ResourceA > 0)
                {
                    Object.Destroy(Marker.gameObject);
                    Owner.GetSlot().AddQuantity(-1);
                    ConsumeAction(CurrentAction);
                    CurrentAction.BonusPercent += CurrentAction.GetOutputA(null);
                    Target = Owner.GetTile().FindNearbyItem(Owner, false);
                    ShowMarker(Owner.GetSlot().GetDisplayName());
                    return;
                }
                // An exhausted slot item is detached before the base cleanup.
                if (Owner.GetSlot().GetQuantity() <= 0)
                {
                    Owner.DetachUnit(Owner.keepObjects, Owner.GetSlot());
                }
                base.OnMarkerCleared();
                break;

            default:
                base.OnMarkerCleared();
                break;
        }
    }

    protected override void OnTick()
    {
        // Ticks the marker instead of movement, unlike the melee handlers above.
        UpdateMarker();
    }
}
