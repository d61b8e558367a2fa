/*
 * Skill effects that hook into combat. Each class switches on the effect's Visuals kind and then
 * either rewrites a damage or health-change value and returns it, rolls an evasion, or applies
 * side effects such as stat transfers, aura module stacks, heals and popups. Every damage hook
 * except ModifyIncomingDamage returns 0 at once for a non-positive amount, so none of its effects
 * fire on a miss or a fully absorbed hit. Percent chances compare UnityEngine.Random.Range(0,
 * 100), an integer from 0 to 99, with GetOutputD or GetOutputE, so a value of 30 fires on 30 of
 * the 100 outcomes. Some effects keep state across calls in BonusPercent or ResourceB, and several
 * call ApplyDamage on another unit from inside a hook.
 */
using App.Core;
using App.Utilities;

/// <summary>
/// 受到攻击时修正伤害的技能效果
/// </summary>
public class DamageModifierEffect : SkillEffect
{
    /// <summary>
    /// 修正受到的伤害
    /// </summary>
    /// <param name="attacker">攻击方</param>
    /// <param name="damageValue">伤害量</param>
    /// <param name="damageSource">伤害来源</param>
    /// <param name="attackType">攻击类型</param>
    /// <param name="sourceEffect">来源效果</param>
    /// <returns></returns>
    public int ModifyIncomingDamage(BoardUnit attacker, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        // With no attacker there is nothing to measure against or punish, so the damage passes
        // through unchanged.
        if (attacker == null)
        {
            return damageValue;
        }
        switch (Visuals)
        {
            case SkillKind.DistanceGuard:
                // The reduction grows with the distance between the two home positions, divided by
                // 101 and scaled by the A ratio. For example, a distance of 202 with an A ratio of
                // 0.5 gives 1.0.
                float distanceReduction = UnityEngine.Vector2.Distance(attacker.GetHomePosition(), owner.GetHomePosition()) / 101f * GetOutputARatio(null);
                // The reduction is capped at 0.5, so this effect never removes more than half of a
                // hit. The 1.0 from the example becomes 0.5, and 100 damage becomes 50.
                if (distanceReduction > 0.5f)
                {
                    distanceReduction = 0.5f;
                }
                damageValue = (int)(damageValue * (1f - distanceReduction));
                // A hit that still exceeds a quarter of the owner's current HP also drains the
                // attacker's attack, and the amount drained is taken off the damage as well.
                if (damageValue > (int)(owner.GetStats(false).GetHp() * 0.25f))
                {
                    // The drain is the attacker's current attack scaled by the B ratio. An attack
                    // of 40 with a B ratio of 0.25 removes 10 attack and 10 damage.
                    int attackLoss = (int)(attacker.GetStats(false).GetAtk() * GetOutputBRatio(null));
                    attacker.AddAttack(-attackLoss);
                    damageValue -= attackLoss;
                }
                break;
            case SkillKind.HealthScaledArmor:
                // The reduction scales with the share of HP the owner still has, so it is
                // strongest at full health. With an HP ratio of 0.8 and an A ratio of 0.5 the
                // factor is 0.6, and 100 damage becomes 60.
                damageValue = (int)(damageValue * (1f - owner.GetStats(false).GetHpRatio() * GetOutputARatio(null)));
                break;
            case SkillKind.DesperateArmor:
                // This is the mirror of the case above: the reduction scales with the share of HP
                // already lost. At 25% HP with an A ratio of 0.4 the reduction is 0.3.
                float missingReduction = (1f - owner.GetStats(false).GetHpRatio()) * GetOutputARatio(null);
                damageValue = (int)(damageValue * (1f - missingReduction));
                break;
            case SkillKind.MarkAttacker:
                // This fires only when attackType is 0, with a chance of GetOutputD percent. The
                // stacks go on the attacker's Ranged module, not on the owner.
                if (attackType == 0 && UnityEngine.Random.Range(0, 100) < GetOutputD(null))
                {
                    attacker.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(GetOutputF(null));
                }
                break;
            case SkillKind.LifeLink:
                // Unlike the mark above, this has no attack-type condition. It adds Fire stacks to
                // the attacker with a chance of GetOutputD percent.
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                {
                    attacker.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(GetOutputF(null));
                }
                break;
            case SkillKind.bhf:
                // The thorns amount is the owner's attack scaled by the A ratio. It is subtracted
                // from the incoming damage and also dealt back to the attacker.
                int thornsValue = (int)(stats.GetAtk() * GetOutputARatio(null));
                damageValue -= thornsValue;
                if (thornsValue > 0)
                {
                    SkillEffect.ShowPopup(owner, StringDecoder.Decode1(""), 1.2f);
                    if (attacker != null)
                    {
                        // The reflected hit is sent as a Critical, Indirect hit with the owner as
                        // the source.
                        attacker.ApplyDamage(owner, thornsValue, HitType.Critical, AttackType.Indirect, null, false);
                    }
                }
                // The damage is clamped at 0, because the thorns amount can exceed the incoming
                // hit.
                damageValue = damageValue <= 0 ? 0 : damageValue;
                break;
            case SkillKind.GrowingShield:
                if (damageValue <= 0)
                {
                    return 0;
                }
                // The damage factor is 1 minus GetBonusRatio, with a floor of 0.6, so at most 40%
                // of a hit is removed.
                float shieldFactor = 1f - GetBonusRatio();
                shieldFactor = shieldFactor < 0.6f ? 0.6f : shieldFactor;
                damageValue = (int)(damageValue * shieldFactor);
                // Each hit that reaches this point raises BonusPercent by GetOutputA, and this
                // value carries over to later hits on the same effect.
                BonusPercent += GetOutputA(null);
                break;
            case SkillKind.ShareDamage:
                if (damageValue <= 0)
                {
                    return 0;
                }
                // Indirect hits, including the share this case sends out, and hits below the
                // owner's current HP times the B ratio are returned unshared.
                if (attackType == AttackType.Indirect || damageValue < owner.GetStats(false).GetHp() * GetOutputBRatio(null))
                {
                    return damageValue;
                }
                // The share goes to a nearby unit found through the owner's tile. If there is
                // none, the owner takes the full hit.
                BoardUnit neighbor = owner.GetTile().FindNearbyItem(owner, false);
                if (neighbor != null)
                {
                    // The neighbor takes the A-ratio share as an Indirect hit sourced from this
                    // effect, and the owner keeps the rest. With an A ratio of 0.3, a hit of 100
                    // becomes 30 for the neighbor and 70 for the owner.
                    neighbor.ApplyDamage(attacker, (int)(damageValue * GetOutputARatio(null)), HitType.Normal, AttackType.Indirect, this, false);
                    damageValue = (int)(damageValue * (1f - GetOutputARatio(null)));
                }
                break;
        }
        return damageValue;
    }
}

/// <summary>
/// 闪避判定相关的技能效果
/// </summary>
public class TargetCheckEffect : SkillEffect
{
    /// <summary>
    /// 计算闪避加成并判定是否触发
    /// </summary>
    /// <param name="attacker">攻击方</param>
    /// <param name="damageValue">伤害量</param>
    /// <param name="damageSource">伤害来源</param>
    /// <param name="attackType">攻击类型</param>
    /// <param name="sourceEffect">来源效果</param>
    /// <param name="force">强制触发</param>
    /// <returns></returns>
    public bool ShouldTrigger(BoardUnit attacker, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect, bool force)
    {
        // With no attacker the method returns false, even when force is set, because force is
        // checked only after this point.
        if (attacker == null)
        {
            return false;
        }
        int evadeBonus = 0;
        // Pure attacks get no evasion bonus, but they still go through RollEvade below.
        if (attackType != AttackType.Pure)
        {
            switch (Visuals)
            {
                case SkillKind.SpeedEvasion:
                    // The bonus is the absolute speed gap scaled by the A ratio and capped at
                    // GetOutputF. Speeds of 30 and 10 with an A ratio of 0.5 give 10, which a cap
                    // of 8 reduces to 8.
                    int speedBonus = (int)(UnityEngine.Mathf.Abs(stats.GetSpd() - attacker.GetStats(false).GetSpd()) * GetOutputARatio(null));
                    if (speedBonus > GetOutputF(null))
                    {
                        speedBonus = GetOutputF(null);
                    }
                    evadeBonus += speedBonus;
                    break;
                case SkillKind.LowHealthEvasion:
                    // Evasion grows as the owner loses HP. At 40% HP with a D of 50, the bonus is
                    // 30.
                    evadeBonus += (int)((1f - stats.GetHpRatio()) * GetOutputD(null));
                    break;
                case SkillKind.HighHealthEvasion:
                    // Evasion grows with the HP the owner still has. At 40% HP with a D of 50, the
                    // bonus is 20.
                    evadeBonus += (int)(stats.GetHpRatio() * GetOutputD(null));
                    break;
                case SkillKind.FlatEvasion:
                    evadeBonus += GetOutputD(null);
                    break;
            }
        }
        // A RollEvade result of 0 or less counts as triggered, and force makes the method return
        // true regardless of the roll.
        if (owner.RollEvade(attacker, damageValue, evadeBonus, damageSource, attackType, sourceEffect) <= 0 || force)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 开始时施加增益
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="started">是否开始</param>
    public void ApplyBuffOnStart(BoardUnit target, bool started)
    {
        // When started is false, nothing is applied.
        if (started)
        {
            switch (Visuals)
            {
                case SkillKind.FlatEvasion:
                    // This adds stacks to the Ranged module of the target passed in, not to the
                    // owner.
                    target.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(GetOutputF(null));
                    break;
                case SkillKind.HighHealthEvasion:
                    // Attack and speed each rise by the A-ratio share of the owner's own current
                    // values.
                    owner.AddAttack((int)(stats.GetAtk() * GetOutputARatio(null)));
                    owner.AddSpeed((int)(stats.GetSpd() * GetOutputARatio(null)));
                    break;
            }
        }
    }
}

/// <summary>
/// 命中后执行附加动作的技能效果
/// </summary>
public class CombatActionEffect : SkillEffect
{
    /// <summary>
    /// 命中后执行附加动作
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="damageValue">伤害量</param>
    /// <param name="damageSource">伤害来源</param>
    /// <param name="attackType">攻击类型</param>
    /// <param name="sourceEffect">来源效果</param>
    /// <returns></returns>
    public int ApplyRandomAction(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        switch (Visuals)
        {
            case SkillKind.RandomDebuff:
                // Random.Range(0, 4) yields 0 to 3, so each of the four stats has an equal chance
                // of being lowered by GetOutputF.
                switch (UnityEngine.Random.Range(0, 4))
                {
                    case 0:
                        target.AddAttack(-GetOutputF(null));
                        break;
                    case 1:
                        target.AddDefense(-GetOutputF(null));
                        break;
                    case 2:
                        target.AddSpeed(-GetOutputF(null));
                        break;
                    case 3:
                        target.AddAgility(-GetOutputF(null));
                        break;
                }
                break;
            case SkillKind.SplashHeal:
                // This fires only for hits that are not Indirect. Random.Range(0, 10) > 4 holds
                // for 5 to 9, which is half of the outcomes.
                if (attackType != AttackType.Indirect && UnityEngine.Random.Range(0, 10) > 4)
                {
                    BoardUnit neighbor = owner.GetTile().FindNearbyItem(owner, false);
                    if (neighbor != null)
                    {
                        // The splash is sent with target as the attacker and this effect as the
                        // source, and it is flagged Indirect.
                        neighbor.ApplyDamage(target, (int)(damageValue * GetOutputARatio(null)), HitType.Normal, AttackType.Indirect, this, false);
                    }
                    // The owner heals the B-ratio share of its missing HP whenever the roll
                    // succeeds, whether or not a neighbor was found.
                    owner.ChangeHealth((int)((owner.GetStats(false).GetMaxHp() - owner.GetStats(false).GetHp()) * GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                }
                break;
            case SkillKind.SwapStats:
                if (attackType == 0)
                {
                    // Both values are read before anything changes. Reading defense after the
                    // attack is adjusted would give the new value and break the swap.
                    int attack = target.GetStats(false).GetAtk();
                    int defense = target.GetStats(false).GetDef();
                    // Each stat is zeroed by adding its negative and then given the other stat's
                    // value. Attack 12 and defense 5 become 5 and 12.
                    target.AddAttack(-attack);
                    target.AddAttack(defense);
                    target.AddDefense(-defense);
                    target.AddDefense(attack);
                    target.jumper.Jump(Palette.Orange, 1f, StringDecoder.Decode2("uICG6L2s"));
                }
                break;
            case SkillKind.WeakenAttack:
                target.AddAttack(-GetOutputF(null));
                break;
            case SkillKind.PeriodicHeal:
                // The heal fires on rounds that are a multiple of GetOutputG. If GetOutputG is 0,
                // the integer modulo throws a DivideByZeroException.
                if (owner.tile.board.Round % GetOutputG(null) == 0)
                {
                    owner.ChangeHealth(GetOutputF(null), null, null, true, HitType.Normal, false, false);
                }
                break;
            case SkillKind.StealDefense:
                // This needs a GetOutputD percent roll and a target with positive defense.
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100) && target.GetStats(false).GetDef() > 0)
                {
                    // Up to GetOutputF defense moves from the target to the owner. A target with 3
                    // defense and an F of 5 gives up exactly 3 and is left with 0.
                    if (target.GetStats(false).GetDef() > GetOutputF(null))
                    {
                        target.AddDefense(-GetOutputF(null));
                        owner.AddDefense(GetOutputF(null));
                    }
                    else
                    {
                        int remainingDefense = target.GetStats(false).GetDef();
                        target.AddDefense(-remainingDefense);
                        owner.AddDefense(remainingDefense);
                    }
                }
                break;
        }
        return damageValue;
    }
}

/// <summary>
/// 修正造成伤害及命中后附加效果的技能效果
/// </summary>
public class StatModifierEffect : SkillEffect
{
    /// <summary>
    /// 修正造成的伤害
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="damageValue">伤害量</param>
    /// <param name="damageSource">伤害来源</param>
    /// <param name="attackType">攻击类型</param>
    /// <param name="sourceEffect">来源效果</param>
    /// <returns></returns>
    public int ModifyStats(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        switch (Visuals)
        {
            case SkillKind.GenderBonus:
                // This applies only when the target's mode is 0. A same-sex target takes B-ratio
                // less damage, and any other target takes A-ratio more.
                if (target.GetStats(false).GetMode() == 0)
                {
                    if (stats.sex == target.GetStats(false).sex)
                    {
                        damageValue = (int)(damageValue * (1f - GetOutputBRatio(null)));
                    }
                    else
                    {
                        damageValue = (int)(damageValue * (1f + GetOutputARatio(null)));
                    }
                }
                break;
            case SkillKind.MissingHealthBonus:
                if (attackType == 0)
                {
                    // The owner's missing HP, scaled by the A ratio, is added to the damage, but
                    // only for attackType 0. BerserkBonus below adds the same amount for every
                    // attack type.
                    damageValue += (int)((stats.GetMaxHp() - stats.GetHp()) * GetOutputARatio(null));
                }
                break;
            case SkillKind.BerserkBonus:
                damageValue += (int)((stats.GetMaxHp() - stats.GetHp()) * GetOutputARatio(null));
                break;
            case SkillKind.SlowingStrike:
                if (attackType == AttackType.Melee)
                {
                    // Random.Range with int arguments excludes its upper bound, so the + 1 lets
                    // the slow reach GetOutputF itself, from 0 to F inclusive.
                    target.AddSpeed(-UnityEngine.Random.Range(0, GetOutputF(null) + 1));
                    // Melee hits also deal a separate fixed GetOutputG hit to the target as
                    // Critical and Pure, passing on the original source effect.
                    target.ApplyDamage(owner, GetOutputG(null), HitType.Critical, AttackType.Pure, sourceEffect, false);
                }
                break;
            case SkillKind.FireStackBonus:
                if (attackType == 0 && target.aura.IsActive(ModuleManager.ModuleKind.Fire))
                {
                    // The bonus multiplier is the target's Fire stacks divided by 3, times the A
                    // ratio, plus 1. It applies only when the Fire module is active and attackType
                    // is 0.
                    damageValue = (int)(damageValue * (1f + target.aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks() / 3 * GetOutputARatio(null)));
                }
                break;
            case SkillKind.DistanceBonus:
                damageValue += (int)(UnityEngine.Vector2.Distance(owner.GetHomePosition(), target.GetHomePosition()) * GetOutputARatio(null));
                break;
            case SkillKind.ExecuteLifesteal:
                // The damage grows with the target's missing HP. The same kind also heals the
                // owner in ApplyTriggeredEffect.
                damageValue += (int)((target.GetStats(false).GetMaxHp() - target.GetStats(false).GetHp()) * GetOutputARatio(null));
                break;
            case SkillKind.RoundScaling:
                // Damage rises linearly with the battle round. Round 5 with an F of 4 adds 20. The
                // same kind also heals in ApplyTriggeredEffect.
                damageValue += owner.battle.Round * GetOutputF(null);
                break;
        }
        return damageValue;
    }

    /// <summary>
    /// 命中后触发的附加效果
    /// </summary>
    /// <param name="target">目标</param>
    /// <param name="damageValue">伤害量</param>
    /// <param name="damageSource">伤害来源</param>
    /// <param name="attackType">攻击类型</param>
    /// <param name="sourceEffect">来源效果</param>
    /// <returns></returns>
    public int ApplyTriggeredEffect(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        switch (Visuals)
        {
            case SkillKind.DrainResourceA:
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                {
                    // The drained amount is drawn from GetOutputF to GetOutputG inclusive.
                    int drainA = UnityEngine.Random.Range(GetOutputF(null), GetOutputG(null) + 1);
                    // The session stat changes only when the target is the player unit and the
                    // stat is positive. Other targets get the popup without any change.
                    if (target == target.battle.GetPlayerUnit())
                    {
                        if (target.battle.Profile.GetSession().GetPrimaryStat() > 0)
                        {
                            target.battle.Profile.GetSession().AddPrimaryStat(-drainA, true);
                            target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("EpO25LikLQ==") + drainA);
                        }
                    }
                    else
                    {
                        target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("EpO25LikLQ==") + drainA);
                    }
                }
                break;
            case SkillKind.DrainResourceBC:
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                {
                    // The amount is drawn once before the branch is chosen. Random.Range(0, 100) >
                    // 50 holds for 51 to 99, so stamina is drained on 49 of 100 rolls and the
                    // tertiary stat on the other 51.
                    int drainAmount = UnityEngine.Random.Range(GetOutputF(null), GetOutputG(null) + 1);
                    if (UnityEngine.Random.Range(0, 100) > 50)
                    {
                        if (target == target.battle.GetPlayerUnit())
                        {
                            if (target.battle.Profile.GetSession().GetStamina() > 0)
                            {
                                target.battle.Profile.GetSession().AddStamina(-drainAmount, true);
                                target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("EqOf54mpLQ==") + drainAmount);
                            }
                        }
                        else
                        {
                            target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("EqOf54mpLQ==") + drainAmount);
                        }
                    }
                    else if (target == target.battle.GetPlayerUnit())
                    {
                        if (target.battle.Profile.GetSession().GetTertiaryStat() > 0)
                        {
                            target.battle.Profile.GetSession().AddTertiaryStat(-drainAmount, true);
                            target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("") + drainAmount);
                        }
                    }
                    else
                    {
                        target.jumper.Jump(Palette.Red, 1f, StringDecoder.Decode3("") + drainAmount);
                    }
                }
                break;
            case SkillKind.RangedMarkOnHit:
                if (attackType == 0 && UnityEngine.Random.Range(0, 100) < GetOutputD(null))
                {
                    target.aura.GetModule(ModuleManager.ModuleKind.Ranged).AddStacks(GetOutputF(null));
                }
                break;
            case SkillKind.StealSpeedAndHealth:
                if (attackType == 0)
                {
                    // Both steals shrink by GetBonusRatio, but each has a floor of 1. An F of 10
                    // at a ratio of 0.3 steals 7 speed, and at a ratio of 1 or more it steals 1.
                    int speedSteal = (int)(GetOutputF(null) * (1f - GetBonusRatio()));
                    speedSteal = speedSteal <= 0 ? 1 : speedSteal;
                    int healthSteal = (int)(GetOutputG(null) * (1f - GetBonusRatio()));
                    healthSteal = healthSteal <= 0 ? 1 : healthSteal;
                    owner.AddSpeed(speedSteal);
                    target.AddSpeed(-speedSteal);
                    owner.ChangeHealth(healthSteal, null, null, true, HitType.Normal, false, false);
                    target.ChangeHealth(-healthSteal, owner, null, true, HitType.Normal, false, false);
                    // Each hit raises BonusPercent by GetOutputA, which carries over to later hits
                    // on the same effect.
                    BonusPercent += GetOutputA(null);
                }
                break;
            case SkillKind.RoundScaling:
                // The heal is the damage times (G plus Round times H) percent. A damage of 50 with
                // a G of 10, round 3 and an H of 5 gives 25%, and the int cast turns 12.5 into 12.
                owner.ChangeHealth((int)(damageValue * (float)(GetOutputG(null) + owner.battle.Round * GetOutputH(null)) / 100f), null, null, true, HitType.Normal, false, false);
                break;
            case SkillKind.ExecuteLifesteal:
                if (attackType == 0)
                {
                    // The owner heals the B-ratio share of the damage dealt, but only when
                    // attackType is 0.
                    owner.ChangeHealth((int)(GetOutputBRatio(null) * damageValue), null, null, true, HitType.Normal, false, false);
                }
                break;
        }
        return damageValue;
    }
}

/// <summary>
/// 按回合奇偶生效的技能效果
/// </summary>
public class TurnParityEffect : SkillEffect
{
    /// <summary>
    /// 偶数回合降低伤害
    /// </summary>
    public int ReduceOnEvenTurns(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        // On even rounds the damage drops by Round times GetOutputF. Round 4 with an F of 3
        // removes 12, and the result never goes below 0.
        if (Visuals == SkillKind.RoundParity && owner.battle.Round % 2 == 0)
        {
            damageValue -= owner.battle.Round * GetOutputF(null);
            if (damageValue < 0)
            {
                damageValue = 0;
            }
        }
        return damageValue;
    }

    /// <summary>
    /// 回合开始时生效
    /// </summary>
    public int ApplyOnTurnStart(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        switch (Visuals)
        {
            // With a chance of GetOutputD percent, the owner gains attack equal to the A-ratio
            // share of the damage value.
            case SkillKind.TurnStartAttack:
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                {
                    owner.AddAttack((int)(damageValue * GetOutputARatio(null)));
                }
                break;
            case SkillKind.TurnModules:
                // Mage and Rogue stacks go on the target passed in. ApplyOnTurnEnd adds the same
                // stacks for this kind.
                target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(GetOutputF(null));
                target.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(GetOutputF(null));
                break;
        }
        return damageValue;
    }

    /// <summary>
    /// 回合结束时生效
    /// </summary>
    public int ApplyOnTurnEnd(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        switch (Visuals)
        {
            case SkillKind.TurnStartAttack:
                // Only ResourceB is set here, and no stat changes.
                ResourceB = 1;
                break;
            case SkillKind.TurnModules:
                target.aura.GetModule(ModuleManager.ModuleKind.Mage).AddStacks(GetOutputF(null));
                target.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(GetOutputF(null));
                break;
        }
        return damageValue;
    }

    /// <summary>
    /// 奇数回合提高伤害
    /// </summary>
    public int BoostOnOddTurns(BoardUnit target, int damageValue, HitType damageSource, AttackType attackType, Building sourceEffect)
    {
        if (damageValue <= 0)
        {
            return 0;
        }
        // On odd rounds the damage rises by Round times GetOutputF, mirroring ReduceOnEvenTurns.
        // Round 3 with an F of 2 adds 6.
        if (Visuals == SkillKind.RoundParity && owner.battle.Round % 2 == 1)
        {
            damageValue += owner.battle.Round * GetOutputF(null);
        }
        return damageValue;
    }

    /// <summary>
    /// 损失生命时按回合奇偶触发回复或增益
    /// </summary>
    /// <param name="healthChange">生命变化量</param>
    /// <returns></returns>
    public int OnHealthLoss(int healthChange, bool notify = true, HitType damageSource = HitType.Normal, bool forced = false)
    {
        // Only health losses count, and the method returns healthChange unchanged in every case,
        // so any effect here comes only from the side effects.
        if (Visuals == SkillKind.TurnModules && healthChange < 0)
        {
            // On odd rounds a GetOutputD percent roll heals the full amount lost through
            // stats.Heal, and on even rounds the same roll raises attack.
            if (owner.battle.Round % 2 != 0)
            {
                if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                {
                    stats.Heal(-healthChange);
                    owner.jumper.Jump(Palette.Green, 1f, StringDecoder.Decode4(""));
                }
            }
            else if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
            {
                // healthChange is negative, so the double negation raises attack by 5% of the
                // loss. A loss of 100 gives (int)(-5), negated to 5.
                stats.AddAtk(-(int)(healthChange * 0.05f));
                owner.jumper.Jump(Palette.Green, 1f, StringDecoder.Decode4(""));
            }
        }
        return healthChange;
    }
}

/// <summary>
/// 生命变化时生效的技能效果
/// </summary>
public class DamageReflectEffect : SkillEffect
{
    /// <summary>
    /// 处理生命值变化
    /// </summary>
    /// <param name="healthChange">生命变化量</param>
    /// <returns></returns>
    public int ProcessHealthChange(int healthChange, bool notify = true, HitType damageSource = HitType.Normal, bool forced = false)
    {
        // A change of exactly 0 falls into the loss branch below.
        if (healthChange > 0)
        {
            if (Visuals == SkillKind.HealToAttack && healthChange > 0 && GetOutputD(null) > UnityEngine.Random.Range(0, 100))
            {
                owner.AddAttack((int)(GetOutputARatio(null) * healthChange));
            }
        }
        else
        {
            switch (Visuals)
            {
                case SkillKind.DamageCap:
                    // Losses smaller than max HP times the A ratio are partly absorbed. Larger
                    // losses get a flat cut of half that threshold instead.
                    if (UnityEngine.Mathf.Abs(healthChange) < stats.GetMaxHp() * GetOutputARatio(null))
                    {
                        owner.jumper.Jump(Palette.Green, 1f, StringDecoder.Decode5("54eP5YWN"));
                        // absorbed keeps the sign of the loss. With a loss of 40 and a B ratio of
                        // 0.5 it is -20, so healthChange becomes -20.
                        int absorbed = (int)(healthChange * GetOutputBRatio(null));
                        // Because absorbed is negative, statLoss comes out positive and all four
                        // stats rise. Absorbing -20 with a C ratio of 0.4 adds 2 to each stat.
                        int statLoss = -(int)(absorbed * GetOutputCRatio(null) / 4f);
                        owner.AddAttack(statLoss);
                        owner.AddSpeed(statLoss);
                        owner.AddDefense(statLoss);
                        owner.AddAgility(statLoss);
                        healthChange -= absorbed;
                    }
                    else
                    {
                        healthChange += (int)(stats.GetMaxHp() * (GetOutputARatio(null) / 2f));
                    }
                    // This clamp keeps the result a loss or zero, so the flat cut in the else
                    // branch can never turn damage into healing.
                    if (healthChange > 0)
                    {
                        healthChange = 0;
                    }
                    break;
                case SkillKind.AgilityBlock:
                    if (GetOutputE(null) > UnityEngine.Random.Range(0, 100))
                    {
                        // With a chance of GetOutputE percent, the loss shrinks by the owner's Nl
                        // stat scaled by the A ratio, clamped so it cannot become a heal.
                        healthChange += (int)(owner.GetStats(false).GetNl() * GetOutputARatio(null));
                        if (healthChange > 0)
                        {
                            healthChange = 0;
                        }
                    }
                    break;
                case SkillKind.StealFromNeighbor:
                    // This triggers when the loss exceeds the owner's current HP times the B
                    // ratio.
                    if (-healthChange > owner.GetStats(false).GetHp() * GetOutputBRatio(null))
                    {
                        owner.jumper.Jump(Palette.Green, 1f, StringDecoder.Decode5("54eP5YWN"));
                        BoardUnit neighbor = owner.GetTile().FindNearbyItem(owner, false);
                        int reducedChange;
                        if (neighbor != null)
                        {
                            BattleUnit neighborUnit = neighbor;
                            // Each of the four stats is taken from the neighbor separately, up to
                            // GetOutputF apiece, and only while the neighbor's value is positive.
                            // The same variable holds each amount in turn.
                            int maxSteal = GetOutputF(null);
                            int stolen = 0;
                            if (neighborUnit.GetStats(false).GetDef() > 0)
                            {
                                stolen = neighborUnit.GetStats(false).GetDef() > maxSteal ? maxSteal : neighborUnit.GetStats(false).GetDef();
                                neighborUnit.AddDefense(-stolen);
                                owner.AddDefense(stolen);
                            }
                            if (neighborUnit.GetStats(false).GetAtk() > 0)
                            {
                                stolen = neighborUnit.GetStats(false).GetAtk() > maxSteal ? maxSteal : neighborUnit.GetStats(false).GetAtk();
                                neighborUnit.GetStats(false).AddAtk(-stolen);
                                owner.AddAttack(stolen);
                            }
                            if (neighborUnit.GetStats(false).GetSpd() > 0)
                            {
                                stolen = neighborUnit.GetStats(false).GetSpd() > maxSteal ? maxSteal : neighborUnit.GetStats(false).GetSpd();
                                neighborUnit.GetStats(false).AddSpd(-stolen);
                                owner.AddSpeed(stolen);
                            }
                            if (neighborUnit.GetStats(false).GetNl() > 0)
                            {
                                stolen = neighborUnit.GetStats(false).GetNl() > maxSteal ? maxSteal : neighborUnit.GetStats(false).GetNl();
                                neighborUnit.GetStats(false).AddNl(-stolen);
                                owner.AddAgility(stolen);
                            }
                        }
                        // The loss is cut by the A ratio whether or not a neighbor was found, and
                        // the method returns here without reaching the final return.
                        reducedChange = (int)(healthChange * (1f - GetOutputARatio(null)));
                        if (reducedChange > 0)
                        {
                            reducedChange = 0;
                        }
                        return reducedChange;
                    }
                    break;
                case SkillKind.DigitSumDefense:
                    // This needs a loss above max HP times the A ratio and a GetOutputD percent
                    // roll.
                    if (-healthChange > (int)(stats.GetMaxHp() * GetOutputARatio(null)) && UnityEngine.Random.Range(0, 100) < GetOutputD(null))
                    {
                        owner.jumper.Jump(Palette.Green, 1.2f, StringDecoder.Decode5(""));
                        // The magnitude of the loss is turned into text to sum its decimal digits.
                        // A loss of 347 gives 3 + 4 + 7 = 14.
                        string lossDigits = (-healthChange).ToString();
                        int lossDigitSum = 0;
                        int reducedLoss;
                        for (int p = 0; p < lossDigits.Length; p++)
                        {
                            lossDigitSum += int.Parse(lossDigits[p].ToString());
                        }
                        // Defense rises by the digit sum times GetOutputF, rounded to the nearest
                        // int. A digit sum of 14 with an F of 1.5 gives 21.
                        owner.AddDefense(UnityEngine.Mathf.RoundToInt(lossDigitSum * GetOutputF(null)));
                        // The loss keeps (1 - B ratio) of its size and is clamped so it cannot
                        // become a heal.
                        reducedLoss = (int)(healthChange * (1f - GetOutputBRatio(null)));
                        if (reducedLoss > 0)
                        {
                            reducedLoss = 0;
                        }
                        return reducedLoss;
                    }
                    break;
                case SkillKind.DigitSumAttack:
                    if (GetOutputD(null) > UnityEngine.Random.Range(0, 100))
                    {
                        // The reduced loss is worked out before the branch, so it is returned
                        // whichever popup is shown.
                        int reducedDamage = (int)(healthChange * (1f - GetOutputARatio(null)));
                        if (reducedDamage > 0)
                        {
                            reducedDamage = 0;
                        }
                        // The ratio of total attack to base attack is compared with the C ratio.
                        // The float division means a base attack of 0 raises no exception.
                        if (owner.GetTotalAttack() / (float)owner.GetStats(false).GetAtk() < GetOutputCRatio(null))
                        {
                            string damageDigits = (-healthChange).ToString();
                            int damageDigitSum = 0;
                            int currentAttack;
                            for (int v = 0; v < damageDigits.Length; v++)
                            {
                                damageDigitSum += int.Parse(damageDigits[v].ToString());
                            }
                            // The attack gain uses the same digit sum as DigitSumDefense: a loss
                            // of 347 with an F of 2 adds 28.
                            owner.AddAttack(UnityEngine.Mathf.RoundToInt(damageDigitSum * GetOutputF(null)));
                            currentAttack = owner.GetStats(false).GetAtk();
                            // The owner heals the B-ratio share of its missing HP only when its
                            // attack is now strictly above its defense, speed and Nl.
                            if (currentAttack > owner.GetStats(false).GetDef() && currentAttack > owner.GetStats(false).GetSpd() && currentAttack > owner.GetStats(false).GetNl())
                            {
                                owner.ChangeHealth((int)((owner.GetStats(false).GetMaxHp() - owner.GetStats(false).GetHp()) * GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                            }
                            owner.jumper.Jump(Palette.Green, 1.2f, StringDecoder.Decode5(""));
                        }
                        else
                        {
                            owner.jumper.Jump(Palette.Green, 1.2f, StringDecoder.Decode5("54eP5YWN"));
                        }
                        return reducedDamage;
                    }
                    break;
            }
        }
        return healthChange;
    }
}
