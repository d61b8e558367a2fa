/*
 * Runs one scripted tutorial step on a BattleView by freezing the screen, sealing the current city
 * and walking a guide panel through a small counter. TryStart finds the panel under the active
 * slot and queues an intro dialog. Closing that dialog runs OnIntroClosed, which begins the wait
 * step, reveals the first hint and moves step from 0 to 1. AdvanceTutorial acts only at step 1,
 * and TryFinish lifts the seal and the freeze and then starts the collect routine.
 */
using DG.Tweening;
using UnityEngine;

public class GuideStep : GuideStepBase
{
	/// <summary>
	/// The base constructor fills the base class's own private fields, so this class must set its
	/// own copies here.
	/// </summary>
	public GuideStep(BattleView view) : base(view)
	{
		this.view = view;
		this.screen = view.Profile;
	}

	public override void OnEnterStep(Card card)
	{
		this.screen.IsFrozen = true;
		card.AddChoiceGroup(new string[]
		{
			StringDecoder.DecodeGuideChoice("DF/om4c=")
		});
	}

	public override bool TryStart(Card card)
	{
		this.screen.GetCurrentCity().isSealed = true;
		// guidePanel is only set here, so AdvanceTutorial, OnCardChanged and OnIntroClosed must
		// not run before TryStart.
		this.guidePanel = this.view.ActiveSlot.Find(StringDecoder.DecodeGuideStart("yGM="));
		this.view.Dialogue.AddDialogEvent(StringDecoder.DecodeGuideStart(""), StringDecoder.DecodeGuideStart(""), new DialogueCallback(this.OnIntroClosed));
		this.view.Dialogue.RefreshBoard();
		return false;
	}

	public override void AdvanceTutorial()
	{
		if (this.step == 1)
		{
			this.guidePanel.Find(StringDecoder.DecodeGuideAdvance("jmMx")).gameObject.SetActive(false);
			// If no slot's name matches, target stays null and the spawn below receives null.
			ItemSlot target = null;
			foreach (ItemSlot slot in this.view.Slots)
			{
				if (slot.gameObject.name == StringDecoder.DecodeGuideAdvance(""))
				{
					target = slot;
					break;
				}
			}
			this.guidePanel.Find(StringDecoder.DecodeGuideAdvance("jmMy")).gameObject.SetActive(true);
			this.view.Menus[2].TrySpawnItem(true, true, target, 0, -1, null);
			// Incrementing past 1 makes later AdvanceTutorial calls do nothing.
			this.step++;
		}
	}

	public override void OnCardPlayed(BoardUnit card)
	{
	}

	public override void OnTurnEnd(bool force = false)
	{
	}

	public override void OnCardChanged(BoardUnit card)
	{
		// Only units other than the player unit swap the two hint children.
		if (card != this.view.GetPlayerUnit())
		{
			this.guidePanel.Find(StringDecoder.DecodeGuideChange("P2My")).gameObject.SetActive(false);
			this.guidePanel.Find(StringDecoder.DecodeGuideChange("P2Mz")).gameObject.SetActive(true);
		}
	}

	public override bool TryFinish()
	{
		this.screen.GetCurrentCity().isSealed = false;
		this.screen.IsFrozen = false;
		this.screen.StartCollectRoutine();
		return false;
	}

	public override bool CanSkip()
	{
		return false;
	}

	private void OnIntroClosed()
	{
		this.view.BeginWaitStep();
		this.guidePanel.Find(StringDecoder.DecodeGuideClose("dmMx")).gameObject.SetActive(true);
		this.step++;
	}

	private BattleView view;

	private GameScreen screen;

	private Backpack backpack;

	private Transform guidePanel;

	private int step;

	private bool isFirst = true;
}
