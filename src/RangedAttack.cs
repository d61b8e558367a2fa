/*
 * Carries out a ranged skill for its owner, branching on CurrentAction.Visuals, with a marker
 * shown for each firing. MoveToFront prepares the action: Ranged-school skills refill ResourceA
 * and gain experience, a marker appears, damageBonus is reset, and Barrage, Swift and Drain apply
 * a tempo buff that tempoBuff records; the owner then turns toward Target. Strike hits Target once
 * through HitTarget, which adds a kind-specific extra to the scaled attack and applies
 * after-effects. When the marker clears, OnMarkerCleared either fires the kind again with a new
 * marker while ResourceA stays positive, or takes back the tempo buff and finishes through the
 * base handler.
 */
using UnityEngine;

/// <summary>
/// 远程行动
/// </summary>
public class RangedAttack : UnitActor
{
    /// <summary>
    /// Net tempo buff this action has added to the owner, so the same amount can be taken back when
    /// it ends. Barrage starts it negative and raises it by output E on each repeat.
    /// </summary>
    private int tempoBuff;
    /// <summary>
    /// Next increase to damageBonus for Barrage. Each repeat adds it and then cuts it to 80%, so
    /// ratio 0.5 gives a damageBonus of 0.5, then 0.9, then 1.22.
    /// </summary>
    private float bonusStep;
    /// <summary>
    /// Fraction added on top of (base + extra) in HitTarget. MoveToFront resets it to 0, and only
    /// Barrage repeats raise it.
    /// </summary>
    private float damageBonus;

    public RangedAttack(BoardUnit owner) : base(owner)
    {
    }

    protected override void MoveToFront()
    {
        // Only Ranged-school actions record the unlock, gain experience and refill ResourceA from
        // output I; the marker and the per-kind setup below run for every action.
        if (CurrentAction.Owner == SkillSchool.Ranged)
        {
            RecordUnlock(CurrentAction.name);
            Owner.jumper.Jump(Palette.Orange, 1f, CurrentAction.name);
            CurrentAction.AddExperience(Owner.GetStats(false).CritStrike());
            CurrentAction.ResourceA = CurrentAction.GetOutputI(null);
        }
        ShowMarker(StringDecoder.DecodeRanged("ynU="));
        damageBonus = 0f;
        switch (CurrentAction.Visuals)
        {
            case SkillKind.Barrage:
                // Barrage starts with a tempo penalty of output D and keeps ratio A as its first
                // damage step.
                tempoBuff = -CurrentAction.GetOutputD(null);
                bonusStep = CurrentAction.GetOutputARatio(null);
                Owner.GetStats(false).AddTmBuff(tempoBuff);
                break;
            case SkillKind.Swift:
                tempoBuff = CurrentAction.GetOutputD(null);
                Owner.GetStats(false).AddTmBuff(tempoBuff);
                break;
            case SkillKind.Drain:
                // Drain's tempo buff is a truncated share of the owner's buffed speed, so speed 50
                // with ratio 0.2 gives 10.
                tempoBuff = (int)(Owner.GetStats(false).GetSpdWithBuff() * CurrentAction.GetOutputBRatio(null));
                Owner.GetStats(false).AddTmBuff(tempoBuff);
                break;
        }
        //朝向施法目标
        Owner.SetFacing(Target.transform.position.x < OwnerRect.position.x);
    }

    //计算并施放一次伤害
    private int HitTarget(BoardUnit target)
    {
        // When the target has no stats, the method returns 0 and applies no effect.
        int damage = 0;
        // Only Execute makes the hit critical. Ranged hits here never roll the slot crit chance.
        HitType quality = HitType.Normal;
        if (target.GetStats(false) != null)
        {
            int extra = 0;
            switch (CurrentAction.Visuals)
            {
                case SkillKind.Pierce:
                    // Pierce, ArmorBreak and Ignite scale with the absolute gap between a target
                    // stat and the owner's, so the extra grows whether the target is stronger or
                    // weaker. Attack 80 against 50 with ratio 0.5 gives 15.
                    extra = (int)(Mathf.Abs(target.GetStats(false).GetAtkWithBuff() - Owner.GetTotalAttack()) * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.ArmorBreak:
                    extra = (int)(Mathf.Abs(target.GetStats(false).GetDefWithBuff() - Owner.GetStats(false).GetDefWithBuff()) * CurrentAction.GetOutputARatio(null));
                    target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(CurrentAction.GetOutputF(null));
                    break;
                case SkillKind.Ignite:
                    extra = (int)(Mathf.Abs(target.GetStats(false).GetFocusWithBuff() - Owner.GetStats(false).GetFocusWithBuff()) * CurrentAction.GetOutputARatio(null));
                    target.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(CurrentAction.GetOutputF(null));
                    target.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(CurrentAction.GetOutputF(null));
                    break;
                case SkillKind.LongShot:
                case SkillKind.Drain:
                    // LongShot and Drain scale with the distance between the two units' home
                    // positions, truncated to an int.
                    extra = (int)(Vector2.Distance(target.GetHomePosition(), Owner.GetHomePosition()) * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Mark:
                    // Mark cashes in the Ranged stacks already on the target at output G each. The
                    // new stacks are added only after a damaging hit, further down.
                    extra = target.aura.GetModule(ModuleManager.ModuleKind.Ranged).GetStacks() * CurrentAction.GetOutputG(null);
                    break;
                case SkillKind.Swift:
                    extra = (int)(Owner.GetStats(false).GetSpdWithBuff() * CurrentAction.GetOutputARatio(null));
                    break;
                case SkillKind.Execute:
                    extra += target.GetStats(false).GetAtkWithBuff();
                    extra += target.GetStats(false).GetDefWithBuff();
                    extra += target.GetStats(false).GetSpdWithBuff();
                    extra += target.GetStats(false).GetFocusWithBuff();
                    extra = (int)(extra * CurrentAction.GetOutputARatio(null));
                    quality = HitType.Critical;
                    // Execute sets IsActive with a probability of owner speed over twice the
                    // target's speed, computed in floats. Speed 30 against 30 gives 0.5, and any
                    // ratio of 1 or more always succeeds.
                    if ((float)Owner.GetStats(false).GetSpd() / (float)(target.GetStats(false).GetSpd() * 2) > Random.Range(0f, 1f))
                    {
                        CurrentAction.IsActive = true;
                    }
                    break;
                case SkillKind.Echo:
                    // Echo adds output F when ResourceA is 1. Otherwise it adds the damage its
                    // previous hit dealt, which is stored in ResourceB below.
                    if (CurrentAction.ResourceA == 1)
                    {
                        extra = CurrentAction.GetOutputF(null);
                    }
                    else
                    {
                        extra = CurrentAction.ResourceB;
                    }
                    break;
            }

            int baseDamage = (int)(Owner.GetTotalAttack() * (1f + Owner.GetStats(false).GetGongRatio()));
            // Final damage is (attack × (1 + GongRatio), truncated, plus extra) × (1 +
            // damageBonus). Attack 100, ratio 0.1, extra 20 and bonus 0.5 give (110 + 20) × 1.5 =
            // 195.
            damage = target.ApplyDamage(Owner, (int)((baseDamage + extra) * (1f + damageBonus)), quality, AttackType.Ranged, CurrentAction, false);

            if (CurrentAction.Visuals == SkillKind.Echo)
            {
                // Stored even when it is 0, so a fully blocked Echo hit gives the next hit no
                // extra.
                CurrentAction.ResourceB = damage;
            }
            else if (CurrentAction.Visuals == SkillKind.Siphon)
            {
                CurrentAction.IsActive = false;
            }

            if (damage > 0)
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeRangedSound(""), null);
                switch (CurrentAction.Visuals)
                {
                    case SkillKind.Mark:
                        target.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(CurrentAction.GetOutputH(null));
                        break;
                    case SkillKind.Barrage:
                        // A damaging Barrage hit zeroes ResourceA, so OnMarkerCleared stops
                        // repeating it.
                        CurrentAction.ResourceA = 0;
                        break;
                    case SkillKind.Drain:
                        target.aura.GetModule(ModuleManager.ModuleKind.Healer).AddStacks(CurrentAction.GetOutputF(null));
                        Owner.ChangeHealth((int)(Owner.GetStats(false).GetSpd() * CurrentAction.GetOutputCRatio(null)), null, null, true, HitType.Normal, false, false);
                        break;
                    case SkillKind.Pierce:
                        // Pierce lowers the target's attack only while the target keeps more than
                        // 30% of its base attack.
                        if ((float)target.GetStats(false).GetAtkWithBuff() / (float)target.GetStats(false).GetAtk() > 0.3f)
                        {
                            target.AddAttack(-(int)(Owner.GetStats(false).GetSpd() * CurrentAction.GetOutputBRatio(null)));
                        }
                        break;
                    case SkillKind.Echo:
                        // Echo cuts the target's defense by the owner's speed × ratio A, the same
                        // ratio that sizes other kinds' extras.
                        target.AddDefense(-(int)(Owner.GetStats(false).GetSpd() * CurrentAction.GetOutputARatio(null)));
                        break;
                }
            }
        }
        return damage;
    }

    protected override int Strike()
    {
        return HitTarget(Target);
    }

    protected override void OnMarkerCleared()
    {
        // When CanAct is true the handler returns at once, with no repeat, no tempo cleanup and no
        // base call.
        if (CanAct())
        {
            return;
        }

        switch (CurrentAction.Visuals)
        {
            case SkillKind.Mark:
            case SkillKind.Pierce:
                // Mark and Pierce fire again at a fresh nearby target while ResourceA is positive,
                // and each repeat raises BonusPercent by output A.
                if (CurrentAction.ResourceA > 0)
                {
                    // Each repeat destroys the current marker and shows a new one. It then returns
                    // before FinishMarker, so the action stays open.
                    Object.Destroy(Marker.gameObject);
                    ConsumeAction(CurrentAction);
                    CurrentAction.BonusPercent += CurrentAction.GetOutputA(null);
                    Target = Owner.GetTile().FindNearbyItem(Owner, false);
                    ShowMarker(StringDecoder.DecodeRangedMarker("8nU="));
                    return;
                }
                break;
            case SkillKind.Barrage:
                if (CurrentAction.ResourceA > 0)
                {
                    Object.Destroy(Marker.gameObject);
                    ConsumeAction(CurrentAction);
                    // Barrage keeps its Target, adds the current step to damageBonus and shrinks
                    // the step. It also gives back output E of tempo and adds that to tempoBuff,
                    // so the final removal matches the net change.
                    damageBonus += bonusStep;
                    bonusStep *= 0.8f;
                    tempoBuff += CurrentAction.GetOutputE(null);
                    Owner.GetStats(false).AddTmBuff(CurrentAction.GetOutputE(null));
                    ShowMarker(StringDecoder.DecodeRangedMarker("8nU="));
                    return;
                }
                // Takes away the net tempo change of all Barrage rounds in one call.
                Owner.GetStats(false).AddTmBuff(-tempoBuff);
                break;
            case SkillKind.Drain:
                if (CurrentAction.ResourceA > 0)
                {
                    Object.Destroy(Marker.gameObject);
                    ConsumeAction(CurrentAction);
                    Target = Owner.GetTile().FindNearbyItem(Owner, false);
                    ShowMarker(StringDecoder.DecodeRangedMarker("8nU="));
                    return;
                }
                Owner.GetStats(false).AddTmBuff(-tempoBuff);
                break;
            case SkillKind.Echo:
                if (CurrentAction.ResourceA > 0)
                {
                    Object.Destroy(Marker.gameObject);
                    ConsumeAction(CurrentAction);
                    Target = Owner.GetTile().FindNearbyItem(Owner, false);
                    ShowMarker(StringDecoder.DecodeRangedMarker("8nU="));
                    return;
                }
                break;
            case SkillKind.Swift:
                // Swift never repeats; its tempo buff is taken back as soon as its marker clears.
                Owner.GetStats(false).AddTmBuff(-tempoBuff);
                break;
        }
        // Kinds with no repeat, and repeating kinds that are out of ResourceA, end through the
        // base handler.
        FinishMarker();
    }

    /// <summary>
    /// Runs the base marker handler; the override above ends through this call.
    /// </summary>
    private void FinishMarker()
    {
        base.OnMarkerCleared();
    }

    protected override void OnTick()
    {
        UpdateMarker();
    }
}
