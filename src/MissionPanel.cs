/*
 * A three-tab Unity panel that builds list rows from the task manager's active tasks, from its
 * auto-task table and from the session's task records. Each tab button's handler highlights its
 * own button, shows its page, hides the other two and calls UpdateView. UpdateView rebuilds the
 * task and item pages only while their pending flags are set, but redraws the options page every
 * time it is visible. OnPanelEvent sets both flags when the panel is opened by event Code49.
 * Removal and purchase handlers set isDirty, which OnDisable turns into a single refresh request
 * to the context.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App.Core;
using App.Utilities;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MissionPanel : PanelBase
{
	public Transform QuestListTransform;

	public Transform ItemListTransform;

	public Transform OptionListTransform;

	public GameObject TasksPage;

	public GameObject ItemsPage;

	public GameObject OptionsPage;

	public GameObject ConfirmDialog;

	public Button TasksTabButton;

	public Button ItemsTabButton;

	public Button OptionsTabButton;

	/// <summary>
	/// Set by OnPanelEvent and cleared by UpdateView once the items page is rebuilt, so going back
	/// to the tab reuses the existing rows until the next Code49 event.
	/// </summary>
	public bool ItemsRefreshPending;

	/// <summary>
	/// Same role as ItemsRefreshPending, for the tasks page.
	/// </summary>
	public bool TasksRefreshPending;

	/// <summary>
	/// Set when a task or item row is removed or a purchase succeeds; read and cleared in
	/// OnDisable.
	/// </summary>
	private bool isDirty;

	/// <summary>
	/// Together with curFoundBufferButton, holds the text and button of the record that matches the
	/// session's zjStr, so a later replacement can restore that entry and re-enable its button.
	/// </summary>
	private Text curFoundBufferText;

	private Button curFoundBufferButton;

	/// <summary>
	/// Only Code49 is handled. It hides the detail root and one of its named children before
	/// raising both pending flags, which forces both list pages to rebuild when shown.
	/// </summary>
	public override void OnPanelEvent(EventBus.EventKind msgid, object param)
	{
		if (msgid == EventBus.EventKind.Code49)
		{
			base.gameObject.SetActive(true);
			if (this.context.DetailRoot.gameObject.activeSelf)
			{
				this.context.DetailRoot.gameObject.SetActive(false);
				this.context.DetailRoot.Find(StringDecoder.DecodeEventText("SWMx")).gameObject.SetActive(false);
			}
			this.ItemsRefreshPending = true;
			this.TasksRefreshPending = true;
			this.UpdateView();
		}
	}

	private void Start()
	{
		// The tab buttons map as follows: TasksTabButton opens TasksPage, ItemsTabButton opens
		// ItemsPage, and OptionsTabButton opens OptionsPage.
		this.TasksTabButton.onClick.AddListener(new UnityAction(this.ShowDayView));
		this.ItemsTabButton.onClick.AddListener(new UnityAction(this.ShowCreditView));
		this.OptionsTabButton.onClick.AddListener(new UnityAction(this.ShowBuffView));
	}

	private void Update()
	{
	}

	private void ShowDayView()
	{
		// The selected tab gets this highlight colour, about (255, 175, 95) in byte terms, and the
		// other two are reset to white.
		this.TasksTabButton.GetComponent<Image>().color = new Color(1f, 0.6862745f, 0.37254903f);
		this.ItemsTabButton.GetComponent<Image>().color = Color.white;
		this.OptionsTabButton.GetComponent<Image>().color = Color.white;
		this.TasksPage.SetActive(true);
		this.ItemsPage.SetActive(false);
		this.OptionsPage.SetActive(false);
		this.UpdateView();
	}

	private void ShowCreditView()
	{
		this.ItemsTabButton.GetComponent<Image>().color = new Color(1f, 0.6862745f, 0.37254903f);
		this.TasksTabButton.GetComponent<Image>().color = Color.white;
		this.OptionsTabButton.GetComponent<Image>().color = Color.white;
		this.TasksPage.SetActive(false);
		this.ItemsPage.SetActive(true);
		this.OptionsPage.SetActive(false);
		// When the auto-task table is empty, a notice dialog appears, but the items page is still
		// shown and refreshed.
		if (TaskManager.Instance().AutoTasks().Count == 0)
		{
			this.context.Dialog.ShowDialog(StringDecoder.DecodeItemsTabText("xem6LSt5bey6YeH6ZuG5oiQ5Yqf"), true);
		}
		this.UpdateView();
	}

	private void ShowBuffView()
	{
		// Any open confirm dialog is closed before the options page is shown.
		this.ConfirmDialog.SetActive(false);
		this.ItemsTabButton.GetComponent<Image>().color = Color.white;
		this.TasksTabButton.GetComponent<Image>().color = Color.white;
		this.OptionsTabButton.GetComponent<Image>().color = new Color(1f, 0.6862745f, 0.37254903f);
		this.TasksPage.SetActive(false);
		this.ItemsPage.SetActive(false);
		this.OptionsPage.SetActive(true);
		this.UpdateView();
	}

	/// <summary>
	/// A page is only populated while it is active, so a pending flag stays set until its page is
	/// actually visible.
	/// </summary>
	private void UpdateView()
	{
		if (this.TasksPage.activeSelf && this.TasksRefreshPending)
		{
			this.PopulateTasks();
			this.TasksRefreshPending = false;
		}
		if (this.ItemsPage.activeSelf && this.ItemsRefreshPending)
		{
			this.PopulateItems();
			this.ItemsRefreshPending = false;
		}
		if (this.OptionsPage.activeSelf)
		{
			this.PopulateOptions();
		}
	}

	/// <summary>
	/// Clears the list and adds one row per active task. Walking the list backwards makes the
	/// list's last entry the first row.
	/// </summary>
	public void PopulateTasks()
	{
		GameUtils.DestroyAllChildren(this.QuestListTransform);
		List<SaveData> list = TaskManager.Instance().ActiveTasks();
		for (int i = list.Count - 1; i >= 0; i--)
		{
			SaveData tempInfo = list[i];
			GameObject gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.DecodeTaskText("UmFrZVRhc2tQcmVmYWI="));
			gameObject.transform.SetParent(this.QuestListTransform);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.Find(StringDecoder.DecodeTaskText("VGFza05hbWU=")).GetComponent<Text>().text = tempInfo.Id;
			Transform transform = gameObject.transform.Find(StringDecoder.DecodeTaskText("wHV0dG9u"));
			// The row's action button is hidden for tasks whose Id ends with the decoded suffix.
			transform.gameObject.SetActive(!tempInfo.Id.EndsWith(StringDecoder.DecodeTaskText("MQ==")));
			transform.GetComponentInChildren<Text>().text = StringDecoder.DecodeTaskText("ZJS+5byD");
			// str collects optional detail sections. Each section starts with the same decoded
			// separator and is appended after the title.
			string str = "";
			if (tempInfo.ItemCounts != null && tempInfo.ItemCounts.Count > 0)
			{
				string str2 = "";
				foreach (object obj in tempInfo.ItemCounts)
				{
					DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
					string text = dictionaryEntry.Key.ToString();
					// Keys with the decoded prefix lose their first two characters, so a
					// five-character key keeps only its last three.
					if (text.StartsWith(StringDecoder.DecodeTaskText("7F8=")))
					{
						text = text.Substring(2, text.Length - 2);
					}
					str2 = string.Concat(new object[]
					{
						str2,
						text,
						StringDecoder.DecodeTaskText("og=="),
						dictionaryEntry.Value,
						StringDecoder.DecodeTaskText("oiA=")
					});
				}
				str = str + StringDecoder.DecodeTaskText("Cg==") + str2;
			}
			// Each remaining counter is appended only when it is positive. Zero or negative values
			// add nothing.
			if (tempInfo.GetRemainingA() > 0)
			{
				str = string.Concat(new object[]
				{
					str,
					StringDecoder.DecodeTaskText("Cg=="),
					tempInfo.GetRemainingA(),
					StringDecoder.DecodeTaskText("Zrq6")
				});
			}
			if (tempInfo.GetRemainingB() > 0)
			{
				str = string.Concat(new object[]
				{
					str,
					StringDecoder.DecodeTaskText("Cg=="),
					tempInfo.GetRemainingB(),
					StringDecoder.DecodeTaskText("Zrq6")
				});
			}
			if (tempInfo.GetRemainingC() > 0)
			{
				str = string.Concat(new object[]
				{
					str,
					StringDecoder.DecodeTaskText("Cg=="),
					tempInfo.GetRemainingC(),
					StringDecoder.DecodeTaskText("Zrq6")
				});
			}
			if (tempInfo.Stats != null && tempInfo.Stats.Count > 0)
			{
				string str3 = "";
				foreach (object obj2 in tempInfo.Stats)
				{
					DictionaryEntry dictionaryEntry2 = (DictionaryEntry)obj2;
					str3 = string.Concat(new object[]
					{
						str3,
						dictionaryEntry2.Key,
						StringDecoder.DecodeTaskText("og=="),
						dictionaryEntry2.Value,
						StringDecoder.DecodeTaskText("oiA=")
					});
				}
				str = str + StringDecoder.DecodeTaskText("Cg==") + str3;
			}
			gameObject.transform.Find(StringDecoder.DecodeTaskText("QnV5aVJ3")).GetComponent<Text>().text = tempInfo.Title + str;
			// Removes this task from the list that ActiveTasks returned, plays a cue and destroys
			// the row. There is no rebuild, and the later refresh is left to OnDisable through
			// isDirty.
			transform.GetComponent<Button>().onClick.AddListener(delegate()
			{
				this.isDirty = true;
				NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeCompleteTaskText("sHV0dG9u"), null);
				list.Remove(tempInfo);
				UnityEngine.Object.Destroy(gameObject.gameObject);
			});
			// Clicking anywhere else on the row opens a dialog followed by the task's joined
			// flags.
			gameObject.GetComponent<Button>().onClick.AddListener(delegate()
			{
				this.context.Dialog.ShowDialog(StringDecoder.DecodeTaskInfoText("6K+35YmN5b6A6YCU5b6E5YaZ55uu5qCH5a6M5oiQ5Lu75Yqh") + tempInfo.JoinFlags(), true);
			});
		}
	}

	/// <summary>
	/// Clears the list and adds one row per hashtable entry, in the table's enumeration order. The
	/// cancel handler removes the entry by its captured key.
	/// </summary>
	public void PopulateItems()
	{
		GameUtils.DestroyAllChildren(this.ItemListTransform);
		Hashtable hashtable = TaskManager.Instance().AutoTasks();
		foreach (object obj in hashtable)
		{
			DictionaryEntry tempKeyValue = (DictionaryEntry)obj;
			SaveData info = (SaveData)tempKeyValue.Value;
			GameObject obj2 = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.DecodeItemText("UmFrZVRhc2tQcmVmYWI="));
			obj2.transform.SetParent(this.ItemListTransform);
			obj2.transform.localScale = Vector3.one;
			obj2.transform.Find(StringDecoder.DecodeItemText("VGFza05hbWU=")).GetComponent<Text>().text = info.Id;
			obj2.transform.Find(StringDecoder.DecodeItemText("VGV4dFRpdGxlQWNujQ==")).GetComponent<Text>().text = info.Title;
			obj2.transform.Find(StringDecoder.DecodeItemText("UmV3YXJkUGxhbmVs")).GetComponentInChildren<Text>().text = StringDecoder.DecodeItemText("5Y+W5raI5Lu75YqhIChUWldXKQ==");
			obj2.transform.Find(StringDecoder.DecodeItemText("Q2FuY2VsQnV0dG9u")).GetComponent<Button>().onClick.AddListener(delegate()
			{
				this.isDirty = true;
				NativeAudio.GetInstance().PlayCue(StringDecoder.DecodeUseItemText("Y2FuY2VsYnV0dG9u"), null);
				hashtable.Remove(tempKeyValue.Key);
				UnityEngine.Object.Destroy(obj2.gameObject);
			});
			obj2.GetComponent<Button>().onClick.AddListener(delegate()
			{
				this.context.Dialog.ShowDialog(StringDecoder.DecodeItemInfoText("6L+Z6YeM55qE5Lu75Yqh5YaZ55qE5piv77yaIiArIinrMX0i55qE5Lu75Yqh6K+05piO") + info.JoinFlags(), true);
			});
		}
	}

	/// <summary>
	/// Reuses existing rows when the list already has children, so row i must exist for record i.
	/// Only an empty list spawns new rows.
	/// </summary>
	public void PopulateOptions()
	{
		string[] array = null;
		// zjStr holds a '|'-separated pair: field 0 is matched against a record's first field, and
		// field 1 is shown as the placed item.
		if (this.context.GetSession().zjStr != null)
		{
			array = this.context.GetSession().zjStr.Split(new char[]
			{
				'|'
			});
		}
		bool flag = false;
		if (this.OptionListTransform.childCount == 0)
		{
			flag = true;
		}
		for (int i = 0; i < this.context.GetSession().TaskRecords.Count; i++)
		{
			// Each record is '|'-separated. Field 0 identifies it, field 1 selects the display
			// case, and field 2 is a number used in text and cost formulas. int.Parse throws on
			// non-numeric fields.
			string[] bufferData = this.context.GetSession().TaskRecords[i].Split(new char[]
			{
				'|'
			});
			GameObject gameObject;
			if (flag)
			{
				gameObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.DecodeOptionText("QnVmZmVyUHJlZmFi"));
				gameObject.transform.SetParent(this.OptionListTransform);
				gameObject.transform.localScale = Vector3.one;
			}
			else
			{
				gameObject = this.OptionListTransform.GetChild(i).gameObject;
			}
			Button component = gameObject.transform.Find(StringDecoder.DecodeOptionText("QnVmZmVySW5mbw==")).Find(StringDecoder.DecodeOptionText("63RuTA==")).GetComponent<Button>();
			Button component2 = gameObject.transform.Find(StringDecoder.DecodeOptionText("QnVmZmVySW5mbw==")).Find(StringDecoder.DecodeOptionText("63RuUg==")).GetComponent<Button>();
			int num = int.Parse(bufferData[1]);
			Text bufferInfoText = gameObject.transform.Find(StringDecoder.DecodeOptionText("QnVmZmVySW5mb0JhY2tncm91bmQ=")).GetComponent<Text>();
			// Only states 0, 1 and 2 are handled. Any other value leaves a reused row's text and
			// buttons as they were.
			switch (num)
			{
			case 0:
				bufferInfoText.text = StringDecoder.DecodeOptionText("5Yem5YWL5ZGI");
				if (int.Parse(bufferData[2]) == 0)
				{
					Text text = bufferInfoText;
					text.text += StringDecoder.DecodeOptionText("o+mihOS8sOatpOS6uuS+v+aYr+WMoeWkqeebn+eahOacgOW8uuaImOWKmw==");
				}
				else
				{
					Text text2 = bufferInfoText;
					text2.text = text2.text + StringDecoder.DecodeOptionText("o+mihOS8sOatpOS6uuWcqOWMoeWkqeebn+S4reWunuWKm+WkhOS6juesrA==") + bufferData[2] + StringDecoder.DecodeOptionText("QJi2");
				}
				component.GetComponentInChildren<Text>().text = StringDecoder.DecodeOptionText("Qb+96Liq");
				// The record currently named in zjStr gets the placement suffix, is remembered as
				// the current entry, and has its button disabled.
				if (array != null && array[0] == bufferData[0])
				{
					Text text3 = bufferInfoText;
					text3.text = text3.text + StringDecoder.DecodeOptionText("ieebruWJjeS9jee9ruWcqA==") + array[1];
					this.curFoundBufferText = bufferInfoText;
					this.curFoundBufferButton = component;
					component.interactable = false;
				}
				else
				{
					component.interactable = true;
				}
				// Listeners are cleared before being added because rows are reused on every
				// redraw. Without this, each redraw would stack another handler.
				component.onClick.RemoveAllListeners();
				component.onClick.AddListener(delegate()
				{
					NativeAudio.GetInstance().PlayCue(StringDecoder.DecodePurchaseText("ZnVuZHVucG9uZw=="), null);
					string itemId = GameManager.GetInstance().GetRandomName();
					// Nothing happens if this entry's text already contains the decoded marker.
					if (!bufferInfoText.text.Contains(StringDecoder.DecodePurchaseText("fb2N572u")))
					{
						int num3 = int.Parse(bufferData[2]);
						// The cost is 500 plus 2500 when field 2 is 0, or plus 2000 divided by
						// field 2 using integer division. For example, field 2 = 3 gives 500 + 666
						// = 1166, and field 2 = 0 gives 3000.
						int tempInt = 500 + ((num3 == 0) ? 2500 : (2000 / num3));
						// When something is already placed, this path first strips the marker text
						// from the previous entry and re-enables its button, then marks this one.
						if (this.context.GetSession().zjStr != null)
						{
							this.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.DecodePurchaseText("RnVuZHVua2FpcmllblXluoblho5a6M5oiQ77yM6KaB6YeN5paw54Gw5Y2356WP5q2j76yM5Yib5bu6MTAlIEFjdGl2ZSBYUOeahFRvYk2jrOWkp+Wji+acieacuyXCoDEtMTAl6IO96Iqx5pyJ"), tempInt), delegate()
							{
								// Both choice handlers return false on every path. A player with
								// too little gold only sees a message, and no gold is deducted.
								if (this.context.GetSession().GetGold() < tempInt)
								{
									this.context.Dialog.ShowDialog(StringDecoder.DecodeReplaceText("tKm+UmVzb3VyY2VHcmVlZHk="), true);
									return false;
								}
								this.isDirty = true;
								this.context.GetSession().AddGold(-tempInt, true);
								// The old entry's text is cut back to just before the decoded
								// marker, which removes the suffix appended when it was placed.
								this.curFoundBufferText.text = this.curFoundBufferText.text.Substring(0, this.curFoundBufferText.text.IndexOf(StringDecoder.DecodeReplaceText("5q295Lqj5p2Q5paZ77ya")));
								this.curFoundBufferText.color = Color.black;
								this.curFoundBufferButton.interactable = true;
								Text text10 = bufferInfoText;
								text10.text = text10.text + StringDecoder.DecodeReplaceText("5q295Lqj6ZOB5bel5Y6C5p+q6ZKm5b2T5pyA5by677yM5Y+v5Lul5p2l6Z+p5Lit5a6e5Yqb5aKe5Yqg5paZ5Lu377ya") + itemId;
								// zjStr is rewritten as this record's field 0, a decoded separator
								// and the random name, so the next redraw finds this row as the
								// match.
								this.context.GetSession().zjStr = bufferData[0] + StringDecoder.DecodeReplaceText("6w==") + itemId;
								component.interactable = false;
								this.curFoundBufferText = bufferInfoText;
								this.curFoundBufferButton = component;
								return false;
							}, delegate()
							{
								return false;
							}, false);
							return;
						}
						// Taken when zjStr is null, meaning there is no previous entry to restore.
						this.context.Dialog.ShowChoiceWithHandlers(string.Format(StringDecoder.DecodePurchaseText(""), tempInt), delegate()
						{
							if (this.context.GetSession().GetGold() < tempInt)
							{
								this.context.Dialog.ShowDialog(StringDecoder.DecodeBuyText("6IGa6IKh5bCP5oiQ77yM6KaB6YeN5paw54Gw5Y2356WP0qP7LjjnMorojrfjgIDvvIzlvZPliY3mi6XmnInlgLw6"), true);
								return false;
							}
							this.isDirty = true;
							this.context.GetSession().AddGold(-tempInt, true);
							Text text4 = bufferInfoText;
							text4.text = text4.text + StringDecoder.DecodeBuyText("wuebruWJjeS9jee9ruWcqA==") + itemId;
							this.context.GetSession().zjStr = bufferData[0] + StringDecoder.DecodeBuyText("ng==") + itemId;
							component.interactable = false;
							this.curFoundBufferText = bufferInfoText;
							this.curFoundBufferButton = component;
							return false;
						}, delegate()
						{
							return false;
						}, false);
					}
				});
				component2.onClick.RemoveAllListeners();
				component2.onClick.AddListener(delegate()
				{
					// Costs use n = field 2 + 1, giving 3000/n + 200 and 6000/n + 300. For
					// example, field 2 = 2 gives n = 3, so the costs are 1200 and 2300.
					int num2 = int.Parse(bufferData[2]) + 1;
					this.context.Dialog.ShowDialog(string.Format(StringDecoder.DecodeUpgradeCostText("e6aW5qyh5Ye76LSlCumYheWOhit7MH0KCuaPreepv+i6q+S7vQrpmIXljoYrezF9"), 3000 / num2 + 200, 6000 / num2 + 300), true);
				});
				component.gameObject.SetActive(true);
				component2.gameObject.SetActive(true);
				break;
			case 1:
				bufferInfoText.text = StringDecoder.DecodeOptionText("5Zyo5q2k5omT6Zq26K+l6Ieq5Lit5Lmf5Lya5a2Y55Sf5Lqn5LiA5Lqb6LWE6K6v");
				bufferInfoText.text += StringDecoder.DecodeOptionText("");
				// State-1 rows recolour the first button and turn it into a dialog showing the
				// session's task path for field 0.
				component.GetComponent<Image>().color = GameUtils.ColorFromBytes(104, 76, 166, 1f);
				component.GetComponentInChildren<Text>().text = StringDecoder.DecodeOptionText("Trq/57Si");
				component.interactable = true;
				component.onClick.RemoveAllListeners();
				component.onClick.AddListener(delegate()
				{
					this.context.Dialog.ShowDialog(StringDecoder.DecodeOptionInfoText("c2VsbGJhY2tncm91bmQ=") + this.context.GetSession().GetTaskPath(bufferData[0]), true);
				});
				component2.onClick.RemoveAllListeners();
				component2.onClick.AddListener(delegate()
				{
					int num2 = int.Parse(bufferData[2]) + 1;
					this.context.Dialog.ShowDialog(string.Format(StringDecoder.DecodeUpgradeDetailText("5KaW5qyh5Ye76LSlCumYheWOhit7MH0KCuaPreepv+i6q+S7vQrpmIXljoYrezF9"), 3000 / num2 + 200, 6000 / num2 + 300), true);
				});
				component.gameObject.SetActive(true);
				component2.gameObject.SetActive(true);
				break;
			// State-2 rows show only text and hide both buttons.
			case 2:
				bufferInfoText.text = StringDecoder.DecodeOptionText("5q295Lqj5p2Q5paZ5bey55So5bCz");
				component.gameObject.SetActive(false);
				component2.gameObject.SetActive(false);
				break;
			}
		}
		// Cleared after every options redraw.
		this.OptionsNeedRebuild = false;
	}

	/// <summary>
	/// Code64 is dispatched on every disable. The context refresh is requested only if something
	/// changed and the board is inactive, and isDirty is reset first so it fires once.
	/// </summary>
	protected void OnDisable()
	{
		base.OnDisable();
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code64, null);
		if (!this.context.Board.gameObject.activeSelf && this.isDirty)
		{
			this.isDirty = false;
			this.context.ScheduleRefresh();
		}
	}

	public bool OptionsNeedRebuild = true;
}
