/*
 * Shows the current team's members as cards, split between a reserve area of at most three cards
 * and a bench, and lets the player move cards, heal members with the team's gems and confirm.
 * OnPanelEvent opens the panel and stores the entry kind and its parameter. RebuildSlots then
 * creates or refreshes the cards, and teamCardDic maps each Combatant to its card so the heal
 * handlers can update its slider. Confirming dispatches Code4 with the stored parameter, and
 * healed members are queued with SaveManager2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Core.Utils;
using System;

public class FormationPanel : PanelBase
{
	public Transform reserveSlots;
	public Transform benchRoot;
	public Transform partyInfoRoot;

	public Button healButton,actionButton,closeButton,returnButton;

	/// <summary>
	/// Keyed by Combatant with its card GameObject as the value; filled by RegisterSlot and cleared
	/// only when RebuildSlots recreates all cards.
	/// </summary>
	private Hashtable teamCardDic=new Hashtable();

	/// <summary>
	/// Parameter received with a Code1, Code2 or Code3 entry, passed on unchanged when Code4 is
	/// dispatched.
	/// </summary>
	object paramsObj;

	/// <summary>
	/// Entry kind from the latest Code1, Code2, Code3 or Code52 event; after Code3, confirming also
	/// requires that at most one reserve card remains.
	/// </summary>
	EventBus.EventKind lastEntryType;

	void Awake(){
		healButton.onClick.AddListener(() => {
			NativeAudio.GetInstance().PlayCue("DtTypeButton", null);
			if(AppConfig.IsFirstLaunch){
				game.DialogPanel.ShowDialog("还不能切换队伍噢亲!", true);
				return;
			}
			if(DoublingGamble.IsPlaying){
				game.DialogPanel.ShowDialog("功能暂未开放!", true);
				return;
			}
			if(!AppConfig.IsMusicEnabled){
				game.DialogPanel.ShowDialog("功能暂未开放!", true);
				return;
			}
			Team _team=game.GetCurrentTeam();
			if (_team.GetGems() <= 0) {
				game.DialogPanel.ShowPrompt(null, "饼干有限，无法恢复", true);
				return;
			}
			// Counts gems spent, not HP restored, and this is the number the final prompt reports.
			int totalDeltHealth=0;
			for(int i=0;i<_team.GetActiveMembers().Count;i++){
				Combatant _role=_team.GetActiveMembers()[i];
				int delthealth=_role.GetMaxHp()-_role.GetHp();
				if(delthealth>0){
					// Cost is one gem per 5 missing HP, rounded up: 12 missing gives 12/5 = 2,
					// plus 1 for the remainder of 2, so 3 gems that heal 15.
					int demandNum=delthealth/5;
					int restufNum=delthealth%5;
					int reqiredBiscuit=0;
					if(restufNum>0){
						reqiredBiscuit=1;
					}
					int num=demandNum+reqiredBiscuit;

					Team _myteam=game.GetCurrentTeam();
					// 无饼干
					if(_myteam.GetGems()<=0){
						// Running out of gems stops the whole loop, so later members stay
						// unhealed.
						break;
					}
					else if(_myteam.GetGems()<num){
						// With fewer gems than needed, all remaining gems are spent: 2 gems
						// against 12 missing HP heal 10.
						num=_myteam.GetGems();
					}
					totalDeltHealth+=num;
					_myteam.AddGems(-num);
					_role.Heal(num*5);
					// The card lookup below requires RebuildSlots to have registered a card for
					// every active member.
					SaveManager2.GetInstance().pendingSaveItems.Add(_role);
					(teamCardDic[_role] as GameObject).transform.Find("HpSlider").GetComponent<Slider>().value=_role.GetHpRatio();
				}
			}
			game.DialogPanel.ShowPrompt(null, "已使用"+totalDeltHealth+"个提拉米苏为全队恢复血量"
				, true);
		});

		//queding
		actionButton.onClick.AddListener(() => {
			NativeAudio.GetInstance().PlayCue(StringDecoder.oox("/HV0dG9u"), null);
			// When the label matches this value, the button acts as close: it saves everything and
			// hides without dispatching.
			if(actionButton.GetComponentInChildren<Text>().text==StringDecoder.oox("e4Wz6Zet")){
				SaveManager2.GetInstance().SaveAll();
				this.gameObject.SetActive(false);
				return;
			}
			if(AppConfig.IsFirstLaunch){
				// During first launch, a locked member with no HP left blocks confirming.
				foreach(Combatant ss in game.GetCurrentTeam().GetActiveMembers()){
					if(ss.isLocked && ss.GetHp()<=0){
						game.DialogPanel.ShowPrompt(null, StringDecoder.oox("eZSf5ZG95Li6MOS4jeiDveWGjeasoeWHuuaImA=="), true);
						return;
					}
				}
			}
			// After a Code3 entry, more than one reserve card blocks confirming; every entry needs
			// at least one reserve card.
			if(lastEntryType == EventBus.EventKind.Code3){
				if(reserveSlots.childCount>1)
				{
					game.DialogPanel.ShowPrompt(null,"请等待侧翼单位离场后开始本周战斗！"
						, true);
					return;
				}
			}
			if(reserveSlots.childCount==0){
				game.DialogPanel.ShowPrompt(null, StringDecoder.oox("doez5bCRMeS6uuWHuuaImA=="), true);
				return;
			}
			// Hands the parameter stored by OnPanelEvent to whatever handles Code4.
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4,paramsObj);

			this.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// The base OnDisable runs only when the label matches the compared value; otherwise the base
	/// disable handling is skipped.
	/// </summary>
	protected new void OnDisable(){
		if(actionButton.GetComponentInChildren<Text>().text==StringDecoder.ooq("44Wz6Zet")){
			base.OnDisable();
		}
	}

	public override void OnPanelEvent (EventBus.EventKind lastType,object P)
	{
		switch(lastType){
		case EventBus.EventKind.Code1:
		case EventBus.EventKind.Code2:
		case EventBus.EventKind.Code3:
			// These three entries reset the label, store P and rebuild, so each reopening reflects
			// the current team.
			lastEntryType = lastType;
			partyInfoRoot.gameObject.SetActive(false);
			actionButton.GetComponentInChildren<Text>().text=StringDecoder.oor("3ryA5aeL");
			paramsObj=P;
			this.gameObject.SetActive(true);
			RebuildSlots();
			healButton.gameObject.SetActive(true);
			break;
		case EventBus.EventKind.Code52:
			lastEntryType = lastType;
			// Code52 opens the panel only if it is hidden; an already open panel keeps its cards,
			// label and stored parameter.
			if(!this.gameObject.activeSelf){
				partyInfoRoot.gameObject.SetActive(false);
				this.gameObject.SetActive(true);
				RebuildSlots();
				actionButton.GetComponentInChildren<Text>().text=StringDecoder.oor("3oWz6Zet");
				healButton.gameObject.SetActive(true);
			}
			break;
		case EventBus.EventKind.Code59:
			// Marks the cards as stale, so the next RebuildSlots destroys and recreates them
			// instead of refreshing them.
			shouldReload=true;
			break;
		}
	}


	/// <summary>
	/// Starts true so that the first RebuildSlots builds the cards.
	/// </summary>
	bool shouldReload=true;
	// Update is called once per frame
	void Update () {

	}

	public void RebuildSlots()
	{
		Team _team = game.GetCurrentTeam();

		// Without a pending reload, only existing cards are refreshed, and members added since
		// then get no card.
		if (shouldReload) {
			GameUtils.DestroyAllChildren(reserveSlots);
			GameUtils.DestroyAllChildren(benchRoot);
			teamCardDic.Clear ();
			shouldReload = false;
		} else {
			foreach (object i in teamCardDic.Keys) {
				RefreshUnitCard ((GameObject)teamCardDic [i], (Combatant)i);
			}
			return;
		}

		for (int i = 0; i < _team.GetActiveMembers().Count; i++) {
			Combatant info = _team.GetActiveMembers() [i];
			GameObject card =  ResourceCache.GetInstance().SpawnPrefab ("");
			// Locked members fill the reserve up to 3; surplus locked members are unlocked and
			// benched, which changes the Combatant's own state.
			if (info.isLocked && reserveSlots.childCount < 3) {
				card.transform.SetParent (reserveSlots);
				card.transform.Find ("RestButtonTapImage").GetComponentInChildren<Text> ().text = StringDecoder.oos ("oZif5LyN");
			} else {
				info.isLocked = false;
				card.transform.SetParent (benchRoot);
				card.transform.Find ("RestButtonTapImage").GetComponentInChildren<Text> ().text = StringDecoder.oos ("rYe65oiY");
			}
			RefreshUnitCard (card, _team.GetActiveMembers() [i]);
			// Captured per iteration so that each card's handlers act on its own member.
			Combatant temp=_team.GetActiveMembers()[i];
			card.transform.Find("RestButtonTapImage").GetComponent<Button>().onClick.AddListener(()=>{
				NativeAudio.GetInstance().PlayCue(StringDecoder.oon("QXV0dG9u"), null);
				changePalce(card.transform,temp);
				SaveManager2.GetInstance().IsDirty=true;
			});
			card.GetComponent<Button>().onClick.AddListener(()=>{
				NativeAudio.GetInstance().PlayCue("", null);
				EventBus.GetInstance().Dispatch(EventBus.EventKind.Code56,temp);
			});
			RegisterSlot(card, temp);
		}
	}

	/// <summary>
	/// 交换位置
	/// </summary>
	/// <param name="g">调用者</param>
	/// <param name="r">被换的角色对象</param>
	private void changePalce(Transform g, Combatant r)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.oot("QXV0dG9u"), null);
		Team _team = game.GetCurrentTeam();
		// Keeps the parent and isLocked in step: moving from bench to reserve sets isLocked and
		// moving back clears it, while a full reserve of 3 rejects the move.
		if (g.parent == benchRoot) {
			if (reserveSlots.childCount == 3) {
				game.DialogPanel.ShowDialog ("", true);
				return;
			}
			r.isLocked = true;
			g.SetParent (reserveSlots);
			(g.Find (StringDecoder.oot ("YXV0dG9u")).GetComponentInChildren<Text> ()).text = StringDecoder.oot ("ypif5LyN");
		} else {
			g.SetParent (benchRoot);
			r.isLocked = false;
			(g.Find (StringDecoder.oot ("YXV0dG9u")).GetComponentInChildren<Text> ()).text = StringDecoder.oot ("xoe65oiY");
		}
	}

	public void RefreshUnitCard(GameObject card,Combatant info){
		// Reset because SetParent keeps world scale, which can leave a local scale other than one.
		card.transform.localScale = Vector3.one;
		//角色平面头像
		card.transform.Find ("StatueImage").GetComponent<Image> ().sprite = ResourceCache.GetInstance ().GetSprite (info.imgName);
		card.transform.Find ("RoleNameText").GetComponent<Text> ().text = AppConfig.NormalizeKey (info.name);
		// Float division keeps the ratio fractional, so 30 of 40 HP gives 0.75 rather than 0.
		card.transform.Find (StringDecoder.oou ("UlA=")).GetComponent<Slider> ().value = (float)info.GetHp() / (float)info.GetMaxHp();
	}

	public void RegisterSlot(GameObject card,Combatant r){
		// A repeated Combatant keeps its first card, but a click listener is still added to the
		// card passed in.
		if(!teamCardDic.Contains(r)){
			teamCardDic.Add(r,card);
		}
		card.transform.Find ("CardHead").GetComponent<Button> ().onClick.AddListener (() => {
			if(AppConfig.IsFirstLaunch){
				game.DialogPanel.ShowDialog("该功能暂不开放", true);
				return;
			}
			if(DoublingGamble.IsPlaying){
				game.DialogPanel.ShowDialog("特训功能正在猛烈研发中，敬请期待", true);
				return;
			}
			if(!AppConfig.IsMusicEnabled){
				game.DialogPanel.ShowDialog("支援角色无法特训", true);
				return;
			}
			int totalDeltHealth=r.GetMaxHp()-r.GetHp();
			// Uses the same gem cost as the heal button, but only when more than 1 HP is missing:
			// 7 missing costs 2 gems and heals by 10.
			if(totalDeltHealth>1){
				int demandNum=totalDeltHealth/5;
				int restufNum=totalDeltHealth%5;
				int reqiredBiscuit=0;
				if(restufNum>0){
					reqiredBiscuit=1;
				}
				int num=demandNum+reqiredBiscuit;
				Team _myteam=game.GetCurrentTeam();
				// 无饼干
				if(_myteam.GetGems()<=0){
					game.DialogPanel.ShowPrompt(null, "饼干不足", true);
					return;
				}
				else if(_myteam.GetGems()<num){
					num=_myteam.GetGems();
				}
				_myteam.AddGems(-num);
				r.Heal(num*5);
				SaveManager2.GetInstance().pendingSaveItems.Add(r);

				game.DialogPanel.ShowPrompt(null, "该角色已恢复"+num+"点血量"
					, true);
				card.transform.Find("HpSlider").GetComponent<Slider>().value=(float)r.GetHp()/(float)r.GetMaxHp();
			}
			}
			);
	}
}
