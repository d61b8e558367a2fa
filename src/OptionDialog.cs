/*
 * Shows a titled list of option rows, each with a label button and a toggle. Clicking a label
 * shows details of the option or dispatches it as a card on Code57. Toggling adds or removes the
 * row index in a list shared by that Show call. When the count reaches requiredCount, the callback
 * gets the list, the dialog hides, and each selected option's reward, parsed from its text, is
 * granted to the current team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionDialog : PanelBase
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Show(string titleText, int requiredCount, string[] options, PickHandler onConfirm = null)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ool("a2lw"), null);
		base.gameObject.SetActive(true);
		this.title.text = titleText;
		GameUtils.DestroyAllChildren(this.container);
		List<int> selectedIndices = new List<int>();
		for (int i = 0; i < options.Length; i++)
		{
			string option = options[i];
			GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ool("6aKG5Yy65Y+W"));
			// Copied per iteration because the for variable i is shared by all the lambdas, and
			// each would otherwise read options.Length.
			int index = i;
			gameObject.transform.SetParent(this.container);
			gameObject.transform.localScale = Vector3.one;
			Button component = gameObject.transform.Find(StringDecoder.ool("XXV0dG9u")).GetComponent<Button>();
			// Options with the decoded prefix are displayed without their first character. Clicks
			// and rewards still use the unstripped text.
			if (option.StartsWith(StringDecoder.ool("aA==")))
			{
				component.GetComponentInChildren<Text>().text = options[i].Substring(1);
			}
			else
			{
				component.GetComponentInChildren<Text>().text = options[i];
			}
			component.onClick.AddListener(() => this.OnOptionClicked(option));
			gameObject.GetComponentInChildren<Toggle>().onValueChanged.AddListener(isOn => this.OnOptionToggled(selectedIndices, index, isOn, requiredCount, onConfirm, options));
		}
	}

	private void OnOptionClicked(string option)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ooj("ajlb"), null);
		// An option with the decoded marker is split on '×' and the part before it is resolved to
		// display text. An option with the other marker is split on '+', and its first part picks
		// a fixed prompt or falls back to the whole option.
		if (option.Contains(StringDecoder.ooj("C5c=")))
		{
			string key = option.Split('×')[0];
			string text = ResourceResolver.GetInstance().ResolveByTypes(key, Array.Empty<ResourceResolver.SourceKind>()).DisplayText;
			this.game.DialogPanel.ShowPrompt(null, text, true);
			return;
		}
		if (option.Contains(StringDecoder.ooj("4w==")))
		{
			string a2 = option.Split('+')[0];
			if (a2 == StringDecoder.ooj("𨷳殰"))
			{
				this.game.DialogPanel.ShowPrompt(null, StringDecoder.ooj("卅吩"), true);
				return;
			}
			if (a2 == StringDecoder.ooj("䢲鍑"))
			{
				this.game.DialogPanel.ShowPrompt(null, StringDecoder.ooj("华吸"), true);
				return;
			}
			this.game.DialogPanel.ShowPrompt(null, option, true);
			return;
		}
		else
		{
			EventBus.GetInstance().Dispatch(EventBus.EventKind.Code57, CardFactory.GetInstance().CreateCard(option, 0, -1, false, 1f));
		}
	}

	private void OnOptionToggled(List<int> selectedIndices, int index, bool isOn, int requiredCount, PickHandler onConfirm, string[] options)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ook("amkq"), null);
		if (isOn)
		{
			selectedIndices.Add(index);
		}
		else
		{
			selectedIndices.Remove(index);
		}
		// Fires on exact equality. With requiredCount 2 the second checked toggle confirms, and
		// unchecking one first drops the count back to 1.
		if (selectedIndices.Count == requiredCount)
		{
			if (onConfirm != null)
			{
				onConfirm(selectedIndices);
			}
			base.gameObject.SetActive(false);
			foreach (int num in selectedIndices)
			{
				// Reward text is "name+amount" or "item×count". The amount goes through int.Parse,
				// which throws on text that is not numeric.
				if (options[num].Contains(StringDecoder.ook("Qw==")))
				{
					string[] array = options[num].Split('+');
					string a = array[0];
					if (a == StringDecoder.ook("gZO25Lik"))
					{
						this.game.GetCurrentTeam().AddGold(int.Parse(array[1]));
					}
					else if (a == StringDecoder.ook("gaOf54mp"))
					{
						this.game.GetCurrentTeam().AddGems(int.Parse(array[1]));
					}
					else if (a == StringDecoder.ook(""))
					{
						this.ApplySelection(int.Parse(array[1]), true);
					}
					else if (a == StringDecoder.ook("ᴌ呗"))
					{
						this.ApplySelection(int.Parse(array[1]), false);
					}
				}
				else if (options[num].Contains(StringDecoder.ook("q5c=")))
				{
					string[] array2 = options[num].Split('×');
					string arg = array2[0];
					this.game.GetCurrentTeam().GetBackpack().AddItem(arg, int.Parse(array2[1]));
				}
			}
		}
	}

	private void ApplySelection(int a, bool b)
	{
		this.game.GetCurrentTeam().GetActiveMembers();
		if (b)
		{
			this.game.GetCurrentTeam().AddMedals(a);
			return;
		}
		this.game.GetCurrentTeam().AddTickets(a);
	}

	public void OnTap(TouchPointInfo touch)
	{
		if (this.pendingCallback != null)
		{
			this.pendingCallback();
			this.pendingCallback = null;
		}
	}

	public Transform container;

	public Text title;

	private DialogAnswer pendingCallback;
}
