/*
 * Represents one unit on the battle board: Initialize wires its stats display, skill cards, bag
 * items and UI buttons, and the other methods then handle activation ticks, damage and healing. An
 * incoming hit goes through ApplyDamage, which adds the attacker's bonuses, then
 * ApplyIncomingModifiers for evasion and card checks, then ReduceDamage for defense, reflection
 * and flat reduction, and finally ChangeHealth, which runs the recovery card hooks before changing
 * hp. The two bound cards, frontCard and backCard, are checked by their runtime type at each
 * stage, and every card hook is skipped while the unit is charging or when the triggering skill is
 * active. Initialize must run first, since it creates the floating-text spawner and module manager
 * and binds the cards and bag items that later calls read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BoardUnit : BattleUnit
{
	/// <summary>
	/// Compared with the player unit's Side to pick the hp bar colour, and with
	/// PendingAttack.LevelName to decide which side gets damage reduction or forced criticals.
	/// </summary>
	public	string		Side;
	/// <summary>
	/// While true, incoming damage is tripled, OnActivate counts chargeTicks down, and every card
	/// hook is bypassed.
	/// </summary>
	public	bool		IsCharging;
	public	UnityEngine.UI.Text	CountdownText;
	public	bool		IsPreview;
	private	UnityEngine.UI.Image	hpBarFill;
	/// <summary>
	/// Set to 30 by SetCountdown(true) and reduced by one per OnActivate; reaching zero ends the
	/// charge.
	/// </summary>
	private	int			chargeTicks;
	/// <summary>
	/// Holds whether the most recent ApplyDamage call was a critical hit, including criticals
	/// forced by hard mode.
	/// </summary>
	public	bool		IsCritical;
	/// <summary>
	/// Set together with LastAttacker only for melee, ranged or splash hits that still deal damage
	/// after the incoming modifiers.
	/// </summary>
	public	TileGroup	LastAttackSource;
	public	BoardUnit	LastAttacker;
	/// <summary>
	/// Grows by damage divided by a tenth of current hp in ReduceDamage; each stack adds a 10
	/// percent chance that the defensive reduction triggers.
	/// </summary>
	public	int			RageStacks;
	/// <summary>
	/// Increments each time the defensive reduction triggers, and each stack raises the defense
	/// used there by 25 percent.
	/// </summary>
	public	int			WeakenStacks;
	/// <summary>
	/// Scratch list reused by the Sniper selection in OnActivate so that no new list is allocated
	/// on each activation.
	/// </summary>
	private	List<ItemBase>	candidates	= new List<ItemBase>();

	protected override void OnPrepare()
	{
		// Preview units show one of three dialogs depending on whether they have a pro level and
		// whether their name matches the current stage label. Auto-fight units open the result
		// screen, and all other units open the detail panel.
		if( IsPreview )
		{
			if( GetStats( false ).GetProLevel() > 0 )
			{
				if( GetStats( false ).name == battle.CurrentStage.Label )
				{
					battle.Profile.Dialog.ShowDialog( StringDecoder.Decode1( "" ), true );
					return;
				}
				battle.Profile.Dialog.ShowDialog( StringDecoder.Decode1( "" ), true );
				return;
			}
			battle.Profile.Dialog.ShowDialog( StringDecoder.Decode1( "" ), true );
			return;
		}
		if( GetStats( false ).isAutoFight )
		{
			( ( PhaseController )battle.ArenaMode ).ShowResult();
			return;
		}
		battle.Profile.HelpPanel.ShowDetail( GetStats( false ), true );
	}

	void OnDisable()
	{

	}

	/// <summary>
	/// Makes this unit the Location of every primary link. Only the first two secondary links are
	/// bound, as frontCard and backCard, and any further links are ignored; the casts throw if
	/// those links are not SkillEffect instances.
	/// </summary>
	public	void	BindSkills()
	{
		for( int i = 0; i < stats.GetPrimaryLinks().Count; i++ )
		{
			stats.GetPrimaryLinks()[i].Location = this;
		}
		for( int g = 0; g < stats.GetSecondaryLinks().Count; g++ )
		{
			if( g == 0 )
			{
				frontCard = ( SkillEffect )stats.GetSecondaryLinks()[g];
				frontCard.Bind( this );
				frontCard.Location = this;
			}
			else if( g == 1 )
			{
				backCard = ( SkillEffect )stats.GetSecondaryLinks()[g];
				backCard.Bind( this );
				backCard.Location = this;
			}
		}
	}

	public	void	Initialize( Combatant data, bool preview )
	{
		// A null combatant clears stats and returns before any UI or state setup, so the unit
		// stays unbound.
		if( data == null )
		{
			stats = null;
			return;
		}
		IsPreview = preview;
		if( root != null )
		{
			AttackText	= root.Find( StringDecoder.Decode2( "hWV4dF9BVEs=" ) ).GetComponent<UnityEngine.UI.Text>();
			DefenseText	= root.Find( StringDecoder.Decode2( "hWV4dF9ERUY=" ) ).GetComponent<UnityEngine.UI.Text>();
			SpeedText	= root.Find( StringDecoder.Decode2( "hWV4dF9TUEQ=" ) ).GetComponent<UnityEngine.UI.Text>();
			AgilityText	= root.Find( StringDecoder.Decode2( "hWV4dF9OTA==" ) ).GetComponent<UnityEngine.UI.Text>();
		}
		jumper		= new FloatingTextSpawner( this );
		IsCritical	= false;
		state		= UnitState.Idle;
		if( aura == null )
		{
			aura = new ModuleManager();
		}
		aura.SetContext( this );
		stats = data;
		// Passive stages skip bag population, so a records object is created there when missing,
		// because data.records is read further down.
		if( battle.CurrentStage.Kind != Card.CardKind.Passive )
		{
			NameGenerator.GetInstance().PopulateBag( data );
		}
		else if( data.records == null )
		{
			data.records = new Backpack();
		}
		activeEffect = null;
		// For any combatant other than the current city, links are sorted ascending by
		// MaxAccumulated and only the last one, the largest, gets full rate. For the current city,
		// only the first link in stored order gets it.
		if( stats != battle.Profile.GetCurrentCity() )
		{
			SortByMaxAccumulated( stats.GetPrimaryLinks() );
			for( int i = 0; i < stats.GetPrimaryLinks().Count; i++ )
			{
				stats.GetPrimaryLinks()[i].IsFullRate = i == stats.GetPrimaryLinks().Count - 1;
			}
		}
		else
		{
			for( int i = 0; i < stats.GetPrimaryLinks().Count; i++ )
			{
				stats.GetPrimaryLinks()[i].IsFullRate = i == 0;
			}
		}
		if( preview )
		{
			// Set before the sprite lookup below, so a preview unit loads this image in place of
			// its own.
			data.imgName = StringDecoder.Decode2( "" );
		}
		healthSlider.gameObject.SetActive( !preview );
		valueText.gameObject.SetActive( !preview );
		portrait.sprite = ResourceCache.GetInstance().GetSprite( data.imgName );
		portrait.transform.localScale = new Vector2( stats.scale, stats.scale );
		// hpBarFill must be assigned before RefreshColor, which writes its colour.
		hpBarFill = healthSlider.transform.Find( StringDecoder.Decode2( "" ) ).GetComponentInChildren<UnityEngine.UI.Image>();
		RefreshColor();
		transform.localScale = new Vector2( 0.67f, 0.67f );
		// Zero-amount calls only refresh the stat texts and the hp bar; ChangeHealth with zero
		// changes no hp.
		AddAttack( 0 );
		AddDefense( 0 );
		AddSpeed( 0 );
		ChangeHealth( 0, null, null, true, HitType.Normal, false, false );
		AddAgility( 0 );
		BindSkills();
		// The bag items and scaled weapon are read after BindSkills; weapon drives flat reduction,
		// armor, reflection and the regen bonuses in the damage methods.
		attachedUnits	= data.records.GetBagItems();
		weapon			= ( ScaledItem )data.records.FindScaledItem();
		mark			= new UnitAi( this );
		leftButton.onClick.AddListener( OnLeftButtonClick );
		rightButton.onClick.AddListener( OnRightButtonClick );
	}

	/// <summary>
	/// A unit with the matching name is always red. Otherwise the bar is blue when there is no
	/// player unit or this unit is on the player's side, and red otherwise.
	/// </summary>
	public	void	RefreshColor()
	{
		if( GetStats( false ).name == StringDecoder.Decode3( "" ) )
		{
			hpBarFill.color = new Color( 1f, 0.2901961f, 0.27058825f );
			return;
		}
		hpBarFill.color = battle.GetPlayerUnit() == null || Side == battle.GetPlayerUnit().Side
			? new Color( 0.18431373f, 0.5764706f, 1f )
			: new Color( 1f, 0.2901961f, 0.27058825f );
	}

	/// <summary>
	/// Redraws every stat text and the hp bar without changing any value, using the same zero calls
	/// as Initialize.
	/// </summary>
	public	void	RefreshDisplay()
	{
		AddAttack( 0 );
		AddDefense( 0 );
		AddSpeed( 0 );
		ChangeHealth( 0, null, null, true, HitType.Normal, false, false );
		AddAgility( 0 );
	}

	/// <summary>
	/// In-place ascending bubble sort. The strict comparison never swaps equal values, so their
	/// order is kept; for example [5, 2, 9] becomes [2, 5, 9].
	/// </summary>
	private	void	SortByMaxAccumulated( List<Building> list )
	{
		for( int i = 0; i < list.Count; i++ )
		{
			for( int j = 0; j < list.Count - i - 1; j++ )
			{
				if( list[j].MaxAccumulated > list[j + 1].MaxAccumulated )
				{
					Building temp	= list[j];
					list[j]			= list[j + 1];
					list[j + 1]		= temp;
				}
			}
		}
	}

	protected override void OnActivate()
	{
		if( IsCharging )
		{
			chargeTicks--;
			// The progress shown is (30 - chargeTicks) / 30 as a percentage; with 15 ticks left it
			// reads 50.
			CountdownText.text = string.Concat( StringDecoder.Decode4( "" ), ( int )( ( 30 - chargeTicks ) / 30f * 100f ), StringDecoder.Decode4( "jg==" ) );
			if( chargeTicks <= 0 )
			{
				// The countdown is cleared before the battle is told the charge is complete.
				SetCountdown( false );
				battle.OnChargeComplete();
			}
		}
		// Nearby skill effects are applied before the defeat check, so they run even for a
		// defeated unit.
		SkillEffect.ApplyToNearby( this, new SkillKind[] { SkillKind.Haste, SkillKind.Snare, SkillKind.Thorns, SkillKind.FlatEvasion, SkillKind.Reflect, SkillKind.Rally } );
		if( IsDefeated() )
		{
			return;
		}
		if( aura.IsActive( ModuleManager.ModuleKind.Archer ) )
		{
			// The Archer module makes the unit deal splash damage to itself, equal to PowerRate
			// times its total attack.
			ApplyDamage( this, ( int )( aura.GetModule( ModuleManager.ModuleKind.Archer ).PowerRate * GetTotalAttack() ), HitType.Normal, AttackType.Splash, null, false );
		}
		if( !IsDefeated() && aura.IsActive( ModuleManager.ModuleKind.Sniper ) )
		{
			int count = aura.GetModule( ModuleManager.ModuleKind.Sniper ).GetStacks();
			candidates.Clear();
			candidates.AddRange( GetUnits() );
			// Picks up to the Sniper stack count of distinct units at random. Each pick is removed
			// from the candidates, so no unit is picked twice, and the loop stops early when
			// candidates run out.
			for( int i = 0; i < count && candidates.Count > 0; i++ )
			{
				int pick = UnityEngine.Random.Range( 0, candidates.Count );
				candidates[pick].IsSelected = true;
				candidates.RemoveAt( pick );
			}
			battle.HudController.RefreshSelection();
		}
	}

	private	void	UpdateHealthBar()
	{
		healthSlider.maxValue	= stats.GetMaxHp();
		healthSlider.value		= stats.GetHp();
		// The text rounds hp up, so 0.4 hp still shows as 1.
		valueText.text			= Mathf.CeilToInt( stats.GetHp() ).ToString();
	}

	/// <summary>
	/// A negative amount is damage and a positive amount is healing; source only decides whether a
	/// zero amount shows its marker text.
	/// </summary>
	public	void	ChangeHealth( int amount, BoardUnit source, Building skill = null, bool showText = true, HitType hit = HitType.Normal, bool critical = false, bool emphasize = false )
	{
		// Defeated units ignore all changes, and healing is dropped when hp is already full.
		if( IsDefeated() || amount > 0 && stats.GetHp() >= stats.GetMaxHp() )
		{
			return;
		}
		if( GetStats( false ).isAutoFight )
		{
			// Auto-fight units never heal and take a fifth of the damage, truncated toward zero;
			// for example -37 becomes -7.
			amount = amount >= 0 ? 0 : ( int )( amount * 0.2f );
		}
		if( amount == 0 )
		{
			// A zero change, which includes healing cancelled above, shows a marker only when a
			// source is given, and still refreshes the bar.
			if( valueText != null )
			{
				if( source != null )
				{
					jumper.Jump( Palette.Red, 1f, StringDecoder.Decode5( "eQ==" ) );
				}
				UpdateHealthBar();
			}
			return;
		}
		if( amount > 0 && aura != null && aura.IsActive( ModuleManager.ModuleKind.Mage ) )
		{
			// The Mage module cuts healing by PowerRate, capped at 1; with rate 0.25, a 40 hp heal
			// becomes 30.
			float rate = aura.GetModule( ModuleManager.ModuleKind.Mage ).PowerRate;
			rate = rate > 1f ? 1f : rate;
			amount = Mathf.RoundToInt( amount * ( 1f - rate ) );
		}
		// The card hooks may cancel the change, in which case only the bar is refreshed.
		amount = ApplyRecoveryModifiers( amount, skill, showText, hit, critical );
		if( amount == 0 )
		{
			if( valueText != null )
			{
				UpdateHealthBar();
			}
			return;
		}
		stats.Heal( amount );
		if( showText )
		{
			Color color = amount < 0 ? Palette.Red : Palette.Green;
			if( critical )
			{
				// Critical hits are shown in white, overriding the red or green colour.
				color = Palette.White;
			}
			if( emphasize )
			{
				jumper.Jump( color, 1.3f, StringDecoder.Decode5( "r5q0" ) + Mathf.Abs( amount ) );
			}
			else
			{
				jumper.Jump( color, 1f, Mathf.Abs( amount ).ToString() );
			}
		}
		if( valueText != null )
		{
			UpdateHealthBar();
		}
		// Reaching zero hp or less calls RenderAll on the modules.
		if( stats.GetHp() <= 0 && aura != null )
		{
			aura.RenderAll();
		}
	}

	public	UnitActor	GetOrCreateHandler( SkillSchool kind )
	{
		// One handler is cached per school in attributes. Schools without a case return null and
		// are not cached, so later calls look them up again.
		if( attributes.ContainsKey( kind ) )
		{
			return ( UnitActor )attributes[kind];
		}
		UnitActor handler = null;
		switch( kind )
		{
		case SkillSchool.Summon:
			handler = new SummonSkillHandler( this );
			break;
		case SkillSchool.Firearm:
			handler = new SupportAction( this );
			break;
		case SkillSchool.Staff:
			handler = new AttackSkill( this );
			break;
		case SkillSchool.Sword:
			handler = new BuffSkillHandler( this );
			break;
		case SkillSchool.Blade:
			handler = new AreaSkillHandler( this );
			break;
		case SkillSchool.Hidden:
			handler = new SupportSkillHandler( this );
			break;
		case SkillSchool.Spear:
			handler = new DamageShare( this );
			break;
		case SkillSchool.Ranged:
			handler = new RangedAttack( this );
			break;
		}
		if( handler != null )
		{
			attributes.Add( kind, handler );
		}
		return handler;
	}

	private	bool	MatchesSchool( Building link, SkillSchool kind )
	{
		// Links of exactly the same school match; for special schools, Summon and Universal links
		// also match.
		return link.Owner == kind || ItemFactory.IsSpecialSchool( kind ) && ( link.Owner == SkillSchool.Summon || link.Owner == SkillSchool.Universal );
	}

	public	void	StartCardEffect( BoardUnit target, ItemBase item )
	{
		// Only idle units start a card effect, and only for gear items.
		if( state == UnitState.Idle && item is GearItem )
		{
			AddOffset( -100 );
			isAttacking	= true;
			isMoving	= true;
			SetSlot( ( GearItem )item );
			SkillSchool kind = ( ( GearItem )item ).Kind;
			GetOrCreateHandler( kind );
			if( !attributes.ContainsKey( kind ) )
			{
				return;
			}
			activeEffect	= ( UnitActor )attributes[kind];
			state			= UnitState.Advancing;
			List<Building> links = stats.GetPrimaryLinks();
			Building chosen = null;
			// In this mode the matching link with full progress and the highest BaseRate is
			// chosen; ties keep the earliest link, and links with a BaseRate of zero or less are
			// never chosen. Otherwise the first matching link with full progress is chosen.
			if( keepObjects )
			{
				int best = 0;
				foreach( Building link in links )
				{
					if( MatchesSchool( link, item.Kind ) && link.GetProgressPercent() >= 100 && link.BaseRate > best )
					{
						chosen	= link;
						best	= link.BaseRate;
					}
				}
			}
			else
			{
				foreach( Building link in links )
				{
					if( MatchesSchool( link, item.Kind ) && link.GetProgressPercent() >= 100 )
					{
						chosen = link;
						break;
					}
				}
			}
			if( chosen == null )
			{
				// Falls back to unitCache when no link is ready.
				chosen = unitCache;
			}
			activeEffect.Start( chosen, target );
		}
	}

	private	int	GetFlatReduction()
	{
		if( weapon != null )
		{
			// The weapon's duration is subtracted from each hit in ReduceDamage; without a weapon
			// there is no reduction.
			return weapon.GetDuration();
		}
		return 0;
	}

	public	int	ReduceDamage( int damage, bool ignoreArmor, AttackType type, BoardUnit attacker, Building skill )
	{
		// Zero or negative damage returns 0 without touching rage, weaken or reflection.
		if( damage <= 0 )
		{
			return 0;
		}
		// The defensive reduction only applies to hits from another unit, and only in mode 0.
		if( attacker != null && attacker != this && GetStats( false ).GetMode() == 0 )
		{
			// Triggers when a hit exceeds half of current hp, or with a RageStacks times 10
			// percent chance, which makes 10 or more stacks certain. For example, with def 100, no
			// weaken stacks and level 0, factor = 1 - 100/600, so 300 damage becomes 250.
			if( damage > GetStats( false ).GetHp() * 0.5f || RageStacks * 10 > UnityEngine.Random.Range( 0, 100 ) )
			{
				float def		= GetStats( false ).GetDef() * ( 1f + WeakenStacks * 0.25f );
				float factor	= 1f - def / ( def + 500f + 12 * stats.GetExperienceLevel() );
				damage = ( int )( damage * factor );
				WeakenStacks++;
				ShowOverlay( this, GetStats( false ).sex == 1 ? StringDecoder.Decode6( "" ) : StringDecoder.Decode6( "" ), 1.2f );
			}
			// The step is a tenth of current hp plus one; with 200 hp the step is 21, so a
			// 50-damage hit adds 2 rage stacks. Reflected hits add none.
			int step = ( int )( GetStats( false ).GetHp() * 0.1f ) + 1;
			if( type != AttackType.Reflected && damage > step )
			{
				RageStacks += damage / step;
			}
		}
		// The flat reduction may push damage below zero; the final clamp returns 0 in that case.
		damage -= GetFlatReduction();
		if( skill == null || !skill.IsActive )
		{
			// The MissingHealthBonus card lowers damage by missing hp times its ratio but never
			// below 30 percent of the hit. With 100 damage and a reduction of 80, the result is
			// 30, not 20.
			Building lastStand = FindCardFor( SkillKind.MissingHealthBonus );
			if( lastStand != null )
			{
				int reduction = ( int )( ( GetStats( false ).GetMaxHp() - GetStats( false ).GetHp() ) * lastStand.GetOutputBRatio( null ) );
				if( damage - reduction <= ( int )( damage * 0.3f ) )
				{
					damage = ( int )( damage * 0.3f );
				}
				else
				{
					damage -= reduction;
				}
			}
		}
		// -1 marks that nothing was reflected. The reflect chance is only non-zero with a Reflect
		// weapon, so weapon is present whenever OffsetX is read.
		int reflected = -1;
		if( GetReflectChance( type, ignoreArmor ) > UnityEngine.Random.Range( 0, 100 ) )
		{
			reflected = ( int )( damage * weapon.OffsetX );
			damage -= reflected;
		}
		if( attacker != null && reflected > 0 )
		{
			ShowBackdrop( this, StringDecoder.Decode6( "" ), 1.2f );
			// The reflected share is sent back as a Reflected hit, which has a zero reflect
			// chance, so it cannot bounce back again.
			attacker.ApplyDamage( this, reflected, HitType.Normal, AttackType.Reflected, null, false );
		}
		damage = ( int )( damage * ( 1f - zone.GetDefenseRatio() ) * ( 1f + zone.GetSpeedRatio() ) );
		damage = ( int )( damage * ( 1f - GetArmorRate( type, ignoreArmor ) ) );
		int agility	= attacker != null ? attacker.GetTotalAgility() : 0;
		int luck	= attacker != null ? attacker.GetTotalLuck() : 0;
		// The attacker's luck subtracts flat armor, and the result is floored at zero.
		float armor = stats.GetDefWithBuff() - luck;
		if( armor < 0f )
		{
			armor = 0f;
		}
		float multiplier;
		if( type == AttackType.Reflected )
		{
			// Reflected hits use buffed defense without the luck or agility adjustments.
			multiplier = 1f - stats.GetDefWithBuff() / ( stats.GetDefWithBuff() + 800f );
		}
		else if( agility > 0 )
		{
			// Each point of agility pierces one percent of armor, and 100 or more ignores all of
			// it. With armor 200, the multiplier is 1 - 200/1000 = 0.8; with agility 50 it is 1 -
			// 100/900, about 0.89.
			float pierce = 1f - agility / 100f;
			if( pierce < 0f )
			{
				pierce = 0f;
			}
			float effective = armor * pierce;
			multiplier = 1f - effective / ( effective + 800f );
		}
		else
		{
			multiplier = 1f - armor / ( armor + 800f );
		}
		// ApplyDamage passes its critical flag as ignoreArmor, so critical hits skip the armor
		// multiplier.
		damage = ( int )( damage * ( ignoreArmor ? 1f : multiplier ) );
		return damage >= 0 ? damage : 0;
	}

	public	void	SetCountdown( bool active )
	{
		IsCharging = active;
		CountdownText.gameObject.SetActive( active );
		CountdownText.text	= StringDecoder.Decode7( "" );
		// A charge lasts 30 activations; deactivating sets the ticks to zero.
		chargeTicks			= active ? 30 : 0;
		ResetState( true );
		// The HUD refocuses its selection only when the player's own unit starts charging.
		if( active && this == battle.GetPlayerUnit() )
		{
			battle.HudController.FocusSelected();
		}
	}

	public	int	ApplyDamage( BoardUnit attacker, int damage, HitType hit, AttackType type, Building skill, bool strongHit = false )
	{
		// A zero hit returns immediately, with no text, no modifiers and no attacker tracking.
		if( damage == 0 )
		{
			return 0;
		}
		if( IsCharging )
		{
			damage *= 3;
		}
		// During a pending attack, hits from attackers not on the LevelName side are reduced by
		// SpawnRate, and in hard mode every unit not on that side takes forced critical hits.
		if( battle.PendingAttack != null )
		{
			if( attacker != null && attacker.Side != battle.PendingAttack.LevelName && battle.PendingAttack.SpawnRate > 0f )
			{
				damage = ( int )( damage * ( 1f - battle.PendingAttack.SpawnRate ) );
			}
			if( battle.PendingAttack.IsHardMode && Side != battle.PendingAttack.LevelName )
			{
				hit = HitType.Critical;
			}
		}
		bool criticalHit = hit == HitType.Critical;
		IsCritical = criticalHit;
		bool applyAfter = true;
		switch( type )
		{
		case AttackType.Melee:
		case AttackType.Ranged:
		case AttackType.Splash:
			// For direct, non-splash hits, the attacker's Healer module recoils. Unless the
			// attacker's slot is a Sword, the attacker's total defense acts as a percent chance to
			// add half its attack and emphasize the damage text.
			if( type != AttackType.Splash && attacker != null )
			{
				if( attacker.aura.IsActive( ModuleManager.ModuleKind.Healer ) )
				{
					( ( RecoilEffect )attacker.aura.GetModule( ModuleManager.ModuleKind.Healer ) ).ApplyRecoil();
				}
				if( attacker.GetSlot() == null || attacker.GetSlot().Kind != SkillSchool.Sword )
				{
					if( attacker.GetTotalDefense() > UnityEngine.Random.Range( 0, 100 ) )
					{
						damage += ( int )( attacker.GetTotalAttack() * 0.5f );
						strongHit = true;
					}
				}
			}
			if( attacker != null )
			{
				// The attacker's Guard PowerRate adds a share of its attack; then its zone attack
				// ratio and its own damage card hooks apply, in that order.
				damage += ( int )( attacker.GetTotalAttack() * attacker.aura.GetModule( ModuleManager.ModuleKind.Guard ).PowerRate );
				damage = ( int )( damage * ( 1f + attacker.zone.GetAttackRatio() ) );
				damage = attacker.ApplyDamageModifiers( this, damage, hit, type, skill );
			}
			// This unit's Guard ChanceRate raises every hit it takes.
			damage = ( int )( damage * ( 1f + aura.GetModule( ModuleManager.ModuleKind.Guard ).ChanceRate ) );
			if( skill != null && ( type == AttackType.Melee || type == AttackType.Splash ) && attacker != null )
			{
				float scale = 1f;
				// A Blade slot scales the skill bonuses for splash hits by its OffsetX; all other
				// hits use a scale of 1.
				if( attacker.GetSlot() != null && attacker.GetSlot().Kind == SkillSchool.Blade && type == AttackType.Splash )
				{
					scale = attacker.GetSlot().OffsetX;
				}
				switch( skill.Visuals )
				{
				case SkillKind.ChargeStrike:
					if( skill.ResourceA < skill.GetOutputI( null ) )
					{
						damage += ( int )( attacker.GetTotalAttack() * skill.GetOutputARatio( null ) * scale );
						criticalHit = true;
					}
					break;
				case SkillKind.PowerStrike:
					damage += ( int )( attacker.GetStats( false ).GetAtkWithBuff() * skill.GetOutputARatio( null ) * scale );
					break;
				case SkillKind.TimedStrike:
					damage += ( int )( ( attacker.GetStats( false ).GetAtkWithBuff() * skill.GetOutputARatio( null ) * ( battle.Round % 10 ) + skill.GetOutputF( null ) ) * scale );
					if( battle.Round % 2 == 0 && skill.ResourceA < skill.GetOutputI( null ) )
					{
						criticalHit = true;
					}
					break;
				case SkillKind.CombinedStrike:
					damage += ( int )( ( attacker.GetTotalAttack() + GetStats( false ).GetAtkWithBuff() ) * skill.GetOutputARatio( null ) );
					break;
				case SkillKind.Multiplier:
					damage = ( int )( damage * skill.GetOutputARatio( null ) * scale );
					break;
				case SkillKind.ExecuteStrike:
					if( skill.ResourceA == 0 )
					{
						// With no ResourceA, this variant adds Healer stacks to the target and
						// deals no extra damage.
						aura.GetModule( ModuleManager.ModuleKind.Healer ).AddStacks( skill.GetOutputF( null ) );
					}
					else
					{
						damage += ( int )( ( attacker.GetStats( false ).GetMaxHp() - attacker.GetStats( false ).GetHp() ) * skill.GetOutputARatio( null ) * scale );
					}
					break;
				case SkillKind.FlatStrike:
					if( skill.ResourceA == 0 )
					{
						damage += ( int )( skill.GetOutputF( null ) * scale );
					}
					break;
				}
			}
			if( !aura.GetModule( ModuleManager.ModuleKind.Rogue ).IsEmpty() )
			{
				damage = ( int )( damage * ( 1f + aura.GetModule( ModuleManager.ModuleKind.Rogue ).PowerRate ) );
			}
			// The incoming hooks may evade or absorb the hit; a zero result still goes through
			// ChangeHealth so the marker and bar refresh.
			damage = ApplyIncomingModifiers( attacker, damage, hit, type, skill );
			if( damage == 0 )
			{
				ChangeHealth( -damage, attacker, skill, true, hit, criticalHit, false );
				return 0;
			}
			if( attacker != null )
			{
				LastAttacker		= attacker;
				LastAttackSource	= attacker.GetTile();
			}
			break;
		case AttackType.Reflected:
			// Reflected hits are reduced and applied here, and applyAfter stops them from being
			// applied a second time below.
			applyAfter = false;
			damage = ReduceDamage( damage, criticalHit, type, attacker, skill );
			ChangeHealth( -damage, attacker, skill, true, hit, criticalHit, false );
			break;
		}
		if( applyAfter )
		{
			if( hit == HitType.Normal || hit == HitType.Critical )
			{
				damage = ReduceDamage( damage, criticalHit, type, attacker, skill );
				ChangeHealth( -damage, attacker, skill, true, hit, criticalHit, strongHit );
			}
			else if( hit == HitType.Blocked )
			{
				// Blocked hits return 2 without any health change or post-hit effects. Hit types
				// other than Normal, Critical and Blocked skip the health change but still reach
				// the effects below with the unreduced damage.
				return 2;
			}
		}
		if( damage > 0 )
		{
			// LifeLink checks every other unit on the board, whatever its side, and heals it by
			// the damage times its ratio, with its D output as the percent chance; this only
			// happens for skill hits whose skill is not active.
			if( skill != null && !skill.IsActive )
			{
				foreach( BoardUnit unit in battle.Units )
				{
					if( unit != this )
					{
						Building link = unit.FindCardFor( SkillKind.LifeLink );
						if( link != null && UnityEngine.Random.Range( 0, 100 ) < link.GetOutputD( null ) )
						{
							unit.ChangeHealth( ( int )( damage * link.GetOutputARatio( null ) ), null, null, true, HitType.Normal, false, false );
						}
					}
				}
			}
			if( attacker != null && attacker.GetStats( false ) != null )
			{
				// An attacker slot with a crit chance, other than a Staff, heals the attacker by a
				// share of the damage dealt.
				if( attacker.GetSlot() != null && attacker.GetSlot().GetCritChance() > 0 && attacker.GetSlot().Kind != SkillSchool.Staff )
				{
					attacker.ChangeHealth( ( int )( damage * attacker.GetSlot().GetCritChanceRatio() ), null, null, true, HitType.Normal, false, false );
				}
				// The return values of both hooks are discarded; only their side effects matter
				// here.
				attacker.ApplyOnHitModifiers( this, damage, hit, type, skill );
				ApplyDefenseModifiers( attacker, damage, hit, type, skill );
			}
		}
		return damage;
	}

	public	int	GetDelayedHeal()
	{
		// A Regen weapon that is not selected gives 70 percent of its weight, for example 7 for a
		// weight of 10, and gives 0 in hard mode.
		if( weapon != null && !weapon.IsSelected && weapon.Kind == SkillSchool.Regen )
		{
			if( battle.PendingAttack != null && battle.PendingAttack.IsHardMode )
			{
				return 0;
			}
			return ( int )( weapon.GetWeight() * 0.7f );
		}
		return 0;
	}

	public	int	GetExtraHealing( AttackType type, bool critical )
	{
		if( type == AttackType.Reflected )
		{
			return 0;
		}
		// The full weight of an unselected Regen weapon is added to this unit's dodge score in
		// RollEvade.
		if( weapon != null && !weapon.IsSelected && weapon.Kind == SkillSchool.Regen )
		{
			if( battle.PendingAttack != null && battle.PendingAttack.IsHardMode )
			{
				return 0;
			}
			return weapon.GetWeight();
		}
		return 0;
	}

	private	float	GetArmorRate( AttackType type, bool critical )
	{
		// An unselected Shield weapon removes OffsetX as a fraction of each hit in ReduceDamage,
		// and nothing in hard mode.
		if( weapon != null && !weapon.IsSelected && weapon.Kind == SkillSchool.Shield )
		{
			if( battle.PendingAttack != null && battle.PendingAttack.IsHardMode )
			{
				return 0f;
			}
			return weapon.OffsetX;
		}
		return 0f;
	}

	private	int	GetReflectChance( AttackType type, bool critical )
	{
		if( type == AttackType.Reflected )
		{
			return 0;
		}
		// Only melee hits can be reflected; the weapon's weight is the percent chance.
		if( type == AttackType.Melee && weapon != null && !weapon.IsSelected && weapon.Kind == SkillSchool.Reflect )
		{
			if( battle.PendingAttack != null && battle.PendingAttack.IsHardMode )
			{
				return 0;
			}
			return weapon.GetWeight();
		}
		return 0;
	}

	/// <summary>
	/// Used as the attacker's hit score in RollEvade: buffed TM minus the Fire module bonus, plus
	/// the slot's max hp when a slot is set.
	/// </summary>
	public	int	GetEvasionScore()
	{
		if( GetSlot() == null )
		{
			return GetStats( false ).GetTmWithBuff() - aura.GetModule( ModuleManager.ModuleKind.Fire ).GetBonus();
		}
		return GetStats( false ).GetTmWithBuff() - aura.GetModule( ModuleManager.ModuleKind.Fire ).GetBonus() + GetSlot().GetMaxHp();
	}

	public	int	RollEvade( BoardUnit attacker, int damage, int extraDodge, HitType hit, AttackType type, Building skill )
	{
		// Splash and reflected hits can never be evaded.
		if( type == AttackType.Melee || type == AttackType.Ranged )
		{
			int falloff = 0;
			if( attacker.GetSlot() != null && attacker.GetSlot().Kind == SkillSchool.Ranged )
			{
				// A Ranged slot loses accuracy with the distance between home positions, scaled by
				// MaxDuration / 100 and capped at the slot's duration.
				float rate = attacker.GetSlot().GetMaxDuration() / 100f;
				falloff = ( int )( Vector2.Distance( GetHomePosition(), attacker.GetHomePosition() ) * rate );
				if( falloff > attacker.GetSlot().GetDuration() )
				{
					falloff = attacker.GetSlot().GetDuration();
				}
			}
			float hitScore		= attacker.GetEvasionScore() + ( skill != null ? skill.GetOutputJ( null ) : 0 ) + attacker.zone.GetMagicBonusClamped() - falloff;
			float dodgeScore	= GetStats( false ).GetHitWithBuff() + zone.GetHealthBonusClamped() + extraDodge + GetExtraHealing( type, hit == HitType.Critical );
			// Scores below -100 are raised to -98, which keeps the numerator of the hit chance
			// positive.
			if( hitScore < -100f )
			{
				hitScore = -98f;
			}
			// The hit chance in percent is (hit + 100) / (dodge + 100) * 50. Equal scores give 50,
			// and hit 150 against dodge 50 gives 83; the hit misses when the chance is below a
			// roll from 0 to 99.
			if( ( int )( ( hitScore + 100f ) / ( dodgeScore + 100f ) * 50f ) < UnityEngine.Random.Range( 0, 100 ) )
			{
				attacker.jumper.Jump( Palette.Yellow, 1f, StringDecoder.Decode8( "b5yq5Ye75Lit" ) );
				return 0;
			}
		}
		return damage;
	}

	public	int	ApplyIncomingModifiers( BoardUnit attacker, int damage, HitType hit, AttackType type, Building skill )
	{
		// Charging units and active skills skip every card check and only roll evasion.
		if( IsCharging )
		{
			return RollEvade( attacker, damage, 0, hit, type, skill );
		}
		bool hasCheck = false;
		if( skill != null && skill.IsActive )
		{
			return RollEvade( attacker, damage, 0, hit, type, skill );
		}
		bool triggered = false;
		// Each TargetCheckEffect card receives the previous card's result; if the final result is
		// true, both cards apply their buff and the hit is fully absorbed.
		if( frontCard is TargetCheckEffect )
		{
			hasCheck	= true;
			triggered	= ( ( TargetCheckEffect )frontCard ).ShouldTrigger( attacker, damage, hit, type, skill, triggered );
		}
		if( backCard is TargetCheckEffect )
		{
			hasCheck	= true;
			triggered	= ( ( TargetCheckEffect )backCard ).ShouldTrigger( attacker, damage, hit, type, skill, triggered );
		}
		if( triggered )
		{
			if( frontCard is TargetCheckEffect )
			{
				( ( TargetCheckEffect )frontCard ).ApplyBuffOnStart( attacker, triggered );
			}
			if( backCard is TargetCheckEffect )
			{
				( ( TargetCheckEffect )backCard ).ApplyBuffOnStart( attacker, triggered );
			}
			return 0;
		}
		// Having any TargetCheckEffect card replaces the evasion roll entirely.
		if( !hasCheck && RollEvade( attacker, damage, 0, hit, type, skill ) == 0 )
		{
			return 0;
		}
		// Both cards start from the same original damage and the smaller result wins; for example,
		// 80 from the front and 100 from the back gives 80.
		int front = damage;
		if( frontCard is DamageModifierEffect )
		{
			front = ( ( DamageModifierEffect )frontCard ).ModifyIncomingDamage( attacker, damage, hit, type, skill );
		}
		else if( frontCard is TurnParityEffect )
		{
			front = ( ( TurnParityEffect )frontCard ).ReduceOnEvenTurns( attacker, damage, hit, type, skill );
		}
		int back = damage;
		if( backCard is DamageModifierEffect )
		{
			back = ( ( DamageModifierEffect )backCard ).ModifyIncomingDamage( attacker, damage, hit, type, skill );
		}
		else if( backCard is TurnParityEffect )
		{
			back = ( ( TurnParityEffect )backCard ).ReduceOnEvenTurns( attacker, damage, hit, type, skill );
		}
		return Mathf.Min( front, back );
	}

	/// <summary>
	/// Unlike the incoming hooks, the two cards are chained, so the back card receives the front
	/// card's result.
	/// </summary>
	public	int	ApplyDefenseModifiers( BoardUnit attacker, int damage, HitType hit, AttackType type, Building skill )
	{
		if( IsCharging )
		{
			return damage;
		}
		if( skill != null && skill.IsActive )
		{
			return damage;
		}
		if( frontCard != null )
		{
			if( frontCard is CombatActionEffect )
			{
				damage = ( ( CombatActionEffect )frontCard ).ApplyRandomAction( attacker, damage, hit, type, skill );
			}
			else if( frontCard is TurnParityEffect )
			{
				damage = ( ( TurnParityEffect )frontCard ).ApplyOnTurnStart( attacker, damage, hit, type, skill );
			}
		}
		if( backCard != null )
		{
			if( backCard is CombatActionEffect )
			{
				damage = ( ( CombatActionEffect )backCard ).ApplyRandomAction( attacker, damage, hit, type, skill );
			}
			else if( backCard is TurnParityEffect )
			{
				damage = ( ( TurnParityEffect )backCard ).ApplyOnTurnStart( attacker, damage, hit, type, skill );
			}
		}
		return damage;
	}

	/// <summary>
	/// Runs on the attacker's side to raise outgoing damage, with the two cards chained front then
	/// back.
	/// </summary>
	public	int	ApplyDamageModifiers( BoardUnit target, int damage, HitType hit, AttackType type, Building skill )
	{
		if( IsCharging )
		{
			return damage;
		}
		if( skill != null && skill.IsActive )
		{
			return damage;
		}
		if( frontCard is StatModifierEffect )
		{
			damage = ( ( StatModifierEffect )frontCard ).ModifyStats( target, damage, hit, type, skill );
		}
		else if( frontCard is TurnParityEffect )
		{
			damage = ( ( TurnParityEffect )frontCard ).BoostOnOddTurns( target, damage, hit, type, skill );
		}
		if( backCard is StatModifierEffect )
		{
			damage = ( ( StatModifierEffect )backCard ).ModifyStats( target, damage, hit, type, skill );
		}
		else if( backCard is TurnParityEffect )
		{
			damage = ( ( TurnParityEffect )backCard ).BoostOnOddTurns( target, damage, hit, type, skill );
		}
		return damage;
	}

	/// <summary>
	/// Runs on the attacker after a hit lands, with the two cards chained; ApplyDamage ignores the
	/// returned value.
	/// </summary>
	public	int	ApplyOnHitModifiers( BoardUnit target, int damage, HitType hit, AttackType type, Building skill )
	{
		if( IsCharging )
		{
			return damage;
		}
		if( skill != null && skill.IsActive )
		{
			return damage;
		}
		if( frontCard != null )
		{
			if( frontCard is StatModifierEffect )
			{
				damage = ( ( StatModifierEffect )frontCard ).ApplyTriggeredEffect( target, damage, hit, type, skill );
			}
			else if( frontCard is TurnParityEffect )
			{
				damage = ( ( TurnParityEffect )frontCard ).ApplyOnTurnEnd( target, damage, hit, type, skill );
			}
		}
		if( backCard != null )
		{
			if( backCard is StatModifierEffect )
			{
				damage = ( ( StatModifierEffect )backCard ).ApplyTriggeredEffect( target, damage, hit, type, skill );
			}
			else if( backCard is TurnParityEffect )
			{
				damage = ( ( TurnParityEffect )backCard ).ApplyOnTurnEnd( target, damage, hit, type, skill );
			}
		}
		return damage;
	}

	/// <summary>
	/// Both cards start from the original amount and the larger result wins. For damage, which is
	/// negative, this keeps the smaller loss; for example, -50 and -30 give -30.
	/// </summary>
	public	int	ApplyRecoveryModifiers( int amount, Building skill, bool showText = true, HitType hit = HitType.Normal, bool critical = false )
	{
		if( IsCharging )
		{
			return amount;
		}
		if( skill != null && skill.IsActive )
		{
			return amount;
		}
		int front = amount;
		if( frontCard != null )
		{
			if( frontCard is DamageReflectEffect )
			{
				front = ( ( DamageReflectEffect )frontCard ).ProcessHealthChange( amount, showText, hit, critical );
			}
			else if( frontCard is TurnParityEffect )
			{
				front = ( ( TurnParityEffect )frontCard ).OnHealthLoss( amount, showText, hit, critical );
			}
		}
		int back = amount;
		if( backCard != null )
		{
			if( backCard is DamageReflectEffect )
			{
				back = ( ( DamageReflectEffect )backCard ).ProcessHealthChange( amount, showText, hit, critical );
			}
			else if( backCard is TurnParityEffect )
			{
				back = ( ( TurnParityEffect )backCard ).OnHealthLoss( amount, showText, hit, critical );
			}
		}
		return Mathf.Max( front, back );
	}

	private	void	OnLeftButtonClick()
	{
		NativeAudio.GetInstance().PlayCue( StringDecoder.Decode9( "" ), null );
		// The active check makes a click on an already hidden button do nothing, so the unit is
		// confirmed only once.
		if( leftButton.gameObject.activeSelf )
		{
			leftButton.gameObject.SetActive( false );
			battle.HudController.OnUnitConfirmed( this );
		}
	}

	private	void	OnRightButtonClick()
	{
		NativeAudio.GetInstance().PlayCue( StringDecoder.Decode10( "bHV0dG9u" ), null );
		if( rightButton.gameObject.activeSelf )
		{
			rightButton.gameObject.SetActive( false );
			battle.HudController.OnUnitConfirmed( this );
			// Unlike the left button, confirming here also resets the unit's state, passing false.
			ResetState( false );
		}
	}
}
