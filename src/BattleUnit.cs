/*
 * Drives one combatant on a UI battle board: it holds a Combatant stats object, a turn-order
 * offset counter, two skill cards and an ItemSlot zone, and combines equipped-slot values with
 * buffed stats into totals. Activate starts the unit's turn: it adds progress to linked buildings,
 * advances the offset by 100 plus 7% of buffed speed and prepares both cards. ResetState then
 * sends the unit home and either closes its turn or, if the offset is still 100 or more, hands
 * control to battle.HandleSkipTurn. FixedUpdate moves the RectTransform toward a MoveTo target,
 * ticks the active effect and runs the fade-out. Many methods cast this to BoardUnit, so the
 * component must be a BoardUnit.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 玩家控制类
/// </summary>
public class BattleUnit : MonoBehaviour
{
    /// <summary>
    /// Ticked every FixedUpdate while set; ResetState calls ResetRemaining before clearing it, and
    /// BeginFade clears it so it stops ticking.
    /// </summary>
    public UnitActor activeEffect;
    protected Text AttackText;
    protected Text DefenseText;
    protected Text SpeedText;
    protected Text AgilityText;
    //角色头像
    public Image portrait;
    public Slider healthSlider;
    /// <summary>
    /// 父级对象
    /// </summary>
    public Transform root;
    /// <summary>
    /// A null value makes IsDefeated report true.
    /// </summary>
    protected Combatant stats;
    /// <summary>
    /// When true, RemoveUnit and the quantity-label update leave item icons untouched.
    /// </summary>
    public bool keepObjects;
    public BattleView battle;
    public FloatingTextSpawner jumper;
    public TileGroup tile;
    /// <summary>
    /// Taken from the zone's anchor in AssignZone and ReplaceZone; ResetState snaps the
    /// RectTransform back here.
    /// </summary>
    public Vector3 homePosition;
    public UnitState state;
    public ModuleManager aura;
    public Transform anchor;
    protected GearItem slot;
    protected Text valueText;
    public ScaledItem weapon;
    protected Building unitCache;
    public SkillEffect frontCard;
    public SkillEffect backCard;
    public UnitAi mark;
    public Button leftButton;
    public Button rightButton;
    public Button actionButton;
    public bool started;
    public GearItem currentSlot;
    public ItemSlot zone;
    public bool isMoving;
    public bool isHovered;
    public bool isSelected;
    public bool isAttacking;

    private Vector2 flipScale;

    /// <summary>
    /// Invoked once by FixedUpdate when the move ends, then cleared.
    /// </summary>
    private ArrivalCallback onArrived;

    private bool moving;

    private Vector3 targetPosition;

    private float moveSpeed;

    /// <summary>
    /// Displacement applied on each FixedUpdate, computed once in MoveTo.
    /// </summary>
    private Vector3 moveStep;

    private RectTransform rect;

    private float fadeAlpha;

    private bool fading;

    /// <summary>
    /// GetUnits returns this same list, so callers that remove from it change the unit's own items.
    /// </summary>
    protected List<ItemBase> attachedUnits;

    private string backdropKey;

    private string overlayKey;

    /// <summary>
    /// 数值集合
    /// </summary>
    protected Hashtable attributes = new Hashtable();

    protected bool isReady = true;

    /// <summary>
    /// Multiplies the focus term in ApplyBoost; Activate sets it back to 1.
    /// </summary>
    protected float speedFactor = 1f;

    /// <summary>
    /// Stored with a -6 bias: -6 means a clamped offset of 0, and 94 means 100, the threshold
    /// ResetState uses to grant another action.
    /// </summary>
    protected int offset = -6;

    /// <summary>
    /// The text, portrait and anchor lookups must succeed here, because valueText, portrait and
    /// anchor are used later with no lookup of their own; actionButton must already be assigned.
    /// </summary>
    private void Awake()
    {
        currentSlot = new GearItem();

        unitCache = new Building();

        valueText = healthSlider.transform.Find(StringDecoder.olw("7WV4dA==")).GetComponent<Text>();

        portrait = transform.Find(StringDecoder.olw("")).GetComponent<Image>();

        anchor = transform.Find(StringDecoder.olw(""));

        actionButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OnActionClick));
    }

    /// <summary>
    /// Removes the -6 bias and floors the result at 0, e.g. offset -10 gives 0 and offset 120 gives
    /// 126.
    /// </summary>
    public int GetClampedOffset()
    {
        int i = offset + 6;
        if (i >= 0)
        {
            return i;
        }
        else
        {
            return 0;
        }
    }

    public Hashtable GetAttributes()
    {
        return attributes;
    }

    /// <summary>
    /// Adds a to the offset and keeps the clamped value between 0 and 400. Any result of 0 or less
    /// resets to -6 (clamped 0), and anything above 400 becomes 394 (clamped 400).
    /// </summary>
    public void AddOffset(int a)
    {
        // With one unit or fewer in battle, a positive gain only tops the unit up to exactly 100:
        // at clamped 30, a becomes 70. At 100 or more it returns early, and no event is
        // dispatched.
        if (battle.Units.Count <= 1 && a > 0)
        {
            if (GetClampedOffset() >= 100)
            {
                return;
            }

            a = 100 - GetClampedOffset();
        }

        offset += a;
        if (GetClampedOffset() <= 0)
        {
            offset = -6;
        }

        if (GetClampedOffset() > 400)
        {
            offset = 394;
        }

        // While an attack is pending against another side, the clamped offset may not exceed that
        // attack's OffsetLimit.
        if (battle.PendingAttack != null && ((BoardUnit)this).Side != battle.PendingAttack.LevelName && offset > battle.PendingAttack.OffsetLimit - 6)
        {
            offset = battle.PendingAttack.OffsetLimit - 6;
        }

        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code71, null);
    }

    /// <summary>
    /// Shows floating text, then forces the full end-of-turn path regardless of the offset.
    /// </summary>
    public void JumpToHome()
    {
        jumper.Jump(Palette.Orange, 1.2f, StringDecoder.olx("sbyR5oGv"));
        ResetState(true);
    }

    /// <summary>
    /// Clears attack, slot and active effect and snaps the unit home. Only if the clamped offset is
    /// below 100, force is set or the unit is defeated does it run end-of-turn upkeep and dispatch
    /// Code73. Otherwise the unit still has an action, and battle.HandleSkipTurn is called instead.
    /// </summary>
    public void ResetState(bool force = false)
    {
        isAttacking = false;
        state = UnitState.Idle;
        GetRectTransform().anchoredPosition3D = homePosition;
        isReady = true;
        SetSlot(null);
        if (this == battle.GetPlayerUnit())
        {
            battle.HudController.RefreshSkills();
        }

        if (activeEffect != null)
        {
            activeEffect.ResetRemaining();
            activeEffect = null;
        }

        if (GetClampedOffset() < 100 || force || IsDefeated())
        {
            // Cards are not ended while the unit is charging, the same rule PrepareSkill and
            // FindCardFor follow.
            if (frontCard != null && !((BoardUnit)this).IsCharging)
            {
                frontCard.EndTurn();
            }

            if (backCard != null && !((BoardUnit)this).IsCharging)
            {
                backCard.EndTurn();
            }

            aura.UpdateAll();
            foreach (ItemBase item in GetUnits())
            {
                item.IsSelected = false;
            }

            foreach (Building building in GetStats(false).GetPrimaryLinks())
            {
                building.IsReady = false;
            }

            // Random.Range(0, 10) returns 0 to 9, so values 6 to 9 (4 in 10) lose MaxHp times
            // LuckRatio. The other 6 in 10 gain MaxHp times AgilityRatio; for example, MaxHp 1000
            // and a ratio of 0.05 gives 50.
            if (!IsDefeated() && zone.GetLuckBonus() > 0 && zone.GetAgilityBonus() > 0)
            {
                if (Random.Range(0, 10) > 5)
                {
                    ((BoardUnit)this).ChangeHealth(-(int)(GetStats(false).GetMaxHp() * zone.GetLuckRatio()), null, null, true, HitType.Normal, false, false);
                }
                else
                {
                    ((BoardUnit)this).ChangeHealth((int)(GetStats(false).GetMaxHp() * zone.GetAgilityRatio()), null, null, true, HitType.Normal, false, false);
                }
            }

            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code73, null);
            return;
        }

        battle.HandleSkipTurn();
    }

    /// <summary>
    /// Only non-gear items and RatedItem gear are counted down by one; plain GearItem is ignored.
    /// At quantity 0 the item leaves the list and its icon is destroyed, and above 0 its label
    /// shows the new count.
    /// </summary>
    public void RemoveUnit(ItemBase item)
    {
        if (item != null)
        {
            if (!(item is GearItem) || item is RatedItem)
            {
                item.AddQuantity(-1);
                if (item.GetQuantity() <= 0)
                {
                    attachedUnits.Remove(item);
                    if (!keepObjects)
                    {
                        Destroy(item.IconImage.gameObject);
                        return;
                    }
                }
                else if (!keepObjects)
                {
                    item.IconImage.GetComponentInChildren<Text>().text = item.GetDisplayName() + StringDecoder.oly("kQ==") + item.GetQuantity();
                }
            }
        }
    }

    protected virtual void OnPrepare()
    {
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Reads facing from the sign of the portrait's x scale: negative is -1, anything else 1.
    /// </summary>
    public float GetFacing()
    {
        return this.portrait.transform.localScale.x < 0 ? -1 : 1;
    }

    /// <summary>
    /// Keeps the magnitude of the x scale and only sets its sign; because a Vector2 is assigned,
    /// the portrait's z scale becomes 0.
    /// </summary>
    public void SetFacing(bool leftFilp)
    {
        flipScale.x = leftFilp
            ? -Mathf.Abs(portrait.transform.localScale.x)
            : Mathf.Abs(portrait.transform.localScale.x);
        flipScale.y = portrait.transform.localScale.y;
        portrait.transform.localScale = flipScale;
    }

    /// <summary>
    /// The order matters: OnActivate and ApplyBoost run first, then the offset grows. Each card
    /// preparation is followed by a defeat check, because a card's turn effect can defeat the unit,
    /// which then ends the turn at once.
    /// </summary>
    public void Activate()
    {
        started = true;
        isHovered = false;
        isMoving = false;
        speedFactor = 1f;
        OnActivate();
        ApplyBoost(0);
        if (!IsDefeated())
        {
            // For example, buffed speed 300 adds 100 + 21 = 121 to the offset.
            AddOffset(100 + (int)(GetStats(false).GetSpdWithBuff() * 0.07f));
            PrepareSkill(frontCard);
            if (IsDefeated())
            {
                ResetState(false);
                return;
            }

            PrepareSkill(backCard);
            if (IsDefeated())
            {
                ResetState(false);
                return;
            }
        }
        else
        {
            ResetState(false);
        }
    }

    protected virtual void OnActivate()
    {
    }

    /// <summary>
    /// Zeroes the card's two resources and bonus percent before ApplyTurnEffect, so each turn's
    /// effect starts from a clean state.
    /// </summary>
    private void PrepareSkill(SkillEffect skill)
    {
        if (skill == null || ((BoardUnit)this).IsCharging)
        {
            return;
        }

        skill.ResourceA = 0;
        skill.BonusPercent = 0;
        skill.ResourceB = 0;
        skill.ApplyTurnEffect();
    }

    /// <summary>
    /// Skipped with one unit or fewer in battle. Each primary link gains (200 + min(focus, 5600) ×
    /// speedFactor × 0.7) × (1 + a/50), and a/50 is integer division. For example, focus 1000 and a
    /// = 0 give 900, a = 100 gives 2700, and a = 25 still gives 900.
    /// </summary>
    public void ApplyBoost(int a)
    {
        if (battle.Units.Count <= 1)
        {
            return;
        }

        foreach (Building building in this.stats.GetPrimaryLinks())
        {
            int focus = this.stats.GetFocusWithBuff() > 5600 ? 5600 : this.stats.GetFocusWithBuff();
            building.AddProgress((200f + focus * speedFactor * 0.7f) * (1f + a / 50f));
        }

        if (this == battle.GetPlayerUnit())
        {
            battle.HudController.RefreshSkills();
        }
    }

    /// <summary>
    /// Converts a count of steps into board units using the battle's ScrollStep.
    /// </summary>
    public float ScaleByGap(float a)
    {
        return battle.ScrollStep * a;
    }

    public RectTransform GetRectTransform()
    {
        if (rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        return rect;
    }

    /// <summary>
    /// Computes a fixed per-step displacement: direction × (distance / time) × fixedDeltaTime. For
    /// example, 200 units over 0.5 s is 400 units/s, which at a 0.02 s step means 8 units per
    /// FixedUpdate, about 25 steps.
    /// </summary>
    public void MoveTo(Vector2 position, float time, ArrivalCallback action)
    {
        rect = GetComponent<RectTransform>();
        targetPosition = position;
        moving = true;
        onArrived = action;
        moveStep = targetPosition - rect.anchoredPosition3D;
        moveSpeed = Vector2.Distance(rect.anchoredPosition3D, targetPosition) / time;
        moveStep = moveStep.normalized * moveSpeed * Time.fixedDeltaTime;
    }

    private void FixedUpdate()
    {
        if (moving)
        {
            rect.anchoredPosition3D += moveStep;
            // The step can overshoot, so on passing the target the position is snapped onto it
            // before the callback runs.
            if (GameUtils.IsBeyondTarget(rect.anchoredPosition3D, targetPosition, moveStep))
            {
                moving = false;
                rect.anchoredPosition3D = targetPosition;
                if (onArrived != null)
                {
                    onArrived();
                    onArrived = null;
                }
            }
        }

        if (activeEffect != null)
        {
            activeEffect.Update();
        }

        UpdateFade();
    }

    /// <summary>
    /// 玩家消失
    /// </summary>
    public void BeginFade()
    {
        // The portrait alpha drops by fixedDeltaTime each FixedUpdate, so the fade takes about one
        // second before the GameObject is destroyed.
        fadeAlpha = 1f;
        fading = true;
        activeEffect = null;
    }

    public void UpdateFade()
    {
        if (fading)
        {
            fadeAlpha -= Time.fixedDeltaTime;
            portrait.color = new Color(portrait.color.r, portrait.color.g, portrait.color.b, fadeAlpha);
            if (fadeAlpha <= 0)
            {
                // Destroy takes effect at the end of the frame, so clearing the flag afterwards is
                // still reached.
                Destroy(gameObject);
                fading = false;
            }
        }
    }

    /// <summary>
    /// 是否已经死亡 此方法取当前气血值，如果检测战斗结束可以用它来调用
    /// </summary>
    /// <returns></returns>
    public bool IsDefeated()
    {
        if (stats == null)
        {
            return true;
        }

        return stats.GetHp() <= 0;
    }

    public void SetSlot(GearItem other)
    {
        slot = other;
    }

    public GearItem GetSlot()
    {
        return slot;
    }

    /// <summary>
    /// Slot attack plus buffed attack, or buffed attack alone without a slot.
    /// </summary>
    public int GetTotalAttack()
    {
        if (GetSlot() != null)
        {
            return GetSlot().GetAttack() + stats.GetAtkWithBuff();
        }
        else
        {
            return stats.GetAtkWithBuff();
        }
    }

    /// <summary>
    /// Sums the slot's GetSpeed, buffed move and the zone's clamped wisdom bonus; zone must be set.
    /// </summary>
    public int GetTotalDefense()
    {
        if (GetSlot() != null)
        {
            return GetSlot().GetSpeed() + stats.GetMoveWithBuff() + zone.GetWisdomBonusClamped();
        }
        else
        {
            return stats.GetMoveWithBuff() + zone.GetWisdomBonusClamped();
        }
    }

    /// <summary>
    /// With a slot, the sum is capped at 100 (70 + 40 gives 100); without a slot, buffed crit is
    /// returned uncapped.
    /// </summary>
    public int GetTotalAgility()
    {
        if (GetSlot() != null)
        {
            int a = GetSlot().GetEvade() + stats.GetCritWithBuff();
            if (a <= 100)
            {
                return a;
            }

            return 100;
        }
        else
        {
            return stats.GetCritWithBuff();
        }
    }

    /// <summary>
    /// Slot block plus buffed evade, or buffed evade alone without a slot.
    /// </summary>
    public int GetTotalLuck()
    {
        if (GetSlot() != null)
        {
            return GetSlot().GetBlock() + stats.GetEvadeWithBuff();
        }

        return stats.GetEvadeWithBuff();
    }

    public TileGroup GetTile()
    {
        return tile;
    }

    /// <summary>
    /// 使用冒泡算法排序
    /// </summary>
    /// <param name="list"></param>
    private void SortByCapacity(List<Building> list)
    {
        // Sorts in place in ascending MaxAccumulated order; the strict comparison never swaps
        // equal values, so their order is kept.
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list.Count - i - 1; j++)
            {
                if (list[j].MaxAccumulated > list[j + 1].MaxAccumulated)
                {
                    Building temp = list[j];
                    list[j] = list[j + 1];
                    list[j + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// A name containing the first marker collapses to that marker; otherwise a name starting with
    /// the prefix loses its first two characters.
    /// </summary>
    protected string NormalizeName(string atkType)
    {
        if (atkType.Contains(StringDecoder.olz("MLyf5a2Q")))
        {
            return StringDecoder.olz("MLyf5a2Q");
        }
        else if (atkType.StartsWith(StringDecoder.olz("u18=")))
        {
            return atkType.Substring(2);
        }

        return atkType;
    }

    /// <summary>
    /// 增加（减少）攻击
    /// </summary>
    /// <param name="a"></param>
    public void AddAttack(int a)
    {
        // This and the next three setters change one buff on stats and rewrite their label only
        // when that label is assigned.
        stats.AddAtkBuff(a);
        if (AttackText != null)
        {
            AttackText.text = StringDecoder.oma("rJS7IA==") + stats.GetAtkWithBuff();
        }
    }

    /// <summary>
    /// 增加（减少）防御
    /// </summary>
    /// <param name="a"></param>
    public void AddDefense(int a)
    {
        stats.AddDefBuff(a);
        if (DefenseText != null)
        {
            DefenseText.text = StringDecoder.omb("YpiyIA==") + stats.GetDefWithBuff();
        }
    }

    /// <summary>
    /// 增加（减少）速度
    /// </summary>
    /// <param name="a"></param>
    public void AddSpeed(int a)
    {
        stats.AddSpdBuff(a);
        if (SpeedText != null)
        {
            SpeedText.text = StringDecoder.omc("soCfIA==") + stats.GetSpdWithBuff();
        }
    }

    public void AddAgility(int a)
    {
        stats.AddFocusBuff(a);
        if (AgilityText != null)
        {
            AgilityText.text = StringDecoder.omd("MoaFIA==") + stats.GetFocusWithBuff();
        }
    }

    /// <summary>
    /// 增加（减少）当前气血
    /// </summary>
    /// <param name="a"></param>
    public void ApplyDamage(int a, bool isSelf = true)
    {
        // Once the unit is defeated, nothing changes. Otherwise the amount goes to stats.Heal, and
        // the label (HP rounded up) and slider update only if valueText was found in Awake.
        if (IsDefeated())
        {
            return;
        }

        stats.Heal(a);
        if (valueText != null)
        {
            valueText.text = Mathf.CeilToInt((float)stats.GetHp()).ToString();
            healthSlider.maxValue = stats.GetMaxHp();
            healthSlider.value = stats.GetHp();
        }
    }

    public List<ItemBase> GetUnits()
    {
        return attachedUnits;
    }

    /// <summary>
    /// Both branches remove the item from the list; only keep = false also destroys its icon
    /// GameObject.
    /// </summary>
    public void DetachUnit(bool keep, ItemBase item)
    {
        if (!keep)
        {
            GetUnits().Remove(item);
            if (item.IconImage != null)
            {
                GameObject o = item.IconImage.gameObject;
                if (o != null)
                {
                    Destroy(o);
                }
            }
        }
        else
        {
            GetUnits().Remove(item);
        }
    }

    /// <summary>
    /// Returns null for an inactive GameObject unless b is true, so callers using the default must
    /// handle null.
    /// </summary>
    public Combatant GetStats(bool b = false)
    {
        if (!gameObject.activeSelf && !b)
        {
            return null;
        }

        return stats;
    }

    public Vector3 GetHomePosition()
    {
        return homePosition;
    }

    /// <summary>
    /// Runs act on every non-defeated unit, attackers first and then defenders; a null list is
    /// skipped.
    /// </summary>
    public void ForEachAlive(List<BoardUnit> atkPlayers, List<BoardUnit> defensePlayers, UnitAction act)
    {
        if (atkPlayers != null)
        {
            foreach (BoardUnit p in atkPlayers)
            {
                if (!p.IsDefeated())
                {
                    act(p);
                }
            }
        }

        if (defensePlayers != null)
        {
            foreach (BoardUnit p in defensePlayers)
            {
                if (!p.IsDefeated())
                {
                    act(p);
                }
            }
        }
    }

    /// <summary>
    /// With no slot given, one comes from battle.PickRandomUnit(true); a given slot gets ClearUnit
    /// first. The old zone is cleared too, and the new one is assigned, unlocked and used as home.
    /// </summary>
    public void AssignZone(ItemSlot kj = null)
    {
        if (kj == null)
        {
            kj = battle.PickRandomUnit(true);
        }
        else
        {
            kj.ClearUnit();
        }

        if (zone != null)
        {
            zone.ClearUnit();
        }

        zone = kj;
        zone.AssignUnit(this);
        zone.SetLocked(false);
        homePosition = zone.GetAnchorPosition();
    }

    /// <summary>
    /// Like AssignZone, except the new slot is not cleared beforehand or unlocked.
    /// </summary>
    public void ReplaceZone(ItemSlot kj)
    {
        if (zone != null)
        {
            zone.ClearUnit();
        }

        zone = kj;
        zone.AssignUnit(this);
        homePosition = zone.GetAnchorPosition();
    }

    public void ShowBackdrop(BoardUnit kj, string effect, float x = 1.2f)
    {
        // An effect with the same key as the one still playing is ignored until its fade-out
        // finishes and clears the key.
        if (effect == backdropKey)
        {
            return;
        }

        backdropKey = effect;
        Image bz = ResourceCache.GetInstance().SpawnPrefab(effect).GetComponent<Image>();
        bz.transform.SetParent(transform);
        bz.transform.localScale = new Vector2(GetFacing(), 1f);
        // Placed at the target's x and half a ScrollStep below it, mirrored to match this unit's
        // facing.
        bz.transform.position = new Vector2(
            kj.transform.position.x,
            kj.transform.position.y - battle.ScrollStep * 0.5f);
        bz.rectTransform.DOScale(new Vector2(GetFacing() * x, x), 0.5f);
        // Fades in over 0.5 s while scaling to x, then fades out over 1.5 s before the key is
        // released and the image destroyed.
        bz.DOFade(1f, 0.5f).onComplete = delegate
        {
            bz.DOFade(0f, 1.5f).
                onComplete = delegate
                {
                    backdropKey = null;
                    Destroy(bz.gameObject);
                };
        };
    }

    /// <summary>
    /// Unlike ShowBackdrop there is no key check, so repeated calls stack images; each sits two
    /// ScrollSteps below the target and fades out over 2 s.
    /// </summary>
    public void ShowOverlay(BoardUnit kj, string effect, float x = 1.2f)
    {
        overlayKey = effect;
        Image bz = ResourceCache.GetInstance().SpawnPrefab(effect).GetComponent<Image>();
        bz.transform.SetParent(transform);
        bz.transform.localScale = new Vector2(GetFacing(), 1f);
        bz.transform.position = new Vector2(
            kj.transform.position.x,
            kj.transform.position.y - battle.ScrollStep * 2f);
        bz.rectTransform.DOScale(new Vector2(GetFacing() * x, x), 0.5f);
        bz.DOFade(1f, 0.5f).onComplete = delegate
        {
            bz.DOFade(0f, 2f).
                onComplete = delegate
                {
                    overlayKey = null;
                    Destroy(bz.gameObject);
                };
        };
    }

    /// <summary>
    /// Returns the front card before the back card when both match rc, and null while charging or
    /// when neither matches.
    /// </summary>
    public Building FindCardFor(SkillKind rc)
    {
        if (((BoardUnit)this).IsCharging)
        {
            return null;
        }

        if (frontCard != null && frontCard.Visuals == rc)
        {
            return frontCard;
        }

        if (backCard != null && backCard.Visuals == rc)
        {
            return backCard;
        }

        return null;
    }

    /// <summary>
    /// Plays the click cue, then runs the OnPrepare hook that subclasses override.
    /// </summary>
    private void OnActionClick()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ome(""), null);
        OnPrepare();
    }
}
