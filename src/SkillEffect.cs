/*
 * Applies the turn-based passive effects of a skill card bound to one board unit. Bind must run
 * first, because ApplyTurnEffect and EndTurn read owner and stats. ApplyTurnEffect runs the
 * start-of-turn branch for the card's Visuals kind, and EndTurn undoes or follows up on it;
 * ResourceB and moveBuff carry amounts between the two calls. The static ApplyToNearby makes the
 * matching cards of all units react to a source unit, and ShowPopup spawns a popup image that
 * fades out and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 回合效果
/// </summary>
public class SkillEffect : Building
{
    /// <summary>
    /// Owner's stats cached once in Bind. EndTurn reads HP and applies buffs through this
    /// reference.
    /// </summary>
    protected Combatant stats;
    protected BoardUnit owner;
    /// <summary>
    /// Move buff that Haste grants on even rounds, kept so EndTurn removes the same amount. It is
    /// zeroed at the end of every EndTurn.
    /// </summary>
    private int moveBuff;

    public void Bind(BoardUnit unit)
    {
        owner = unit;
        stats = owner.GetStats(false);
    }

    //回合开始时的效果
    public void ApplyTurnEffect()
    {
        switch (Visuals)
        {
            case SkillKind.Plague:
                foreach (BoardUnit unit in owner.battle.Units)
                {
                    if (unit.GetStats(false) != null && unit.Side != owner.Side)
                    {
                        // Plague damage grows as the owner loses health: enemy max HP × (1 − owner
                        // HP ratio) × ratio A. Max HP 1000, owner at 40% and ratio 0.1 give 60,
                        // and at full owner HP it deals 0.
                        unit.ApplyDamage(owner, (int)(unit.GetStats(false).GetMaxHp() * (1f - owner.GetStats(false).GetHpRatio()) * GetOutputARatio(null)), HitType.Normal, AttackType.Effect, this, false);
                        // On even rounds each enemy also loses ratio C of each buffed stat,
                        // measured after the damage above.
                        if (unit.battle.Round % 2 == 0)
                        {
                            unit.AddAttack(-(int)(unit.GetStats(false).GetAtkWithBuff() * GetOutputCRatio(null)));
                            unit.AddDefense(-(int)(unit.GetStats(false).GetDefWithBuff() * GetOutputCRatio(null)));
                            unit.AddSpeed(-(int)(unit.GetStats(false).GetSpdWithBuff() * GetOutputCRatio(null)));
                            unit.AddAgility(-(int)(unit.GetStats(false).GetFocusWithBuff() * GetOutputCRatio(null)));
                        }
                    }
                }
                // Every third round the owner heals a share, ratio B, of its own max HP.
                if (owner.battle.Round % 3 == 0)
                {
                    owner.ChangeHealth((int)(owner.GetStats(false).GetMaxHp() * GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                }
                owner.jumper.Jump(Palette.Orange, 1.2f, name);
                break;
            case SkillKind.Frenzy:
                // Frenzy adds a random share of buffed attack, between ratios A and B, and stores
                // it in ResourceB so EndTurn removes exactly that amount.
                ResourceB = (int)(Random.Range(GetOutputARatio(null), GetOutputBRatio(null)) * owner.GetStats(false).GetAtkWithBuff());
                owner.AddAttack(ResourceB);
                break;
            case SkillKind.DesperateArmor:
                // Output F Rogue stacks go onto each enemy first, and then the stacks on all units
                // with stats, own side included, are counted. The owner heals output G per counted
                // stack.
                int rogueStacks = 0;
                foreach (BoardUnit unit in owner.battle.Units)
                {
                    if (unit.GetStats(false) != null)
                    {
                        if (unit.Side != owner.Side)
                        {
                            unit.aura.GetModule(ModuleManager.ModuleKind.Rogue).AddStacks(GetOutputF(null));
                        }
                        rogueStacks += unit.aura.GetModule(ModuleManager.ModuleKind.Rogue).GetStacks();
                    }
                }
                owner.ChangeHealth(rogueStacks * GetOutputG(null), null, null, true, HitType.Normal, false, false);
                break;
            case SkillKind.HealthScaledArmor:
                // The same pattern with Fire stacks, turned into owner defense at ratio A; 7
                // stacks with ratio 0.5 give 3.
                int fireStacks = 0;
                foreach (BoardUnit unit in owner.battle.Units)
                {
                    if (unit.GetStats(false) != null)
                    {
                        if (unit.Side != owner.Side)
                        {
                            unit.aura.GetModule(ModuleManager.ModuleKind.Fire).AddStacks(GetOutputF(null));
                        }
                        fireStacks += unit.aura.GetModule(ModuleManager.ModuleKind.Fire).GetStacks();
                    }
                }
                owner.AddDefense((int)(fireStacks * GetOutputARatio(null)));
                break;
        }

        // Haste applies its move buff only on even rounds, and EndTurn removes it on the same
        // parity.
        if (Visuals == SkillKind.Haste && owner.battle.Round % 2 == 0)
        {
            moveBuff = GetOutputD(null);
            stats.AddMoveBuff(moveBuff);
        }

        // Cleanse resets the first negative effect that still has stacks and returns at once, so
        // at most one effect is cleared per turn. Hashtable enumeration order decides which one.
        if (Visuals == SkillKind.Cleanse)
        {
            //清除一个负面状态
            foreach (DictionaryEntry entry in owner.aura.Modules)
            {
                StatusEffect effect = (StatusEffect)entry.Value;
                if (effect.IsNegative && !effect.IsEmpty())
                {
                    effect.Reset();
                    return;
                }
            }
        }
    }

    public static void ShowPopup(BoardUnit target, string prefab, float scale = 1.5f)
    {
        // Spawns the prefab, puts it under the target and mirrors its x scale by the target's
        // facing, so the popup faces the same way as the unit.
        Image popupImage = ResourceCache.GetInstance().SpawnPrefab(prefab).GetComponent<Image>();
        popupImage.transform.SetParent(target.transform);
        popupImage.transform.localScale = new Vector2(target.GetFacing(), 1f);
        popupImage.transform.position = target.transform.position;
        // The popup grows to the given scale over 0.5 s while fading out over 2 s. The fade's
        // onComplete destroys the object, so no caller has to clean it up.
        popupImage.rectTransform.DOScale(new Vector2(target.GetFacing() * scale, scale), 0.5f);
        popupImage.DOFade(0f, 2f).onComplete = () => Object.Destroy(popupImage.gameObject);
    }

    public static void ApplyToNearby(BoardUnit source, params SkillKind[] types)
    {
        // For each requested kind in turn, every unit with stats and a card of that kind reacts to
        // source. Cards on enemies of source use the first switch; cards on allies, source itself
        // included, use the second.
        List<BoardUnit> units = source.battle.Units;
        foreach (SkillKind kind in types)
        {
            foreach (BoardUnit unit in units)
            {
                if (unit.GetStats(false) == null)
                {
                    continue;
                }
                Building card = unit.FindCardFor(kind);
                if (card == null)
                {
                    continue;
                }

                if (unit.Side != source.Side)
                {
                    switch (kind)
                    {
                        case SkillKind.Reflect:
                            // Reflect damages source by the gap between the two buffed speeds ×
                            // ratio A, and heals the card's unit by the gap between the two buffed
                            // defenses × ratio B.
                            source.ApplyDamage(unit, (int)(Mathf.Abs(unit.GetStats(false).GetSpdWithBuff() - source.GetStats(false).GetSpdWithBuff()) * card.GetOutputARatio(null)), HitType.Normal, AttackType.Effect, card, false);
                            unit.ChangeHealth((int)(Mathf.Abs(unit.GetStats(false).GetDefWithBuff() - source.GetStats(false).GetDefWithBuff()) * card.GetOutputBRatio(null)), null, null, true, HitType.Normal, false, false);
                            break;
                        case SkillKind.Snare:
                            if (card.GetOutputD(null) > Random.Range(0, 100))
                            {
                                source.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(card.GetOutputF(null));
                            }
                            break;
                        case SkillKind.Thorns:
                            if (card.GetOutputD(null) > Random.Range(0, 100))
                            {
                                // Thorns deals double damage with a chance of output D percent.
                                // The doubling applies after truncation, and this branch passes
                                // true as the last ApplyDamage argument where the normal branch
                                // passes false.
                                source.ApplyDamage(unit, (int)(unit.GetStats(false).GetAtkWithBuff() * card.GetOutputARatio(null)) * 2, HitType.Normal, AttackType.Ranged, null, true);
                            }
                            else
                            {
                                source.ApplyDamage(unit, (int)(unit.GetStats(false).GetAtkWithBuff() * card.GetOutputARatio(null)), HitType.Normal, AttackType.Ranged, null, false);
                            }
                            NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeEffect("CXRrX2ppYW4="), null);
                            ShowPopup(source, StringDecoder.DecodeEffect(""), 1.5f);
                            break;
                        case SkillKind.FlatEvasion:
                            if (card.GetOutputD(null) > Random.Range(0, 100))
                            {
                                source.aura.GetModule(ModuleManager.ModuleKind.Archer).AddStacks(card.GetOutputG(null));
                            }
                            // FlatEvasion moves up to output F of each of defense, attack, speed
                            // and focus from source to the card's unit, never more than source
                            // has. With limit 5 and a source defense of 3, it moves 3.
                            int limit = card.GetOutputF(null);
                            Combatant sourceStats = source.GetStats(false);
                            if (sourceStats.GetDefWithBuff() > 0)
                            {
                                int stolen = Mathf.Min(sourceStats.GetDefWithBuff(), limit);
                                source.AddDefense(-stolen);
                                unit.AddDefense(stolen);
                            }
                            if (sourceStats.GetAtkWithBuff() > 0)
                            {
                                int stolen = Mathf.Min(sourceStats.GetAtkWithBuff(), limit);
                                sourceStats.AddAtkBuff(-stolen);
                                unit.AddAttack(stolen);
                            }
                            if (sourceStats.GetSpdWithBuff() > 0)
                            {
                                int stolen = Mathf.Min(sourceStats.GetSpdWithBuff(), limit);
                                sourceStats.AddSpdBuff(-stolen);
                                unit.AddSpeed(stolen);
                            }
                            if (sourceStats.GetFocusWithBuff() > 0)
                            {
                                int stolen = Mathf.Min(sourceStats.GetFocusWithBuff(), limit);
                                sourceStats.AddFocusBuff(-stolen);
                                unit.AddAgility(stolen);
                            }
                            break;
                    }
                    // Enemy cards finish here; the switch below handles only allied cards.
                    continue;
                }

                switch (kind)
                {
                    case SkillKind.Haste:
                        // Haste heals source by output F on odd rounds, the rounds on which
                        // ApplyTurnEffect gives no move buff.
                        if (source.battle.Round % 2 != 0)
                        {
                            source.ChangeHealth(card.GetOutputF(null), null, null, true, HitType.Normal, false, false);
                        }
                        break;
                    case SkillKind.Rally:
                        source.AddOffset(card.GetOutputF(null));
                        break;
                }
            }
        }
    }

    //回合结束时的效果
    public void EndTurn()
    {
        // Effects run only while the owner is alive, but moveBuff is cleared in every case.
        if (stats.GetHp() > 0)
        {
            switch (Visuals)
            {
                case SkillKind.Frenzy:
                    // Takes back exactly the attack Frenzy added at turn start.
                    owner.AddAttack(-ResourceB);
                    ResourceB = 0;
                    break;
                case SkillKind.Regenerate:
                    if (owner.battle.Round % 2 != 0)
                    {
                        foreach (BoardUnit unit in owner.battle.Units)
                        {
                            if (unit.GetStats(false) != null && unit.Side == owner.Side)
                            {
                                // On odd rounds Regenerate heals each ally by ratio A of its
                                // missing HP, rounded to the nearest whole number; 300 missing
                                // with ratio 0.1 gives 30.
                                unit.ChangeHealth(Mathf.RoundToInt((unit.GetStats(false).GetMaxHp() - unit.GetStats(false).GetHp()) * GetOutputARatio(null)), null, null, true, HitType.Normal, false, false);
                            }
                        }
                    }
                    break;
                case SkillKind.Vanguard:
                    // Vanguard heals only when the owner is the front unit of its tile and the
                    // round is even.
                    if (owner == owner.GetTile().GetFront() && owner.battle.Round % 2 == 0)
                    {
                        owner.ChangeHealth(Mathf.RoundToInt((stats.GetMaxHp() - stats.GetHp()) * GetOutputARatio(null)), null, null, true, HitType.Normal, false, false);
                    }
                    break;
                case SkillKind.TurnStartAttack:
                    // When ResourceB is 1, the owner's attack buff is cleared, AddAttack(0) is
                    // called, and the flag is reset.
                    if (ResourceB == 1)
                    {
                        stats.ClearAtkBuff();
                        owner.AddAttack(0);
                        ResourceB = 0;
                    }
                    break;
                case SkillKind.Haste:
                    if (owner.battle.Round % 2 == 0)
                    {
                        // Removes Haste's move buff on the same even rounds it was added.
                        stats.AddMoveBuff(-moveBuff);
                    }
                    break;
                case SkillKind.SlowingStrike:
                    foreach (BoardUnit unit in owner.battle.Units)
                    {
                        if (unit.GetStats(false) != null && unit.Side != owner.Side && unit.aura.GetModule(ModuleManager.ModuleKind.Ranged).GetStacks() > 0)
                        {
                            // Each enemy with Ranged stacks takes stacks × output G as a critical
                            // effect hit.
                            unit.ApplyDamage(owner, unit.aura.GetModule(ModuleManager.ModuleKind.Ranged).GetStacks() * GetOutputG(null), HitType.Critical, AttackType.Effect, null, false);
                        }
                    }
                    break;
            }
        }
        moveBuff = 0;
    }
}
