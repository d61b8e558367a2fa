/*
 * A board slot that units move onto to claim what it holds: cards pulled from the current stage, a
 * pending name, or a random resource reward. Prepare resets the slot for a stage and sets its card
 * cap. ConfigureByName then sets bonuses and reward type from the object's name prefix, and
 * TryCollectCards moves matching stage cards into matchedCards. ShowPopup lists the slot in the
 * board's reserve list and shows a popup. Attach spends a unit's offset and tweens it here, then
 * RunPickup consumes the newest card or falls back to other rewards. FixedUpdate pulses whatever
 * is currently usable.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
	/// <summary>
	/// Unit currently assigned to the slot; set by AssignUnit and cleared by ClearUnit and
	/// ClearSlot.
	/// </summary>
	private BoardUnit unit;

	/// <summary>
	/// Child anchor looked up on first use in GetAnchorPosition.
	/// </summary>
	private RectTransform positionAnchor;

	private Image slotImage;

	public BattleView Board;

	public string[] Tags;

	/// <summary>
	/// Optional child button found in Awake; it is null when that child is absent, so every use
	/// checks for null first.
	/// </summary>
	private Button actionButton;

	public bool IsLocked;

	/// <summary>
	/// Set in Awake when the button's label matches one decoded label; it lets the button work on
	/// stages where it would otherwise stay disabled or hidden.
	/// </summary>
	public bool AlwaysAllowed;

	/// <summary>
	/// Chosen by ConfigureByName and read by the random reward branch of RunPickup.
	/// </summary>
	private string rewardType;

	/// <summary>
	/// Popup spawned by ShowPopup; its active state gates card pickup in RunPickup.
	/// </summary>
	private GameObject popup;

	/// <summary>
	/// Percent chance for the random reward; reset to baseChance and lowered by 10 after each
	/// success.
	/// </summary>
	private int currentChance;

	/// <summary>
	/// Upper bound for how many cards TryCollectCards takes; Prepare sets it and keeps it at 4 or
	/// more.
	/// </summary>
	private int maxCards;

	private RectTransform cachedRect;

	/// <summary>
	/// While true, the whole slot pulses and a left click can pull the player unit in.
	/// </summary>
	public bool isPaused;

	/// <summary>
	/// Direction of the pulse animation: true while the pulse value is falling.
	/// </summary>
	private bool shrinking;

	private void Awake()
	{
		slotImage = base.GetComponent<Image>();
		// Clicks on the slot itself go to OnLeftClick, separate from the child action button.
		base.GetComponent<Button>().onClick.AddListener(OnLeftClick);
		Transform buttonTransform = base.transform.Find(StringDecoder.onv(""));
		if (buttonTransform != null)
		{
			actionButton = buttonTransform.GetComponent<Button>();
			string label = buttonTransform.GetComponentInChildren<Text>().text;
			// The label text is read once and captured by the delegate below, so it alone decides
			// the action; the button stays disabled until AssignUnit enables it.
			actionButton.enabled = false;
			AlwaysAllowed = label == StringDecoder.onv("Soe65Y+j");
			actionButton.onClick.AddListener(delegate()
			{
				RunButtonAction(label);
			});
		}
	}

	/// <summary>
	/// Plays a click cue, then maps the captured label to one action: most labels dispatch an event
	/// carrying the current stage, one dispatches with this slot, and one opens the build panel. A
	/// label with no match only plays the cue.
	/// </summary>
	private void RunButtonAction(string label)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ont("mXV0dG9u"), null);
		if (label == StringDecoder.ont("EpOB"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code29, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("EpuG"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code30, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("EpO4"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code31, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("E42v"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code32, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("EqOf"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code33, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("Hoi2"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code34, Board.CurrentStage);
		}
		else if (label == StringDecoder.ont("HLuP"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code35, Board.CurrentStage);
		}
		else if (label == StringDecoder.onv("Soe65Y+j"))
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code12, this);
		}
		else if (label == StringDecoder.ont("H7+u"))
		{
			Board.Profile.BuildPanel.Show();
		}
	}

	/// <summary>
	/// The cast throws if the unit is not a BoardUnit. The button is enabled when there is no
	/// player unit or the unit is on the player's side. On Standard stages without AlwaysAllowed
	/// the method returns at once, which also skips the dimming below.
	/// </summary>
	public void AssignUnit(BattleUnit _unit)
	{
		unit = (BoardUnit)_unit;
		if ((Board.GetPlayerUnit() == null || unit.Side == Board.GetPlayerUnit().Side) && actionButton != null)
		{
			if (Board.CurrentStage.Kind == Card.CardKind.Standard && !AlwaysAllowed)
			{
				return;
			}
			actionButton.enabled = true;
			// Highlight tint marking the button as usable; ClearUnit and ClearSlot set it back to
			// white.
			actionButton.GetComponent<Image>().color = new Color(1f, 0.78039217f, 0.53333336f);
		}
		// The slot image drops to 55% alpha when the unit's stats name differs from a decoded
		// value; ClearUnit and Prepare restore full alpha.
		if (_unit.GetStats(false) != null && _unit.GetStats(false).name != StringDecoder.onw(""))
		{
			slotImage.color = new Color(slotImage.color.r, slotImage.color.g, slotImage.color.b, 0.55f);
		}
	}

	public void ClearUnit()
	{
		unit = null;
		if (actionButton != null)
		{
			actionButton.enabled = false;
			actionButton.GetComponent<Image>().color = Color.white;
		}
		slotImage.color = new Color(slotImage.color.r, slotImage.color.g, slotImage.color.b, 1f);
	}

	/// <summary>
	/// Membership in Board.ReserveUnits acts as the guard, so a second call while the slot is still
	/// listed does nothing.
	/// </summary>
	public void ShowPopup()
	{
		if (Board.ReserveUnits.Contains(this))
		{
			return;
		}
		Board.ReserveUnits.Add(this);
		// On Locked stages a new popup is spawned on each call and labeled from the newest matched
		// card, so matchedCards must hold at least one card here.
		if (Board.CurrentStage.Kind == Card.CardKind.Locked)
		{
			popup = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onx(""));
			popup.transform.parent = base.transform;
			// Places the popup a third of the slot's width and height away from its anchor.
			popup.GetComponent<RectTransform>().anchoredPosition = new Vector2(GetRect().rect.width / 3f, GetRect().rect.height / 3f);
			string cardName = matchedCards[matchedCards.Count - 1].name;
			if (cardName.StartsWith(StringDecoder.onx("s5yf5YWD")))
			{
				if (cardName.Contains(StringDecoder.onx("fw==")))
				{
					// When the name contains one decoded marker it is split on '+', and the text
					// after the first sign is shown on blue. With the other marker it is split on
					// '-' and shown on red. Prefixed names with neither marker get fixed text on
					// purple.
					string[] array = cardName.Split(new char[]
					{
						'+'
					});
					popup.transform.Find(StringDecoder.onx("AGV4dA==")).GetComponent<Text>().text = array[1];
					popup.GetComponent<Image>().color = GameUtils.ColorFromBytes(42, 114, 255, 1f);
				}
				else if (cardName.Contains(StringDecoder.onx("eQ==")))
				{
					string[] array = cardName.Split(new char[]
					{
						'-'
					});
					popup.transform.Find(StringDecoder.onx("AGV4dA==")).GetComponent<Text>().text = array[1];
					popup.GetComponent<Image>().color = GameUtils.ColorFromBytes(255, 42, 66, 1f);
				}
				else
				{
					popup.transform.Find(StringDecoder.onx("AGV4dA==")).GetComponent<Text>().text = StringDecoder.onx("aw==");
					popup.GetComponent<Image>().color = GameUtils.ColorFromBytes(153, 42, 255, 1f);
				}
			}
		}
		else if (popup == null)
		{
			// Other stage kinds spawn the popup once and reuse it on later calls.
			popup = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.onx("IGFuaGFv"));
			popup.transform.parent = base.transform;
			popup.GetComponent<RectTransform>().anchoredPosition = new Vector2(GetRect().rect.width / 3f, GetRect().rect.height / 3f);
		}
		// The popup grows from zero scale to full size over half a second.
		popup.transform.localScale = Vector2.zero;
		popup.transform.DOScale(Vector2.one, 0.5f);
		popup.gameObject.SetActive(true);
	}

	public bool IsPopupActive()
	{
		return popup != null && popup.activeSelf;
	}

	public bool HasUnit()
	{
		return unit != null;
	}

	public BoardUnit GetUnit()
	{
		return unit;
	}

	/// <summary>
	/// For one decoded class, a roll above 20 (79 of 100 values) forces collection. Otherwise, a
	/// roll of 30 or less (31 of 100 values) skips collection entirely.
	/// </summary>
	public void TryCollectCards(string cardClass)
	{
		bool flag = false;
		if (cardClass == StringDecoder.ony("NrC0") && UnityEngine.Random.Range(0, 100) > 20)
		{
			flag = true;
		}
		if (UnityEngine.Random.Range(0, 100) <= 30 && !flag)
		{
			return;
		}
		// The int overload of Random.Range excludes its upper bound. With maxCards 4 this gives 2
		// or 3; with maxCards 12 it gives 4 to 11.
		int num = UnityEngine.Random.Range(1 + maxCards / 4, maxCards);
		// Walks the stage cards from the end, so removing the current index does not shift cards
		// not yet visited. Cards of the given class, or of one extra decoded class, move into
		// matchedCards.
		for (int i = Board.CurrentStage.Cards.Count - 1; i >= 0; i--)
		{
			ItemBase item = Board.CurrentStage.Cards[i];
			if (item?.ClassName == cardClass || item?.ClassName == StringDecoder.ony("NYWD"))
			{
				matchedCards.Add(item);
				Board.CurrentStage.Cards.Remove(item);
			}
			// Stops once the target count is reached, or once the first index is reached with at
			// least one card. The slot is then listed in BenchUnits once; with no match it is not
			// listed.
			if (matchedCards.Count > 0 && (matchedCards.Count >= num || i == 0))
			{
				if (!Board.BenchUnits.Contains(this))
				{
					Board.BenchUnits.Add(this);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Clears the cards, chance and alpha for a new stage. The cap is a quarter of the card count
	/// with a floor of 4: 30 cards give 7, and 10 cards give 2, which is raised to 4.
	/// </summary>
	public void Prepare(int cardCount)
	{
		matchedCards.Clear();
		currentChance = baseChance;
		slotImage.color = new Color(slotImage.color.r, slotImage.color.g, slotImage.color.b, 1f);
		maxCards = cardCount / 4;
		if (maxCards < 4)
		{
			maxCards = 4;
		}
		// Runs after maxCards is set, because the TryCollectCards call inside reads it.
		ConfigureByName();
		if (actionButton != null)
		{
			// On Locked stages the button is hidden unless AlwaysAllowed is set.
			if (Board.CurrentStage.Kind == Card.CardKind.Locked && !AlwaysAllowed)
			{
				actionButton.gameObject.SetActive(false);
				return;
			}
			actionButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Acts on the first name prefix that matches. It sets bonuses, and for some prefixes
	/// rewardType, then collects cards of the class tied to that prefix. A name with no matching
	/// prefix changes nothing.
	/// </summary>
	public void ConfigureByName()
	{
		if (base.name.StartsWith(StringDecoder.onz("sGhp")))
		{
			// Bonuses are stored plus GameUtils.SignedOffsets[4] and the getters subtract it, so
			// this stores an attack bonus of 20 and a speed bonus of -20.
			attackBonus = 20 + GameUtils.SignedOffsets[4];
			speedBonus = -20 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("JJ+z"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("")))
		{
			speedBonus = 20 + GameUtils.SignedOffsets[4];
			defenseBonus = 20 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("JJ+z"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("sGh1")))
		{
			rewardType = StringDecoder.onz("JZyo5p2Q");
			healthBonus = 20 + GameUtils.SignedOffsets[4];
			magicBonus = 30 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("JZyo"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("pXNodQ==")))
		{
			rewardType = StringDecoder.onz("JZyo5p2Q");
			healthBonus = 20 + GameUtils.SignedOffsets[4];
			magicBonus = 30 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("JZyo"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("")))
		{
			// A roll above 50 (49 of 100 values) picks the first reward type, and any other roll
			// picks the second.
			rewardType = ((UnityEngine.Random.Range(0, 100) > 50) ? StringDecoder.onz("KpO25Lik") : StringDecoder.onz("KqOf54mp"));
			TryCollectCards(StringDecoder.onz("JYi/"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("pG5GYW5n")))
		{
			rewardType = StringDecoder.onz("KpO25Lik");
			TryCollectCards(StringDecoder.onz("JYi/"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("oGFv")))
		{
			rewardType = StringDecoder.onz("");
			wisdomBonus = 25 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("K42J"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("")))
		{
			rewardType = StringDecoder.onz("KrKc6Iqx");
			wisdomBonus = 25 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("K4qx"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.onz("s3VidQ==")))
		{
			rewardType = StringDecoder.onz("KqOf54mp");
			luckBonus = 2 + GameUtils.SignedOffsets[4];
			agilityBonus = 5 + GameUtils.SignedOffsets[4];
			TryCollectCards(StringDecoder.onz("JbC0"));
		}
	}

	/// <summary>
	/// Runs only the card collection step of a prefix chain, leaving bonuses, rewardType and the
	/// chance untouched. It does not clear matchedCards, so new cards are added to those already
	/// held.
	/// </summary>
	public void CollectByName()
	{
		if (base.name.StartsWith(StringDecoder.ooa("Bmhp")))
		{
			TryCollectCards(StringDecoder.ooa("kp+z"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("")))
		{
			TryCollectCards(StringDecoder.ooa("kp+z"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("Bmh1")))
		{
			TryCollectCards(StringDecoder.ooa("k5yo"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("E3NodQ==")))
		{
			TryCollectCards(StringDecoder.ooa("k5yo"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("E2FuZw==")))
		{
			TryCollectCards(StringDecoder.ooa("k4i/"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("Em5GYW5n")))
		{
			TryCollectCards(StringDecoder.ooa("k4i/"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("FmFv")))
		{
			TryCollectCards(StringDecoder.ooa("nY2J"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("")))
		{
			TryCollectCards(StringDecoder.ooa("nYqx"));
			return;
		}
		if (base.name.StartsWith(StringDecoder.ooa("BXVidQ==")))
		{
			TryCollectCards(StringDecoder.ooa("k7C0"));
		}
	}

	/// <summary>
	/// Drops the unit, cards, pending names and chance, and restores the button. ResetPulse stops
	/// pulsing and unpauses the slot, then the popup is destroyed.
	/// </summary>
	public void ClearSlot()
	{
		unit = null;
		matchedCards.Clear();
		currentChance = baseChance;
		pendingNames.Clear();
		if (actionButton != null)
		{
			actionButton.enabled = false;
			actionButton.GetComponent<Image>().color = Color.white;
			actionButton.transform.localScale = Vector2.one;
		}
		ResetPulse();
		UnityEngine.Object.Destroy(popup);
	}

	/// <summary>
	/// Removes the storage offset: a field holding 5 plus the offset returns 5.
	/// </summary>
	public int GetAgilityBonus()
	{
		return agilityBonus - GameUtils.SignedOffsets[4];
	}

	/// <summary>
	/// Converts the percent bonus to a fraction, for example 20 to 0.2 and -20 to -0.2.
	/// </summary>
	public float GetAgilityRatio()
	{
		if (GetAgilityBonus() == 0)
		{
			return 0f;
		}
		return (float)GetAgilityBonus() / 100f;
	}

	public int GetLuckBonus()
	{
		return luckBonus - GameUtils.SignedOffsets[4];
	}

	public float GetLuckRatio()
	{
		if (GetLuckBonus() == 0)
		{
			return 0f;
		}
		return (float)GetLuckBonus() / 100f;
	}

	public int GetAttackBonus()
	{
		return attackBonus - GameUtils.SignedOffsets[4];
	}

	public float GetAttackRatio()
	{
		if (GetAttackBonus() == 0)
		{
			return 0f;
		}
		return (float)GetAttackBonus() / 100f;
	}

	public int GetDefenseBonus()
	{
		return defenseBonus - GameUtils.SignedOffsets[4];
	}

	public float GetDefenseRatio()
	{
		if (GetDefenseBonus() == 0)
		{
			return 0f;
		}
		return (float)GetDefenseBonus() / 100f;
	}

	public int GetSpeedBonus()
	{
		return speedBonus - GameUtils.SignedOffsets[4];
	}

	public float GetSpeedRatio()
	{
		if (GetSpeedBonus() == 0)
		{
			return 0f;
		}
		return (float)GetSpeedBonus() / 100f;
	}

	public int GetHealthBonus()
	{
		return healthBonus - GameUtils.SignedOffsets[4];
	}

	/// <summary>
	/// Returns the health bonus without its offset; a zero bonus returns 0.
	/// </summary>
	public int GetHealthBonusClamped()
	{
		if (GetHealthBonus() == 0)
		{
			return 0;
		}
		return GetHealthBonus();
	}

	public int GetMagicBonus()
	{
		return magicBonus - GameUtils.SignedOffsets[4];
	}

	public int GetMagicBonusClamped()
	{
		if (GetMagicBonus() == 0)
		{
			return 0;
		}
		return GetMagicBonus();
	}

	public int GetWisdomBonus()
	{
		return wisdomBonus - GameUtils.SignedOffsets[4];
	}

	public int GetWisdomBonusClamped()
	{
		if (GetWisdomBonus() == 0)
		{
			return 0;
		}
		return GetWisdomBonus();
	}

	/// <summary>
	/// Caches the RectTransform on first use.
	/// </summary>
	public RectTransform GetRect()
	{
		if (cachedRect == null)
		{
			cachedRect = base.GetComponent<RectTransform>();
		}
		return cachedRect;
	}

	/// <summary>
	/// Adds the slot's position to the child anchor's offset; Attach tweens units to this point.
	/// The named child must exist, or the lookup fails.
	/// </summary>
	public Vector3 GetAnchorPosition()
	{
		if (positionAnchor == null)
		{
			positionAnchor = base.transform.Find(StringDecoder.oob("kW9z")).GetComponent<RectTransform>();
		}
		return GetRect().anchoredPosition3D + positionAnchor.anchoredPosition3D;
	}

	/// <summary>
	/// Only sets isPaused, which drives the whole-slot pulse and the click handling.
	/// </summary>
	public void SetLocked(bool locked)
	{
		isPaused = locked;
	}

	/// <summary>
	/// A click while paused pulls in the player unit unless its mark is enabled; Attach still
	/// checks the unit's offset and selection.
	/// </summary>
	private void OnLeftClick()
	{
		if (isPaused && !Board.GetPlayerUnit().mark.isEnabled)
		{
			Attach(Board.GetPlayerUnit(), false);
		}
	}

	/// <summary>
	/// A paused slot pulses its own scale. Otherwise the action button pulses while a unit on the
	/// player's side holds the slot and the stage is not Standard, or AlwaysAllowed is set. The
	/// pulse resets only when that unit check fails; a friendly unit on a Standard stage leaves the
	/// scale as it is.
	/// </summary>
	private void FixedUpdate()
	{
		if (Board == null)
		{
			return;
		}
		if (isPaused)
		{
			UpdatePulse();
			base.transform.localScale = new Vector2(pulse / 255f, pulse / 255f);
			return;
		}
		if (actionButton != null && unit != null && Board.GetPlayerUnit() != null && unit.Side == Board.GetPlayerUnit().Side)
		{
			if (Board.CurrentStage.Kind != Card.CardKind.Standard || AlwaysAllowed)
			{
				UpdatePulse();
				actionButton.transform.localScale = new Vector2(pulse / 255f, pulse / 255f);
				return;
			}
		}
		else
		{
			ResetPulse();
		}
	}

	/// <summary>
	/// Hysteresis between 200 and 250 at 100 units per second. Each leg takes about half a second,
	/// and the scale pulse/255 swings between about 0.78 and 0.98.
	/// </summary>
	private void UpdatePulse()
	{
		if (!shrinking && pulse > 250f)
		{
			shrinking = true;
		}
		if (shrinking && pulse < 200f)
		{
			shrinking = false;
		}
		if (shrinking)
		{
			pulse -= Time.fixedDeltaTime * 100f;
			return;
		}
		pulse += Time.fixedDeltaTime * 100f;
	}

	/// <summary>
	/// Also clears isPaused, so any call ends the paused state.
	/// </summary>
	private void ResetPulse()
	{
		isPaused = false;
		pulse = 255f;
		shrinking = false;
		base.transform.localScale = Vector2.one;
	}

	/// <summary>
	/// Names kept for RunPickup's fallback branch; only ClearSlot clears them.
	/// </summary>
	public void AddPendingName(string pendingName)
	{
		pendingNames.Add(pendingName);
	}

	/// <summary>
	/// The immediate path skips the cost, the checks and the tween, and runs the pickup at once
	/// without resetting the unit's state.
	/// </summary>
	public void Attach(BoardUnit combatant, bool immediate = false)
	{
		if (immediate)
		{
			StartCoroutine(RunPickup(combatant, false));
			return;
		}
		// Needs at least 100 offset and no pickup in progress; isSelected blocks a second Attach
		// until RunPickup clears it.
		if (combatant.GetClampedOffset() >= 100 && !combatant.isSelected)
		{
			combatant.isAttacking = true;
			// Passes whether the slot lies left of the combatant's current zone.
			combatant.SetFacing(base.transform.position.x < combatant.zone.transform.position.x);
			// Spends 100 offset, adds 2 to the board combo count and stops this slot's pulse
			// before moving the unit's zone here.
			combatant.AddOffset(-100);
			Board.ComboCount += 2;
			ResetPulse();
			combatant.ReplaceZone(this);
			combatant.isSelected = true;
			combatant.transform.DOLocalRotate(new Vector3(0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd);
			NativeAudio.GetInstance().PlayCue(StringDecoder.ooc(""), null);
			// The spin and the move both last 0.5 s, and the pickup starts only when the move
			// completes.
			combatant.GetRectTransform().DOAnchorPos3D(GetAnchorPosition(), 0.5f, false).onComplete = delegate()
			{
				StartCoroutine(RunPickup(combatant, true));
			};
		}
	}

	/// <summary>
	/// Yields once before acting. It prefers the newest matched card while the popup is shown, then
	/// a random pending name, then the random reward roll. When clearFlag is set, it resets the
	/// unit's state at the end.
	/// </summary>
	private System.Collections.IEnumerator RunPickup(BoardUnit target, bool clearFlag = true)
	{
		yield return new WaitForSeconds(0f);
		target.isSelected = false;
		if (matchedCards.Count > 0 && IsPopupActive())
		{
			if (Board.CurrentRecord.IsActive)
			{
				Board.CurrentRecord.AddStamina(-1);
			}
			// Cards are taken newest first, from the end of matchedCards.
			int index = matchedCards.Count - 1;
			Card.CardKind kind = Board.CurrentStage.Kind;
			if (kind == Card.CardKind.Passive)
			{
				// The bag must hold fewer than 8 items. A full bag leaves the card, popup and
				// lists unchanged and only messages the player.
				if (target.GetStats(false).records.GetBagItems().Count < 8)
				{
					string cardName = matchedCards[index].name;
					// The five listed names are added as a stack of 10; all others are added as 1.
					if (cardName == StringDecoder.onu("MKOe6ZWW") || cardName == StringDecoder.onu("P6+S6KKW6ZKI") || cardName == StringDecoder.onu("MJy56Zuz5by5") || cardName == StringDecoder.onu("PbiD5pif5by5") || cardName == StringDecoder.onu("MJOB56CC57KJ"))
					{
						target.GetStats(false).records.AddItem(matchedCards[index].name, 10);
					}
					else
					{
						target.GetStats(false).records.AddItem(matchedCards[index].name, 1);
					}
					if (target == Board.GetPlayerUnit())
					{
						Board.HudController.ShowMessage(StringDecoder.onu("MY635b6X") + matchedCards[index].name, 1.5f);
					}
					// Consuming a card hides the popup, removes the slot from the reserve list,
					// drops the card and decrements WaveSize; each branch that consumes repeats
					// these steps.
					popup.SetActive(false);
					Board.ReserveUnits.Remove(this);
					matchedCards.RemoveAt(index);
					Board.WaveSize--;
				}
				else if (target == Board.GetPlayerUnit())
				{
					Board.HudController.ShowMessage(StringDecoder.onu("MYOM5YyF5bey5ruh"), 1.5f);
				}
			}
			else if (kind == Card.CardKind.Locked)
			{
				// Locked cards apply only to the player unit, and only when the name has the
				// decoded prefix; otherwise nothing is consumed.
				if (target == Board.GetPlayerUnit())
				{
					string cardName = matchedCards[index].name;
					if (cardName.StartsWith(StringDecoder.onu("Ppyf5YWD")))
					{
						// The marker chooses '+' or '-' as the separator, and the text after the
						// first separator names the stat.
						string stat = (cardName.Contains(StringDecoder.onu("8g==")) ? cardName.Split(new char[] { '+' }) : cardName.Split(new char[] { '-' }))[1];
						BoardUnit player = Board.GetPlayerUnit();
						if (stat == StringDecoder.onu("P5S7"))
						{
							// Adds OffsetX times the buffed stat, truncated toward zero: attack
							// 120 with OffsetX 0.1 adds 12.
							player.AddAttack((int)(player.GetStats(false).GetAtkWithBuff() * matchedCards[index].OffsetX));
						}
						else if (stat == StringDecoder.onu("MJiy"))
						{
							player.AddDefense((int)(player.GetStats(false).GetDefWithBuff() * matchedCards[index].OffsetX));
						}
						else if (stat == StringDecoder.onu("MICf"))
						{
							player.AddSpeed((int)(player.GetStats(false).GetSpdWithBuff() * matchedCards[index].OffsetX));
						}
						else if (stat == StringDecoder.onu("PIaF"))
						{
							player.AddAgility((int)(player.GetStats(false).GetFocusWithBuff() * matchedCards[index].OffsetX));
						}
						else if (stat == StringDecoder.onu("PpSf"))
						{
							// A positive OffsetX heals a share of missing health: max 200, current
							// 150 and OffsetX 0.5 heal 25. A negative one takes a share of current
							// health: 150 with OffsetX -0.2 changes health by -30.
							if (matchedCards[index].OffsetX > 0f)
							{
								player.ChangeHealth((int)((player.GetStats(false).GetMaxHp() - player.GetStats(false).GetHp()) * matchedCards[index].OffsetX), null, null, true, HitType.Normal, false, false);
							}
							else
							{
								player.ChangeHealth((int)(player.GetStats(false).GetHp() * matchedCards[index].OffsetX), null, null, true, HitType.Normal, false, false);
							}
						}
						Board.HudController.ShowMessage(matchedCards[index].GetDisplayText(), 1.5f);
						popup.SetActive(false);
						Board.ReserveUnits.Remove(this);
						matchedCards.RemoveAt(index);
						Board.WaveSize--;
						Board.ArenaMode.OnMessage(EventBus.EventKind.Code80);
					}
				}
			}
			else if (TaskManager.Instance().TriggerTasksByName(Board.CurrentStage.GetKey(), matchedCards[index].name, 1) > 0)
			{
				// When at least one task fires for the card, it is consumed only if the resource
				// store's AddItem returns non-null. When no task fires, the else branch consumes
				// it with a message and adds nothing to resources.
				if (Board.Profile.GetResources().AddItem(matchedCards[index].name, 1) != null)
				{
					popup.SetActive(false);
					Board.HudController.ShowMessage(string.Concat(new object[]
					{
						StringDecoder.onu("MY635b6X"),
						matchedCards[index].name,
						StringDecoder.onu("Gpc="),
						1
					}), 1.5f);
					Board.ReserveUnits.Remove(this);
					matchedCards.RemoveAt(index);
					Board.WaveSize -= 1;
				}
			}
			else
			{
				popup.SetActive(false);
				Board.HudController.ShowMessage(StringDecoder.onu("MY635b6X") + matchedCards[index].name + StringDecoder.onu(""), 1.5f);
				Board.ReserveUnits.Remove(this);
				matchedCards.RemoveAt(index);
				Board.WaveSize -= 1;
			}
			// Once the last card is taken, the slot leaves the bench list.
			if (matchedCards.Count == 0)
			{
				Board.BenchUnits.Remove(this);
			}
		}
		else if (pendingNames.Count > 0)
		{
			// Picks a name uniformly at random. Pending names are not removed, so the same name
			// can come up again; the message shows only when no task fires.
			string pendingName = pendingNames[UnityEngine.Random.Range(0, pendingNames.Count)];
			if (TaskManager.Instance().TriggerTasksByName(Board.CurrentStage.GetKey(), pendingName, 1) <= 0)
			{
				Board.HudController.ShowMessage(StringDecoder.onu("MY635b6X") + pendingName + StringDecoder.onu(""), 1.5f);
			}
		}
		else if (UnityEngine.Random.Range(0, 100) < currentChance)
		{
			// The roll succeeds with currentChance percent, starting at baseChance 80 and falling
			// 10 per success (80%, 70%, 60%) until Prepare or ClearSlot resets it.
			currentChance -= 10;
			int level = Board.Profile.Hud2.GetCurrentCityItem().tier;
			// The upper bound is exclusive: tier 0 gives 1 to 9, and tier 2 gives 11 to 29.
			int amount = UnityEngine.Random.Range(1 + level * 5, 10 + level * 10);
			string reward = rewardType;
			if (reward == StringDecoder.onu("MLKc6Iqx"))
			{
				// A random count of 1 to 3, added to the current city's records.
				int count = UnityEngine.Random.Range(1, 4);
				Board.Profile.GetCurrentCity().records.AddItem(StringDecoder.onu("MLKc6Iqx"), count);
				Board.HudController.ShowMessage(StringDecoder.onu("MLKc6Iqxw5c=") + count, 1.5f);
			}
			else if (reward == StringDecoder.onu("MJO25Lik"))
			{
				Board.Profile.GetSession().AddPrimaryStat(amount, true);
				Board.HudController.ShowMessage(StringDecoder.onu("MJO25LikKw==") + amount, 1.5f);
			}
			else if (reward == StringDecoder.onu("MKOf54mp"))
			{
				Board.Profile.GetSession().AddStamina(amount, true);
				Board.HudController.ShowMessage(StringDecoder.onu("MKOf54mpKw==") + amount, 1.5f);
			}
			else if (reward == StringDecoder.onu(""))
			{
				Board.Profile.GetSession().AddTertiaryStat(amount, true);
				Board.HudController.ShowMessage(StringDecoder.onu("") + amount, 1.5f);
			}
			else if (reward == StringDecoder.onu(""))
			{
				Board.Profile.GetSession().AddQuaternaryStat(amount, true);
				Board.HudController.ShowMessage(StringDecoder.onu("") + amount, 1.5f);
			}
		}
		// clearFlag is false only on the immediate path of Attach, which leaves the unit's state
		// as it is.
		if (clearFlag)
		{
			target.ResetState(false);
		}
	}

	/// <summary>
	/// Each bonus starts at the storage offset, which the getters read as 0.
	/// </summary>
	private int attackBonus = GameUtils.SignedOffsets[4];

	private int defenseBonus = GameUtils.SignedOffsets[4];

	private int speedBonus = GameUtils.SignedOffsets[4];

	private int healthBonus = GameUtils.SignedOffsets[4];

	private int magicBonus = GameUtils.SignedOffsets[4];

	private int wisdomBonus = GameUtils.SignedOffsets[4];

	private int agilityBonus = GameUtils.SignedOffsets[4];

	private int luckBonus = GameUtils.SignedOffsets[4];

	private List<string> pendingNames = new List<string>();

	/// <summary>
	/// Starting value for currentChance.
	/// </summary>
	public int baseChance = 80;

	/// <summary>
	/// Cards claimed from the stage; the last entry is the one shown by the popup and taken next.
	/// </summary>
	public List<ItemBase> matchedCards = new List<ItemBase>();

	/// <summary>
	/// Pulse value on a 0 to 255 scale, where 255 means full size.
	/// </summary>
	private float pulse = 255f;
}
