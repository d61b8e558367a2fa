/*
 * Chooses at most one action per Think call for a board unit in battle, and only once its clamped
 * offset reaches 100; some actions spend it through ConsumeOffset. Roam-mode units attack a nearby
 * target or tween to a free slot near home. Other units may attach to a random nearby slot on
 * passive stages, give a consumable to a weak or aura-tagged ally, use a ready skill's item, gear
 * or a rated item on a nearby target, and then move toward the nearest other group. JumpToHome is
 * the last resort.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UnitAi {
    private BoardUnit owner;
    private List<ItemSlot> candidateSlots;
    public bool isEnabled = true;
    private List<ItemSlot> nearbySlots = new List<ItemSlot>();
    public UnitAi(BoardUnit unit) {
        owner = unit;
    }
    private BattleUnit Self {
        get { return owner; }
    }
    private void ConsumeOffset() {
        // Spends one action's worth: 130 becomes 30, while 90 is left untouched.
        if (Self.GetClampedOffset() >= 100) {
            Self.AddOffset(-100);
        }
    }
    public void Think() {
        // The player's unit does nothing while an attack of its own is in progress.
        if (owner == Self.battle.GetPlayerUnit() && Self.isAttacking) {
            return;
        }
        // Charging units and units with zero radius reset with the true flag and skip the turn.
        if (owner.IsCharging || Self.GetStats(false).radius == 0) {
            Self.ResetState(true);
            return;
        }
        if (Self.GetClampedOffset() < 100) {
            Self.ResetState(false);
            return;
        }
        BoardUnit target;
        GearItem gear;
        if (Self.GetStats(false).GetMode() == AiMode.Roam) {
            // Offset is spent here and again before moving, so 230 drops to 130 and then 30, while
            // 150 drops only once.
            ConsumeOffset();
            BoardUnit nearTarget = Self.GetTile().FindNearbyItem(owner, true);
            if (nearTarget != null) {
                owner.StartCardEffect(nearTarget, Self.currentSlot);
                return;
            }
            // candidateSlots is created once and cleared on each use; the roam phase and the final
            // movement phase share it.
            if (candidateSlots == null) {
                candidateSlots = new List<ItemSlot>();
            }
            candidateSlots.Clear();
            foreach (ItemSlot slot in Self.battle.Slots) {
                // Only unoccupied slots strictly closer to home than the radius qualify.
                if (!slot.HasUnit() && Vector2.Distance(slot.GetAnchorPosition(), Self.GetHomePosition()) < Self.GetStats(false).radius) {
                    candidateSlots.Add(slot);
                }
            }
            if (candidateSlots.Count > 0) {
                Self.isSelected = true;
                ConsumeOffset();
                ItemSlot destination = PickClosestSlot(candidateSlots);
                Self.SetFacing(destination.GetAnchorPosition().x < Self.zone.GetAnchorPosition().x);
                // The zone switches immediately while the sprite tweens for 0.5 seconds;
                // isSelected stays true until OnMoveComplete clears it.
                Self.ReplaceZone(destination);
                Self.GetRectTransform().DOAnchorPos3D(destination.GetAnchorPosition(), 0.5f, false).onComplete += OnMoveComplete;
                return;
            }
            Self.JumpToHome();
            return;
        }
        // Random.Range(0, 10) yields 0 to 9, so values 7 to 9 give a 30% chance. If no free slot
        // is nearby, the unit carries on with the rules below.
        if (Self.battle.CurrentStage.Kind == Card.CardKind.Passive && Random.Range(0, 10) > 6) {
            ItemSlot randomSlot = PickRandomNearbyTarget();
            if (randomSlot != null) {
                randomSlot.Attach(owner, false);
                return;
            }
        }
        // A unit not on the player's side goes home when no opposing unit is on the board.
        if (owner.Side != Self.battle.GetPlayerUnit().Side && !HasEnemy()) {
            Self.JumpToHome();
            return;
        }
        // The support phase runs only when no attack is pending, and the ally loop does not skip
        // the unit itself.
        if (Self.battle.PendingAttack == null) {
            foreach (BoardUnit member in Self.battle.Units) {
                // Allies must be level 1 or higher and at most one level below this unit, and
                // stand within radius of home; at level 5, for example, allies of level 4 and up
                // qualify.
                if (member.Side == owner.Side && member.GetStats(false).GetLevel() >= 1 && member.GetStats(false).GetLevel() + 1 >= Self.GetStats(false).GetLevel() && Vector2.Distance(member.GetHomePosition(), Self.GetHomePosition()) <= Self.GetStats(false).radius) {
                    // Being hurt is randomized: an ally at 0.3 health counts as hurt half the
                    // time, and one at 0.6 or more never does. A hurt ally without a usable heal
                    // item is skipped entirely, aura checks included.
                    if (member.GetStats(false) != null && member.GetStats(false).GetHpRatio() < Random.Range(0f, 0.6f)) {
                        foreach (ItemBase item in Self.GetUnits()) {
                            if (item is ConsumableItem && ((ConsumableItem) item).PercentHeal > 0 && !item.IsSelected) {
                                ConsumeOffset();
                                item.ApplyEffect(member);
                                UseItem(item);
                                Self.ResetState(false);
                                return;
                            }
                        }
                        continue;
                    }
                    if (member.GetStats(false) != null) {
                        string element = member.aura.GetLabel();
                        // Values 3 to 9 give a 70% chance to try an aura-matched item.
                        if (element != null && Random.Range(0, 10) > 2) {
                            // Each of the three aura tags is served by a different bonus: mana,
                            // spirit or stamina.
                            if (element == StringDecoder.DecodeTag("oWluZw==")) {
                                foreach (ItemBase item in Self.GetUnits()) {
                                    if (item is ConsumableItem && ((ConsumableItem) item).ManaBonus > 0 && !item.IsSelected) {
                                        ConsumeOffset();
                                        item.ApplyEffect(member);
                                        UseItem(item);
                                        Self.ResetState(false);
                                        return;
                                    }
                                }
                            } else if (element == StringDecoder.DecodeTag("pGFu")) {
                                foreach (ItemBase item in Self.GetUnits()) {
                                    if (item is ConsumableItem && ((ConsumableItem) item).SpiritBonus > 0 && !item.IsSelected) {
                                        ConsumeOffset();
                                        item.ApplyEffect(member);
                                        UseItem(item);
                                        Self.ResetState(false);
                                        return;
                                    }
                                }
                            } else if (element == StringDecoder.DecodeTag("pmll")) {
                                foreach (ItemBase item in Self.GetUnits()) {
                                    if (item is ConsumableItem && ((ConsumableItem) item).StaminaBonus > 0 && !item.IsSelected) {
                                        ConsumeOffset();
                                        item.ApplyEffect(member);
                                        UseItem(item);
                                        Self.ResetState(false);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Attack phase: first look for a target with the true flag. Failing that, an unselected
        // special-school-pair item is kept as gear and the search is retried with the false flag.
        target = Self.GetTile().FindNearbyItem(owner, true);
        gear = null;
        if (target == null) {
            foreach (ItemBase item in Self.GetUnits()) {
                if (ItemFactory.IsSpecialSchoolPair(item.Kind) && !item.IsSelected) {
                    // Items passing IsSpecialSchoolPair must be GearItem instances, or this cast
                    // throws.
                    gear = (GearItem) item;
                    target = Self.GetTile().FindNearbyItem(owner, false);
                    break;
                }
            }
        }
        if (target != null) {
            List<Building> buildings = Self.GetStats(false).GetAllSkills();
            if (buildings.Count > 0) {
                foreach (Building building in buildings) {
                    // Only fully charged skills are considered, in GetAllSkills order, and the
                    // first one with a usable item wins.
                    if (building.GetProgressPercent() >= 100) {
                        ItemBase chosen = null;
                        if (gear != null) {
                            // With gear kept, a skill is usable only if its school matches the
                            // gear's kind or is itself a special school pair.
                            if (gear.Kind == building.Owner) {
                                chosen = PickItemOfKind(gear.Kind);
                                if (!chosen.IsSelected) {
                                    UseItem(chosen);
                                    owner.StartCardEffect(target, chosen);
                                    return;
                                }
                            }
                            if (!ItemFactory.IsSpecialSchoolPair(building.Owner)) {
                                continue;
                            }
                            chosen = PickItemOfKind(building.Owner);
                            if (chosen == null || chosen.IsSelected) {
                                continue;
                            }
                            UseItem(chosen);
                            owner.StartCardEffect(target, chosen);
                            return;
                        }
                        // Without gear, any ready skill whose school has an unselected item is
                        // used.
                        chosen = PickItemOfKind(building.Owner);
                        if (chosen != null && !chosen.IsSelected) {
                            UseItem(chosen);
                            owner.StartCardEffect(target, chosen);
                            return;
                        }
                    }
                }
            }
            // Fallback order when no skill fires: the kept gear, then any unselected gear, then
            // any unselected rated item.
            ItemBase gearChoice = gear != null ? gear : PickGearItem();
            if (gearChoice != null) {
                UseItem(gearChoice);
                owner.StartCardEffect(target, gearChoice);
                return;
            }
            ItemBase ratedChoice = PickRatedItem();
            if (ratedChoice != null) {
                UseItem(ratedChoice);
                owner.StartCardEffect(target, ratedChoice);
                return;
            }
        }
        // Movement phase, reached when no target was found or no item could be used on it.
        if (candidateSlots == null) {
            candidateSlots = new List<ItemSlot>();
        }
        candidateSlots.Clear();
        foreach (ItemSlot slot in Self.battle.Slots) {
            if (!slot.HasUnit() && Vector2.Distance(slot.GetAnchorPosition(), Self.GetHomePosition()) < Self.GetStats(false).radius) {
                candidateSlots.Add(slot);
            }
        }
        if (candidateSlots.Count > 0) {
            // Units off the player's side spin a full turn while tweening to the slot; units on
            // the player's side attach to the slot directly, with no tween.
            if (owner.Side != Self.battle.GetPlayerUnit().Side) {
                Self.isSelected = true;
                ItemSlot destination = PickClosestSlot(candidateSlots);
                Self.SetFacing(destination.GetAnchorPosition().x < Self.zone.GetAnchorPosition().x);
                // WorldAxisAdd adds 360 degrees, so OnSpinComplete zeroes the angles to cancel the
                // added rotation.
                owner.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += OnSpinComplete;
                NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeTag(""), null);
                ConsumeOffset();
                Self.ReplaceZone(destination);
                Self.GetRectTransform().DOAnchorPos3D(destination.GetAnchorPosition(), 0.5f, false).onComplete += OnAttackMoveComplete;
                return;
            }
            PickClosestSlot(candidateSlots).Attach(owner, false);
            return;
        }
        Self.JumpToHome();
    }
    public ItemSlot PickRandomNearbyTarget() {
        nearbySlots.Clear();
        foreach (ItemSlot slot in Self.battle.Slots) {
            if (Vector2.Distance(slot.GetAnchorPosition(), Self.GetHomePosition()) < Self.GetStats(false).radius && !slot.HasUnit()) {
                // A free slot with an active popup is returned at once, ahead of the random pick.
                if (slot.IsPopupActive()) {
                    nearbySlots.Clear();
                    return slot;
                }
                nearbySlots.Add(slot);
            }
        }
        if (nearbySlots.Count == 0) {
            return null;
        }
        // Uniform pick among the free slots within radius; null when there are none.
        return nearbySlots[Random.Range(0, nearbySlots.Count)];
    }
    private ItemSlot PickClosestSlot(List<ItemSlot> slots) {
        // Callers pass a non-empty list. Without an enemy group the pick is random; otherwise the
        // slot nearest that group's home wins, starting from 1e+08, which any real distance beats.
        BoardUnit enemy = Self.GetTile().FindNearestOtherGroup(owner);
        if (enemy == null) {
            return slots[Random.Range(0, slots.Count)];
        }
        float bestDistance = 1e+08f;
        ItemSlot closest = null;
        for (int i = 0; i < slots.Count; i++) {
            ItemSlot slot = slots[i];
            float distance = Vector2.Distance(enemy.GetHomePosition(), slot.GetAnchorPosition());
            if (distance < bestDistance) {
                bestDistance = distance;
                closest = slot;
            }
        }
        return closest;
    }
    private bool HasEnemy() {
        foreach (BoardUnit member in Self.battle.Units) {
            // True as soon as any unit on another side exists.
            if (member.Side != owner.Side) {
                return true;
            }
        }
        return false;
    }
    private ItemBase PickItemOfKind(SkillSchool kind) {
        ItemBase found = null;
        foreach (ItemBase item in Self.GetUnits()) {
            if (item.Kind == kind && !item.IsSelected) {
                // Values 56 to 99 stop the scan, a 44% chance per eligible item; otherwise the
                // last eligible item is returned. With two items A and B, A is picked 44% of the
                // time and B 56%.
                if (Random.Range(0, 100) > 55) {
                    return item;
                }
                found = item;
            }
        }
        return found;
    }
    private ItemBase PickGearItem() {
        ItemBase found = null;
        foreach (ItemBase item in Self.GetUnits()) {
            if (item is GearItem && !item.IsSelected) {
                // Same stop-or-last scan as PickItemOfKind, over unselected GearItem instances;
                // PickRatedItem does the same for RatedItem.
                if (Random.Range(0, 100) > 55) {
                    return item;
                }
                found = item;
            }
        }
        return found;
    }
    private ItemBase PickRatedItem() {
        ItemBase found = null;
        foreach (ItemBase item in Self.GetUnits()) {
            if (item is RatedItem && !item.IsSelected) {
                if (Random.Range(0, 100) > 55) {
                    return item;
                }
                found = item;
            }
        }
        return found;
    }
    /// <summary>
    /// RemoveUnit runs first, then the item leaves the list once its quantity is 0 or less. Every
    /// caller returns right after, so no loop over GetUnits goes on after a removal.
    /// </summary>
    private void UseItem(ItemBase item) {
        Self.RemoveUnit(item);
        if (item.GetQuantity() <= 0) {
            Self.GetUnits().Remove(item);
        }
    }
    private void OnMoveComplete() {
        // Ends the roam-phase move by clearing the isSelected flag set before the tween;
        // OnAttackMoveComplete does the same for the final movement phase.
        Self.isSelected = false;
        Self.ResetState(false);
    }
    private void OnSpinComplete() {
        owner.transform.localEulerAngles = Vector3.zero;
    }
    private void OnAttackMoveComplete() {
        Self.isSelected = false;
        Self.ResetState(false);
    }
}
