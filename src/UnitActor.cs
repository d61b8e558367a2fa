/*
 * Runs one board unit's skill action as an on-screen attack. Start picks the action, passes
 * Summon-school actions to a SummonSkillHandler kept in the owner's attributes, loads ResourceA
 * with a per-kind hit count and raises the unit in sibling order. UpdateMovement moves the unit
 * between Advancing and Recoiling. On arrival it calls ResolveHit, then either retargets and
 * bounces away through Knockback while ResourceA stays above zero, or calls ReturnToStart.
 * ReturnToStart tweens the unit home and may chain a FlatStrike repeat. ResetState undoes the
 * temporary stat changes, and the marker methods fly an image at the target and strike on contact.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnitActor
{
	public UnitActor(BoardUnit owner)
	{
		this.Owner = owner;
		// The cached RectTransform is what movement, marker placement and the return tween all
		// move.
		this.OwnerRect = this.Owner.GetRectTransform ();
	}

	public void Start(Building action, BoardUnit target)
	{
		// Resetting AttemptCount here makes the 12-attempt cap in ResolveHit count per activation.
		this.AttemptCount = 0;
		// The `this is` test keeps the SummonSkillHandler from handing the action back to itself.
		// The handler is created on first use, stored under SkillSchool.Summon and made the
		// owner's activeEffect.
		if (action.Owner == SkillSchool.Summon && !(this is SummonSkillHandler))
		{
			SummonSkillHandler summonHandler = (SummonSkillHandler)this.Owner.GetAttributes () [SkillSchool.Summon];
			if (summonHandler == null) {
                this.Owner.GetAttributes ().Add (SkillSchool.Summon, summonHandler = new SummonSkillHandler (this.Owner));
			}
            this.Owner.activeEffect = summonHandler;
			summonHandler.Start (action, target);
			return;
		}
		this.Target = target;
		// Origin keeps the first target so Multiplier can bounce back to it later.
		this.Origin = target;
		this.MoveSpeed = this.BaseSpeed;
		this.ReturnSpeed = this.BaseSpeed;
		this.IsStarted = true;
		this.TargetPosition = this.Target.GetHomePosition ();
		// An action that is not ready yet gets marked ready and used. One that is already ready
		// falls back to IdleAction, a blank Building.
		if (!action.IsReady) {
            this.Owner.isHovered = true;
			action.MarkReady ();
			this.CurrentAction = action;
		} else {
			this.CurrentAction = this.IdleAction;
		}
		// Only real school-0 actions show the orange jump label, gain experience from the owner's
		// insight and are recorded for unlock. ChargeStrike and the SupportSkillHandler and
		// RangedAttack subclasses are left out.
		if (this.CurrentAction != this.IdleAction && (int)this.CurrentAction.Owner == 0 && this.CurrentAction.Visuals != SkillKind.ChargeStrike && !(this is SupportSkillHandler) && !(this is RangedAttack)) {
            this.Owner.jumper.Jump (Palette.Orange, 1f, this.CurrentAction.name);
			this.CurrentAction.AddExperience (this.Owner.GetStats (false).GetInsight ());
			this.RecordUnlock (this.CurrentAction.name);
		}
		// ResourceB and BonusPercent build up during one activation (BloodedSickle's stolen
		// defence, Multiplier's returns, WaterBobby's bonus), so each activation starts them at
		// zero.
		this.CurrentAction.ResourceB = 0;
		this.CurrentAction.BonusPercent = 0;
		// ResourceA is the remaining-hit counter. UpdateMovement keeps hitting while it is above
		// zero, and the switch below overrides the GetOutputI default per kind.
		if ((int)this.CurrentAction.Owner == 0) {
			this.CurrentAction.ResourceA = this.CurrentAction.GetOutputI (null);
			switch (this.CurrentAction.Visuals)
			{
			case SkillKind.WaterSpirit:
				{
					List<BoardUnit> units = this.Owner.battle.Units;
					int totalWeight = 0;
					foreach (BoardUnit unit in units)
					{
						if (unit.GetStats (false) != null && unit.Side != this.Owner.Side)
						{
                                // Healer stacks go only to units with stats on the other side, but
                                // the weight sum below includes every unit with stats, allies too.
                                unit.aura.GetModule (ModuleManager.ModuleKind.Healer).AddStacks (this.CurrentAction.GetOutputF (null));
						}
					}
					foreach (BoardUnit unit in units)
					{
						if (unit.GetStats (false) != null)
						{
							totalWeight += unit.aura.ComputeWeight ();
						}
					}
                        // The Tm buff is stored in CostDelta so ResetState can take it off again.
                        // For example, Tm 200 times a ratio of 0.25 gives a buff of 50.
                        this.Owner.GetStats (false).AddTmBuff (this.CostDelta = (int)(this.Owner.GetStats (false).GetTm () * this.CurrentAction.GetOutputARatio (null)));
                        this.Owner.AddAttack (totalWeight * this.CurrentAction.GetOutputH (null));
					break;
				}
			case SkillKind.Longinus:
				{
					// Longinus uses the number of occupants with stats on the owner's tile as its
					// count instead of GetOutputI.
					int count = 0;
					foreach (BoardUnit occupant in this.Owner.GetTile ().items)
					{
						if (occupant.GetStats (false) != null)
						{
							count++;
						}
					}
					this.CurrentAction.ResourceA = count;
					break;
				}
			case SkillKind.FlatStrike:
				// The repeat chance equals the fraction of HP missing. At 30% HP, 1 - 0.3 = 0.7
				// beats the random roll about 70% of the time, keeping GetOutputI; otherwise
				// ResourceA is 0 and ReturnToStart will not chain another advance.
				if (1f - this.Owner.GetStats (false).GetHpRatio () > UnityEngine.Random.Range (0f, 1f)) {
					this.CurrentAction.ResourceA = this.CurrentAction.GetOutputI (null);
					break;
				}
				this.CurrentAction.ResourceA = 0;
				break;
			case SkillKind.TimedStrike:
				// TimedStrike only gets its count on even rounds of the target's battle.
				if (target.battle.Round % 2 == 0) {
					this.CurrentAction.ResourceA = this.CurrentAction.GetOutputI (null);
					break;
				}
				this.CurrentAction.ResourceA = 0;
				break;
			case SkillKind.ExecuteStrike:
				{
					// Every unit on another side counts here, with or without stats. GetOutputI 3
					// with 4 such units gives ResourceA 7.
					int enemyCount = 0;
					foreach (BoardUnit unit in this.Owner.battle.Units)
					{
                            unit.GetStats (false);
						if (this.Owner.Side != unit.Side)
						{
							enemyCount++;
						}
					}
					this.CurrentAction.ResourceA = this.CurrentAction.GetOutputI (null) + enemyCount;
					break;
				}
			case SkillKind.CombinedStrike:
				// Count here is the owner's power divided by the action's F output.
				this.CurrentAction.ResourceA = this.Owner.GetStats (false).GetPower () / this.CurrentAction.GetOutputF (null);
				break;
			case SkillKind.Multiplier:
				// 999 is a bound that is never reached. Multiplier actually stops when ResourceB
				// reaches GetOutputF in UpdateMovement, or at the 12-attempt cap.
				this.CurrentAction.ResourceA = 999;
				break;
			}
		}
		this.MoveToFront ();
		this.IdleAction.ResetCounters ();
	}

	protected virtual void MoveToFront()
	{
		// The old index is saved so ResetState can put the unit back after the action.
		this.originalSiblingIndex = this.Owner.transform.GetSiblingIndex ();
		this.Owner.transform.SetSiblingIndex (5);
	}

	public void Update()
	{
		// IdleAction's counters are cleared on every Update before the subclass hook runs.
		this.IdleAction.ResetCounters ();
		OnTick();
	}

	protected virtual void OnTick ()
	{
	}

	/// <summary>
	/// When the requested kind is not the current one, callers get the blank IdleAction. That way
	/// checks such as the FlatStrike repeat in ReturnToStart read its counters instead of another
	/// kind's.
	/// </summary>
	public Building GetAction(SkillKind skillType)
	{
		if (this.CurrentAction != null && this.CurrentAction.Visuals == skillType) {
			return this.CurrentAction;
		}
		return this.IdleAction;
	}

	/// <summary>
	/// Applies per-kind side effects for one hit, calls Strike on anyone but the owner, and counts
	/// the attempt.
	/// </summary>
	private int ResolveHit()
	{
		if ((int)this.CurrentAction.Owner == 0)
		{
			switch (this.CurrentAction.Visuals)
			{
			case SkillKind.BloodedSickle:
				{
					// Stolen defence is added to ResourceB so ResetState can return it. Def 40
					// with ratio 0.5 moves 20 defence from target to owner.
					int stolen = (int)(this.Target.GetStats (false).GetDef () * this.CurrentAction.GetOutputARatio (null));
					this.CurrentAction.ResourceB += stolen;
                        this.Target.AddDefense (-stolen);
                        this.Owner.AddAttack (stolen);
					break;
				}
			case SkillKind.ExecuteStrike:
				if (this.Target == this.Owner)
				{
                        this.Owner.AddAttack (this.CurrentAction.GetOutputF (null));
                        this.Owner.AddSpeed (this.CurrentAction.GetOutputF (null));
				}
				break;
			}
		}
		else if (this.CurrentAction.Visuals == SkillKind.WaterBobby && this.Target == this.Owner)
		{
			// For WaterBobby outside school 0, each hit on itself raises BonusPercent by
			// GetOutputA.
			this.CurrentAction.BonusPercent += this.CurrentAction.GetOutputA (null);
		}
		// Self-targeted hits deal no damage.
		int result = (this.Target == this.Owner) ? 0 : this.Strike ();
		this.AttemptCount++;
		// Twelve attempts end any repeating action by zeroing its counter.
		if (this.AttemptCount >= 12)
		{
			this.CurrentAction.ResourceA = 0;
		}
		return result;
	}

	protected bool CanAct()
	{
		return false;
	}

	protected void UpdateMovement()
	{
		switch (this.Owner.state)
		{
		case UnitState.Advancing:
			{
				// Advancing steps toward TargetPosition at MoveSpeed, faces the direction of
				// travel and only acts once within 50 units.
				this.OwnerRect.anchoredPosition3D = GameUtils.LerpVector2Step (this.OwnerRect.anchoredPosition3D, this.TargetPosition, this.MoveSpeed);
                    this.Owner.SetFacing (this.TargetPosition.x < this.OwnerRect.anchoredPosition3D.x);
				if (!(Vector2.Distance (this.OwnerRect.anchoredPosition3D, this.TargetPosition) < 50f))
				{
					return;
				}
				int damage = 0;
				SkillKind kind = this.CurrentAction.Visuals;
				// ExecuteStrike hits and jumps at 1.5x speed to a random target in another group
				// while ResourceA > 1. With ResourceA 3 it hits at 3 and 2, consuming down to 1,
				// then makes a last hit at base speed and returns, for three hits in all.
				if (kind == SkillKind.ExecuteStrike)
				{
					if (this.CurrentAction.ResourceA > 1)
					{
						this.MoveSpeed = this.BaseSpeed * 1.5f;
						damage = this.ResolveHit ();
						this.Target = this.Target.tile.PickRandomOtherGroup (this.Target, this.Owner, true);
						this.TargetPosition = this.Target.GetHomePosition ();
						this.ConsumeAction (this.CurrentAction);
						return;
					}
					this.MoveSpeed = this.BaseSpeed;
					damage = this.ResolveHit ();
					this.ReturnToStart ();
					return;
				}
				if (kind == SkillKind.WaterBobby)
				{
					// Only Staff-school WaterBobby does anything on arrival.
					if (this.CurrentAction.Owner != SkillSchool.Staff)
					{
						return;
					}
					// After a hit it jumps on to another group only if hits remain, otherwise it
					// makes the final base-speed hit and returns.
					if (this.CurrentAction.ResourceA > 0)
					{
						this.MoveSpeed = this.BaseSpeed * 1.5f;
						damage = this.ResolveHit ();
						if (this.CurrentAction.ResourceA > 0)
						{
							this.Target = this.Target.tile.PickRandomOtherGroup (this.Target, this.Owner, true);
							this.TargetPosition = this.Target.GetHomePosition ();
							this.ConsumeAction (this.CurrentAction);
							return;
						}
					}
					this.MoveSpeed = this.BaseSpeed;
					damage = this.ResolveHit ();
					this.ReturnToStart ();
					return;
				}
				kind = this.CurrentAction.Visuals;
				// These kinds hit every enemy with stats and add up the damage. The original
				// target is then restored, so Knockback bounces off it.
				if (kind == SkillKind.WaterSpirit || kind == SkillKind.Longinus)
				{
					List<BoardUnit> units = this.Owner.battle.Units;
					BoardUnit savedTarget = this.Target;
					foreach (BoardUnit unit in units)
					{
						if (unit.GetStats (false) != null && unit.Side != this.Owner.Side)
						{
							this.Target = unit;
							damage += this.ResolveHit ();
						}
					}
					this.Target = savedTarget;
				}
				else
				{
					damage = this.ResolveHit ();
				}
				switch (this.CurrentAction.Visuals)
				{
				case SkillKind.PowerStrike:
					{
						// PowerStrike moves to the lowest-value item on the target's tile,
						// PiercingLance to the highest-value one. If that item is missing or on
						// the owner's side, the chain stops.
						BoardUnit next = this.Target.GetTile ().FindLowestValueItem ();
						if (next != null && next.Side != this.Owner.Side)
						{
							this.Target = next;
						}
						else
						{
							this.CurrentAction.ResourceA = 0;
						}
						break;
					}
				case SkillKind.PiercingLance:
					{
						BoardUnit previous = this.Target.GetTile ().FindMaxValueItem ();
						if (previous != null && previous.Side != this.Owner.Side)
						{
							this.Target = previous;
						}
						else
						{
							this.CurrentAction.ResourceA = 0;
						}
						break;
					}
				case SkillKind.CombinedStrike:
					// CombinedStrike and ChargeStrike pick the next target near the owner on its
					// own tile.
					this.Target = this.Owner.GetTile ().FindNearbyItem (this.Owner, false);
					break;
				case SkillKind.ChargeStrike:
					this.Target = this.Owner.GetTile ().FindNearbyItem (this.Owner, false);
					break;
				case SkillKind.Multiplier:
					// There is a 40% chance to return to Origin. Each time the next target is
					// Origin, ResourceB counts up, and when it reaches GetOutputF the chain ends;
					// with 3, the third return stops it.
					if (UnityEngine.Random.Range (0, 100) < 40)
					{
						this.Target = this.Origin;
					}
					else
					{
						this.Target = this.Owner.GetTile ().FindNearbyItem (this.Owner, false);
					}
					if (this.Origin == this.Target)
					{
						this.CurrentAction.ResourceB++;
					}
					if (this.CurrentAction.ResourceB >= this.CurrentAction.GetOutputF (null))
					{
						this.CurrentAction.ResourceA = 0;
					}
					break;
				}
				// While hits remain, Knockback bounces the unit away, and the Recoiling case below
				// turns it back toward the new target.
				if (this.CurrentAction.ResourceA == 0)
				{
					this.ReturnToStart ();
				}
				else
				{
					this.Knockback (this.Target);
				}
				return;
			}
		case UnitState.Recoiling:
			// Recoiling moves at 90% speed and switches back to Advancing within 20 units, aiming
			// at the current target's home.
			this.OwnerRect.anchoredPosition3D = GameUtils.LerpVector2Step (this.OwnerRect.anchoredPosition3D, this.TargetPosition, this.MoveSpeed * 0.9f);
			if (Vector2.Distance (this.OwnerRect.anchoredPosition3D, this.TargetPosition) < 20f)
			{
                    this.Owner.state = UnitState.Advancing;
				this.TargetPosition = this.Target.GetHomePosition ();
			}
			break;
		}
	}

	/// <summary>
	/// Sets Returning. If the target survived and the owner's mode is 0, the unit spins 360 degrees
	/// over 0.5s with a sound cue. isSelected stays true until the way home is finished.
	/// </summary>
	public void ReturnToStart ()
	{
        this.Owner.state = UnitState.Returning;
		this.TargetPosition = this.Target.GetHomePosition ();
		if (!this.Target.IsDefeated () && this.Owner.GetStats (false).GetMode () == 0)
		{
			this.Owner.transform.DOLocalRotate (new Vector3 (0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += delegate {
				this.Owner.transform.localEulerAngles = Vector2.zero;
			};
			NativeAudio.GetInstance ().PlayCue (StringDecoder.Decode (""), null);
		}
        this.Owner.isSelected = true;
		// When the target is defeated, the owner takes over the target's zone and snaps home. It
		// attaches to that zone on the player's side or in a Passive stage, then resets after a
		// spin.
		if (this.Target.IsDefeated ())
		{
            this.Owner.isSelected = false;
            this.Owner.AssignZone (this.Target.zone);
            this.Owner.GetRectTransform ().anchoredPosition = this.Owner.homePosition;
			if (this.Owner.Side == this.Owner.battle.GetPlayerUnit ().Side || this.Owner.battle.CurrentStage.Kind == Card.CardKind.Passive)
			{
                this.Owner.zone.Attach (this.Owner, true);
			}
			this.Owner.transform.DOLocalRotate (new Vector3 (0f, 0f, 360f), 0.5f, RotateMode.WorldAxisAdd).onComplete += delegate {
				this.Owner.transform.localEulerAngles = Vector2.zero;
				this.ResetState ();
			};
			return;
		}
		// After the 0.5s move home, any FlatStrike hits left are consumed one at a time and the
		// unit advances again, so ResetState runs only when none remain.
		this.OwnerRect.DOAnchorPos3D (this.Owner.homePosition, 0.5f, false).onComplete += delegate {
            this.Owner.isSelected = false;
            this.Owner.GetRectTransform ().anchoredPosition = this.Owner.GetHomePosition ();
			if (this.GetAction (SkillKind.FlatStrike).ResourceA > 0)
			{
				this.ConsumeAction (this.GetAction (SkillKind.FlatStrike));
                this.Owner.state = UnitState.Advancing;
			}
			else
			{
				this.ResetState ();
			}
		};
	}

	protected virtual void ResetState()
	{
		// A null owner skips all cleanup.
		if (this.Owner == null)
		{
			return;
		}
        // Takes off the StatOffset attack buff and the CostDelta Tm buff added during the action.
        this.Owner.GetStats (false).AddAtkBuff (-this.StatOffset);
        this.Owner.GetStats (false).AddTmBuff (-this.CostDelta);
		// BloodedSickle gives the total stolen in ResourceB back: attack from the owner, defence
		// to the target.
		if (this.CurrentAction.Visuals == SkillKind.BloodedSickle)
		{
            this.Owner.AddAttack (-this.CurrentAction.ResourceB);
            this.Target.AddDefense (this.CurrentAction.ResourceB);
		}
		this.Owner.transform.SetSiblingIndex (this.originalSiblingIndex);
        this.Owner.ResetState (false);
	}

	protected virtual int Strike()
	{
		// Does a normal melee hit with the owner's power and the current action. ResolveHit and
		// UpdateMovement add up what ApplyDamage returns.
		return this.Target.ApplyDamage (this.Owner, this.Owner.GetStats (false).GetPower (), HitType.Normal, AttackType.Melee, this.CurrentAction, false);
	}

	private void DestroyMarker()
	{
		// Only acts while a marker exists, so a second call does nothing, including the owner
		// reset.
		if (this.Marker != null)
		{
			UnityEngine.Object.Destroy (this.Marker.gameObject);
			this.Marker = null;
            this.Owner.ResetState (false);
		}
	}

	protected virtual void OnMarkerCleared()
	{
		this.DestroyMarker ();
	}

	protected void UpdateMarker()
	{
		// While Advancing, the marker chases the target's current anchored position at
		// ReturnSpeed. Within 40 units it strikes and calls the clear hook, which destroys the
		// marker by default.
		if (this.Owner.state == UnitState.Advancing && this.Marker != null)
		{
			this.markerRect.anchoredPosition3D = GameUtils.LerpVector2Step (this.markerRect.anchoredPosition3D, this.Target.GetRectTransform ().anchoredPosition3D, this.ReturnSpeed);
			if (Vector2.Distance (this.markerRect.anchoredPosition3D, this.Target.GetRectTransform ().anchoredPosition3D) < 40f)
			{
				this.Strike ();
				this.OnMarkerCleared ();
			}
		}
	}

	public void ResetRemaining()
	{
		// Zeroing the counter ends repeat chains at their next check.
		this.CurrentAction.ResourceA = 0;
	}

	public void ShowMarker(string type)
	{
		// Five encoded type keys each select a prefab through StringDecoder. Any other type string
		// is used directly as the prefab name.
		NativeAudio.GetInstance ().PlayCue (StringDecoder.DecodeText (""), null);
		Image image = null;
		if (type == (StringDecoder.DecodeText ("7aOe6ZWW"))) {
			image = ResourceCache.GetInstance ().SpawnPrefab (StringDecoder.DecodeText ("")).GetComponent<Image> ();
		} else if (type == (StringDecoder.DecodeText ("7Zy56Zuz5by5"))) {
			image = ResourceCache.GetInstance ().SpawnPrefab (StringDecoder.DecodeText ("")).GetComponent<Image> ();
		} else if (type == (StringDecoder.DecodeText ("4LiD5pif5by5"))) {
			image = ResourceCache.GetInstance ().SpawnPrefab (StringDecoder.DecodeText ("")).GetComponent<Image> ();
		} else if (type == (StringDecoder.DecodeText ("7ZOB56CC57KJ"))) {
			image = ResourceCache.GetInstance ().SpawnPrefab (StringDecoder.DecodeText ("")).GetComponent<Image> ();
		} else if (type == (StringDecoder.DecodeText ("4q+S6KKW6ZKI"))) {
			image = ResourceCache.GetInstance ().SpawnPrefab (StringDecoder.DecodeText ("")).GetComponent<Image> ();
		} else {
			image = ResourceCache.GetInstance ().SpawnPrefab (type).GetComponent<Image> ();
		}
		this.Marker = image.transform;
		// The marker shares the owner's parent and starts at the owner's position, so both sit in
		// the same anchored space.
		this.Marker.SetParent (this.Owner.transform.parent);
		this.markerRect = this.Marker.GetComponent<RectTransform> ();
		this.markerRect.anchoredPosition3D = this.OwnerRect.anchoredPosition3D;
		this.RotateMarker ();
	}

	public void RotateMarker()
	{
		Vector3 to = this.Target.transform.position - this.Marker.transform.position;
		to.z = 0f;
		// Vector2.Angle gives only 0 to 180 degrees, so targets below are mirrored to 180 to 360.
		// A straight-down direction gives 90, which becomes 270.
		float num = Vector2.Angle (Vector2.right, to);
		if (to.y < 0f)
		{
			num = 360f - num;
		}
		Quaternion rotation = Quaternion.Euler (0f, 0f, num);
		this.Marker.rotation = (rotation);
	}

	public void ShowPopup(BoardUnit target, string tag, float scale = 1.5f)
	{
		UnitActor.PopupData popup = new UnitActor.PopupData ();
		popup.Image = ResourceCache.GetInstance ().SpawnPrefab (tag).GetComponent<Image> ();
		popup.Image.transform.SetParent (this.Owner.transform.parent);
		// The popup is mirrored (x scale -1) when the owner stands right of the target. With scale
		// 1.5 it grows to (±1.5, 1.5) over 0.5s, then fades over 2s and is destroyed.
		int num = this.Owner.GetHomePosition ().x < target.GetHomePosition ().x ? 1 : -1;
		popup.Image.transform.localScale = (new Vector2 ((float)num, 1f));
		popup.Image.transform.position = target.transform.position;
		popup.Image.rectTransform.DOScale (new Vector2 (num * scale, scale), 0.5f);
		popup.Image.DOFade (0f, 2f).onComplete = new TweenCallback (popup.DestroyPopup);
	}

	protected void OnIdle()
	{
	}

	protected void ConsumeAction(Building action)
	{
		// A defeated owner zeroes the count, which ends any chain at once.
		if (this.Owner.IsDefeated ()) {
			action.ResourceA = 0;
			return;
		}
		action.ResourceA--;
	}

	protected void Knockback(BoardUnit unit)
	{
		// Consumes one hit of the current action, since GetAction returns it because its Visuals
		// match.
		this.ConsumeAction (this.GetAction (this.CurrentAction.Visuals));
		this.MoveSpeed = this.BaseSpeed * 1.3f;
		float num = 260f;
		// The bounce point is 260 units from the unit, at a random angle above it. If the unit
		// faces positive, angle pi/2 gives (x + 260, y). Otherwise sin is at least 0 and cos at
		// most 0, so subtracting moves it left and up.
		float f = unit.GetFacing () > 0f ? UnityEngine.Random.Range (0f, 1.5707964f) : UnityEngine.Random.Range (1.5707964f, 3.1415927f);
		if (unit.GetFacing () > 0f)
		{
			this.TargetPosition.x = unit.GetRectTransform ().anchoredPosition3D.x + num * Mathf.Sin (f);
			this.TargetPosition.y = unit.GetRectTransform ().anchoredPosition3D.y + num * Mathf.Cos (f);
		}
		else
		{
			this.TargetPosition.x = unit.GetRectTransform ().anchoredPosition3D.x - num * Mathf.Sin (f);
			this.TargetPosition.y = unit.GetRectTransform ().anchoredPosition3D.y - num * Mathf.Cos (f);
		}
        this.Owner.state = UnitState.Recoiling;
	}

	protected void RecordUnlock(string actionName)
	{
		string unlockData = this.Owner.battle.Profile.GetSession ().zjStr;
		// An action name is recorded once, only for preview owners whose session zjStr starts with
		// the owner's stats name.
		if (this.Owner.IsPreview && unlockData != null && unlockData.StartsWith (this.Owner.GetStats (false).name) && !this.Owner.battle.unlockedNames.Contains (actionName))
		{
            this.Owner.battle.unlockedNames.Add (actionName);
		}
	}

	protected BoardUnit Owner;

	protected RectTransform OwnerRect;

	/// <summary>
	/// Target changes along chains, while Origin stays the first target for the activation.
	/// </summary>
	protected BoardUnit Target;

	protected BoardUnit Origin;

	protected Vector3 TargetPosition;

	protected Transform Marker;

	protected Building CurrentAction;

	protected float MoveSpeed;

	protected float ReturnSpeed;

	protected bool IsStarted;

	/// <summary>
	/// StatOffset and CostDelta are buffs that ResetState subtracts again.
	/// </summary>
	protected int StatOffset;

	protected int CostDelta;

	protected int AttemptCount;

	private int originalSiblingIndex;

	private RectTransform markerRect;

	public int Priority = 1;

	/// <summary>
	/// Start copies BaseSpeed into MoveSpeed and ReturnSpeed. Chains scale MoveSpeed by 1.5,
	/// Knockback by 1.3, and Recoiling moves at 0.9 times it.
	/// </summary>
	public readonly int BaseSpeed = 16;

	/// <summary>
	/// IdleAction is the fallback action when the chosen one is already ready, and the blank result
	/// of GetAction.
	/// </summary>
	protected Building IdleAction = new Building ();

	/// <summary>
	/// Holds the popup image so the fade's completion callback can destroy it.
	/// </summary>
	private sealed class PopupData
	{
		public UnityEngine.UI.Image Image;

		internal void DestroyPopup()
		{
			UnityEngine.Object.Destroy (this.Image.gameObject);
		}
	}

}
