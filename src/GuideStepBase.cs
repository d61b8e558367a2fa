/*
 * Gives the default tutorial-step behaviour that subclasses override. It freezes the screen and
 * seals the current city, looks up a guide panel under the active slot, and advances a private
 * step counter. The intro dialog's callback moves step from 0 to 1, and AdvanceTutorial then
 * handles only that state. TryFinish reverses the seal and the freeze and starts the collect
 * routine. OnMessage, OnCardPlayed and OnTurnEnd are empty hooks.
 */
using DG.Tweening;
using UnityEngine;

public class GuideStepBase
{
	public GuideStepBase(BattleView view)
	{
		this.view = view;
		this.screen = view.Profile;
	}

	public virtual void OnEnterStep(Card card)
	{
		this.screen.IsFrozen = true;
		card.AddChoiceGroup(new string[]
		{
			StringDecoder.DecodeBaseGuideChoice("9V/om4c=")
		});
	}

	public virtual bool TryStart(Card card)
	{
		this.screen.GetCurrentCity().isSealed = true;
		// TryStart is the only place that assigns guidePanel, and every later panel lookup depends
		// on it.
		this.guidePanel = this.view.ActiveSlot.Find(StringDecoder.DecodeBaseGuideStart("T2M="));
		this.view.Dialogue.AddDialogEvent(StringDecoder.DecodeBaseGuideStart(""), StringDecoder.DecodeBaseGuideStart(""), new DialogueCallback(this.OnIntroClosed));
		this.view.Dialogue.RefreshBoard();
		return false;
	}

	public virtual void AdvanceTutorial()
	{
		if (this.step == 1)
		{
			this.guidePanel.Find(StringDecoder.DecodeBaseGuideAdvance("B2Mx")).gameObject.SetActive(false);
			ItemSlot target = null;
			foreach (ItemSlot slot in this.view.Slots)
			{
				// The first slot whose name matches becomes the target; with no match, a null
				// target goes to the spawn call.
				if (slot.gameObject.name == StringDecoder.DecodeBaseGuideAdvance(""))
				{
					target = slot;
					break;
				}
			}
			this.guidePanel.Find(StringDecoder.DecodeBaseGuideAdvance("B2My")).gameObject.SetActive(true);
			// Menus must hold at least three groups, because index 2 is read here.
			this.view.Menus[2].TrySpawnItem(true, true, target, 0, -1, null);
			this.step++;
		}
	}

	public virtual void OnMessage(EventBus.EventKind kind)
	{
	}

	public virtual void OnCardPlayed(BoardUnit card)
	{
	}

	public virtual void OnTurnEnd(bool force = false)
	{
	}

	public virtual void OnCardChanged(BoardUnit card)
	{
		if (card != this.view.GetPlayerUnit())
		{
			this.guidePanel.Find(StringDecoder.DecodeBaseGuideChange("fWMy")).gameObject.SetActive(false);
			this.guidePanel.Find(StringDecoder.DecodeBaseGuideChange("fWMz")).gameObject.SetActive(true);
		}
	}

	public virtual bool TryFinish()
	{
		this.screen.GetCurrentCity().isSealed = false;
		this.screen.IsFrozen = false;
		this.screen.StartCollectRoutine();
		return false;
	}

	/// <summary>
	/// The default refuses skipping; a subclass must override this to allow it.
	/// </summary>
	public virtual bool CanSkip()
	{
		return false;
	}

	private void OnIntroClosed()
	{
		this.view.BeginWaitStep();
		this.guidePanel.Find(StringDecoder.DecodeBaseGuideClose("/2Mx")).gameObject.SetActive(true);
		this.step++;
	}

	private BattleView view;

	private GameScreen screen;

	private Backpack backpack;

	private Transform guidePanel;

	private int step;

	private bool isFirst = true;
}
