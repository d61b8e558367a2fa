/*
 * Each step takes one node off whichever source is set, the flow or the controller, since ShowFlow
 * and SetController each clear the other and the shown node. shownEntry and shownChoice mark what
 * is on screen, and ShowNext runs only when both are null. A callback or handler can therefore
 * show its own entry or choice without the view skipping past it. Line cards from AddCard bypass
 * the queue and stay until one of their options is clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The dialogue bar (MainScreen.NavigationBar, GameScreen.StatsPanel): shows the queued messages and choices of
// a DialogFlow or a StageController one at a time, the speaker's portrait beside the text. A tap on the bar
// closes a message (its callback runs) and moves on; a click on an option hands it to the choice's handlers.
// When a flow has nothing queued, a tap asks it for its next step; a controller's board hides instead.
public class DialogView : MonoBehaviour
{
	public Image Portrait;

	public Text ContentText;

	public Button NextButton;

	public Transform ChoiceRoot;

	public Button ChoiceButton;

	public Transform CardRoot;

	public GameObject LineCard;

	// Set by a choice's handler that refused the option: the choice stays up to be answered again.
	public bool keepChoice;

	private DialogFlow flow;

	private StageController controller;

	private DialogEntry shownEntry;

	private ChoiceNode shownChoice;

	private void Awake()
	{
		this.NextButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnNextClicked));
		// ChoiceButton and LineCard are templates that MakeOptionButton and AddCard clone, so the
		// originals stay hidden.
		this.ChoiceButton.gameObject.SetActive(false);
		this.LineCard.SetActive(false);
	}

	// The board closes when its business is done elsewhere (a fight started from an NPC card).
	public void OnTap(TouchPointInfo touch)
	{
		this.gameObject.SetActive(false);
	}

	public void ShowFlow(DialogFlow dialogFlow)
	{
		this.flow = dialogFlow;
		this.controller = null;
		this.shownEntry = null;
		this.shownChoice = null;
		this.ShowNext();
	}

	public void SetController(StageController stageController)
	{
		// A different controller drops the shown node, so a later Refresh finds the view idle and
		// starts on the new queue.
		if (this.controller == stageController)
		{
			return;
		}
		this.controller = stageController;
		this.flow = null;
		this.shownEntry = null;
		this.shownChoice = null;
	}

	public void Play()
	{
		base.gameObject.SetActive(true);
		this.Refresh();
	}

	private void ShowNext()
	{
		this.ClearChoices();
		this.shownEntry = null;
		this.shownChoice = null;
		FlagHolder node = this.TakeNode();
		// With nothing queued, a flow keeps the next button up so a tap can call TryAdvance
		// through OnNextClicked.
		if (node == null)
		{
			if (this.controller != null)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				this.NextButton.gameObject.SetActive(true);
			}
			return;
		}
		if (node is ChoiceNode)
		{
			this.ShowChoice((ChoiceNode)node);
			return;
		}
		if (node is DialogEntry)
		{
			this.ShowEntry((DialogEntry)node);
			return;
		}
		// A node that is neither a choice nor an entry is dropped, and the next one is taken in
		// its place.
		this.ShowNext();
	}

	private FlagHolder TakeNode()
	{
		FlagHolder node = null;
		if (this.flow != null)
		{
			node = this.flow.PeekNode();
			if (node != null)
			{
				// The node leaves the queue only once it is known to exist, so an empty queue is
				// never dequeued.
				this.flow.RemoveFirstNode();
			}
		}
		else if (this.controller != null)
		{
			node = this.controller.PeekEvent();
			if (node != null)
			{
				this.controller.DequeueEvent();
			}
		}
		return node;
	}

	public void Refresh()
	{
		if (this.IsIdle())
		{
			this.ShowNext();
		}
	}

	public void HandleEvent(EventBus.EventKind kind, object payload)
	{
		if (this.flow != null)
		{
			this.flow.OnPhaseChanged(kind, payload);
		}
		if (this.controller != null)
		{
			this.controller.HandleSetting(kind, payload);
		}
		// The flow or controller handles the event first, so nodes it queued for Code77 are shown
		// at once if the view is idle.
		if (kind == EventBus.EventKind.Code77)
		{
			this.Refresh();
		}
	}

	private bool IsIdle()
	{
		return this.shownEntry == null && this.shownChoice == null;
	}

	public void ShowEntry(DialogEntry entry)
	{
		base.gameObject.SetActive(true);
		this.ClearChoices();
		this.shownChoice = null;
		this.shownEntry = entry;
		// The entry's SoundId is used as the portrait sprite's name; an empty or null id clears
		// the portrait.
		this.Portrait.sprite = string.IsNullOrEmpty(entry.SoundId) ? null : ResourceCache.GetInstance().GetSprite(entry.SoundId);
		this.ContentText.text = entry.content;
		this.NextButton.gameObject.SetActive(true);
	}

	private void OnNextClicked()
	{
		if (this.shownChoice != null)
		{
			return;
		}
		DialogEntry entry = this.shownEntry;
		if (entry == null)
		{
			if (this.flow != null)
			{
				this.flow.TryAdvance();
			}
			this.ShowNext();
			return;
		}
		// The entry is cleared before its callback runs, so a callback that shows another node
		// makes IsIdle false and keeps that node on screen.
		this.shownEntry = null;
		if (entry.Speaker != null)
		{
			entry.Speaker();
		}
		if (this.IsIdle())
		{
			this.ShowNext();
		}
	}

	private void ShowChoice(ChoiceNode choice)
	{
		base.gameObject.SetActive(true);
		this.shownChoice = choice;
		this.NextButton.gameObject.SetActive(false);
		List<Button> buttons = new List<Button>();
		for (int i = 0; i < choice.options.Length; i++)
		{
			buttons.Add(this.MakeOptionButton(this.ChoiceRoot, choice.options[i]));
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			// Each listener captures its own copy of i; capturing the loop variable itself would
			// hand every listener the final count, 3 for three options.
			int index = i;
			buttons[i].name = "Option" + i;
			buttons[i].onClick.AddListener(delegate
			{
				this.OnChoiceClicked(choice, index, buttons);
			});
		}
	}

	private Button MakeOptionButton(Transform root, string option)
	{
		Button button = Object.Instantiate<Button>(this.ChoiceButton, root);
		button.gameObject.SetActive(true);
		button.transform.localScale = Vector3.one;
		// Only the text after the first underscore is shown: "a_b_c" shows "b_c", and an option
		// with no underscore shows whole.
		button.GetComponentInChildren<Text>().text = option.IndexOf('_') >= 0 ? option.Substring(option.IndexOf('_') + 1) : option;
		return button;
	}

	private void OnChoiceClicked(ChoiceNode choice, int index, List<Button> buttons)
	{
		// This ignores clicks on the buttons of a choice that was already answered or replaced.
		if (this.shownChoice != choice)
		{
			return;
		}
		this.shownChoice = null;
		// Clearing the choice and keepChoice before the handler runs lets the handler both refuse
		// the option and show something new.
		this.keepChoice = false;
		if (choice.OptionSelected != null)
		{
			choice.OptionSelected(index, buttons);
		}
		if (this.keepChoice)
		{
			this.keepChoice = false;
			// A refused choice comes back with its buttons still in place, but only if the handler
			// showed nothing else.
			if (this.IsIdle())
			{
				this.shownChoice = choice;
				return;
			}
		}
		if (this.IsIdle())
		{
			this.ShowNext();
		}
	}

	private void ClearChoices()
	{
		GameUtils.DestroyAllChildren(this.ChoiceRoot);
	}

	public void AddCard(DialogLine line, SaveData data = null)
	{
		base.gameObject.SetActive(true);
		GameObject card = Object.Instantiate<GameObject>(this.LineCard, this.CardRoot);
		card.SetActive(true);
		card.transform.localScale = Vector3.one;
		card.transform.Find("Title").GetComponent<Text>().text = line.speaker;
		card.transform.Find("Content").GetComponent<Text>().text = line.content;
		Transform optionRoot = card.transform.Find("Options");
		List<Button> buttons = new List<Button>();
		for (int i = 0; i < line.options.Length; i++)
		{
			buttons.Add(this.MakeOptionButton(optionRoot, line.options[i]));
		}
		for (int i = 0; i < buttons.Count; i++)
		{
			int index = i;
			buttons[i].onClick.AddListener(delegate
			{
				this.OnCardOptionClicked(card, line, index, buttons);
			});
		}
	}

	private void OnCardOptionClicked(GameObject card, DialogLine line, int index, List<Button> buttons)
	{
		if (line.onClick != null)
		{
			line.onClick(index, buttons);
		}
		// The card is destroyed and taken off its effect's items before onClose and OnLineClosed
		// run, so those see the list without it.
		Object.Destroy(card);
		line.effect.GetItems().Remove(line);
		if (line.onClose != null)
		{
			line.onClose();
		}
		line.effect.OnLineClosed();
	}
}
