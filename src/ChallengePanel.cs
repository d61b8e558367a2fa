/*
 * Runs a challenge panel that fetches a remote record with the session's auth token, shows the
 * returned content as a GameSave summary, submits the player's content with an encoded level, and
 * turns that level into up to seven daily reward slots. Both network calls are WWW coroutines,
 * each allowed one retry through a flag that Refresh or StartSubmit clears before the first
 * attempt. Reward state lives in the session's LzMap as "status|date" strings, which SubmitRoutine
 * and GrantRewards write and RefreshSlots reads. A slot's status only counts when its date matches
 * the local date of context.pendingSeconds. Rolling, claiming and the submit bonus all change the
 * session's idle count, and needsSave lets OnDisable schedule a refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ChallengePanel : PanelBase
{

	public Transform slotContainer;

	public Text countText;

	public Text detailText;

	public Button useButton;

	public Button helpButton;

	public Button nameButton;

	public Button closeButton;

	public Button confirmNameButton;

	public Button editNameButton;

	public Transform namePanel;

	public InputField nameInput;

	public Transform resultPanel;

	/// <summary>
	/// Filled in Start and drawn from by RollCodes, so RollCodes must not run before Start.
	/// </summary>
	private string[] codePool;

	/// <summary>
	/// Limits fetching to one retry per Refresh.
	/// </summary>
	private bool fetchRetried;

	private bool submitRetried;

	/// <summary>
	/// Holds the submitted level plus GameUtils.SignedOffsets[2]. Every reader subtracts the same
	/// offset to recover the level.
	/// </summary>
	private int storedLevel;

	/// <summary>
	/// Kept by StartSubmit so a successful submit can show the same content again.
	/// </summary>
	private string pendingContent;

	/// <summary>
	/// Set by ShowDetails when it has content, and null before that. The name-button callback
	/// assigns it to the card it dispatches.
	/// </summary>
	private GameSave currentSave;

	/// <summary>
	/// Set by any slot click, even when the claim does not go through, and cleared by OnDisable
	/// once it schedules the refresh.
	/// </summary>
	private bool needsSave;

	private void Start()
	{
		this.codePool = new string[]
		{
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh(""),
			StringDecoder.pbh("")
		};
		// Each roll costs one idle count. At zero the handler only shows a dialog and changes
		// nothing.
		this.useButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pbt(""), null);
			bool flag = this.context.GetSession().GetIdleCount() > 0;
			if (flag)
			{
				this.context.GetSession().AddIdleCount(-1);
				this.RollCodes();
				this.countText.text = string.Format(StringDecoder.pbt(""), this.context.GetSession().GetIdleCount());
				this.context.ScheduleRefresh();
			}
			else
			{
				this.context.Dialog.ShowDialog(StringDecoder.pbt(""), true);
			}
		});
		this.helpButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pbu("YHV0dG9u"), null);
			this.context.Dialog.ShowDialog(StringDecoder.pbu(""), true);
		});
		// Deactivating the panel runs OnDisable, which may schedule a refresh.
		this.closeButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pbv(""), null);
			this.gameObject.SetActive(false);
		});
		// With a non-empty stored name this offers a five-option prompt. Without one it opens the
		// name panel so a name is entered first.
		this.nameButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pbw(""), null);
			bool flag = PlayerPrefs.GetString(StringDecoder.pby("H2lja05hbWU=")).Length > 0;
			if (flag)
			{
				this.context.PromptPanel.ShowDialog(null, StringDecoder.pbw(""), new string[]
				{
					StringDecoder.pbw("Bp6B5piT"),
					StringDecoder.pbw(""),
					StringDecoder.pbw(""),
					StringDecoder.pbw("CL6D6Zq+"),
					StringDecoder.pbw("BYWz6Zet")
				}, delegate(int n)
				{
					// Option index 4 just closes the prompt. Indexes 0 to 3 hide this panel and
					// dispatch a Legendary card whose Stats is currentSave with SetRowY given the
					// chosen index.
					bool flag2 = n != 4;
					if (flag2)
					{
						this.gameObject.SetActive(false);
						Card component = Card.Create(this.context, StringDecoder.pbx(""), Card.CardKind.Legendary);
						component.AddSuiconGroup(this.context.GetSession());
						component.Stats = this.currentSave;
						component.Stats.SetRowY(n);
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, component);
					}
				});
			}
			else
			{
				this.namePanel.gameObject.SetActive(true);
			}
		});
		this.confirmNameButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pby(""), null);
			// The name is stored only if GameUtils.IsAllChinese accepts it and it has fewer than 8
			// characters (at most 7). Otherwise an error dialog appears and nothing is written.
			bool flag = GameUtils.IsAllChinese(this.nameInput.text) && this.nameInput.text.Length < 8;
			if (flag)
			{
				PlayerPrefs.SetString(StringDecoder.pby("H2lja05hbWU="), this.nameInput.text);
				this.namePanel.gameObject.SetActive(false);
				this.context.Dialog.ShowDialog(StringDecoder.pby(""), true);
			}
			else
			{
				this.context.Dialog.ShowDialog(StringDecoder.pby(""), true);
			}
		});
		this.editNameButton.onClick.AddListener(delegate
		{
			NativeAudio.GetInstance().PlayCue(StringDecoder.pbz(""), null);
			this.namePanel.gameObject.SetActive(true);
			// Prefills the input with the stored value, or with an empty string when PlayerPrefs
			// has none.
			this.nameInput.text = PlayerPrefs.GetString(StringDecoder.pbz("S2lja05hbWU="), "");
		});
	}

	private IEnumerator FetchRoutine(string url)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringDecoder.pbe(""), StringDecoder.pbe("") + this.context.AuthToken);
		WWW www = new WWW(url, null, dictionary);
		yield return www;
		bool flag2 = www.error != null;
		if (flag2)
		{
			bool flag3 = www.error.Contains(StringDecoder.pbe("0DAx"));
			if (flag3)
			{
				this.context.Dialog.HideDialog(false);
				this.context.Dialog.ShowSilent(StringDecoder.pbe(""));
			}
			else
			{
				this.OnFetchFailed(www.error);
			}
		}
		else
		{
			// The loading dialog is hidden only after the body parses, so a JsonMapper exception
			// here leaves it showing.
			JsonData jsonData = JsonMapper.ToObject(www.text);
			this.context.Dialog.HideDialog(false);
			string code = jsonData[StringDecoder.pbe("h29kZQ==")].ToString();
			// The result field picks the branch. The first matching value displays the record. Two
			// other values show a silent dialog. Any other value shows the server's message and
			// closes the panel.
			if (!(code == StringDecoder.pbe("1jAw")))
			{
				if (!(code == StringDecoder.pbe("1jAxMQ==")))
				{
					if (!(code == StringDecoder.pbe("1jAwNg==")))
					{
						this.context.Dialog.ShowDialog(jsonData[StringDecoder.pbe("iXNn")].ToString(), true);
						base.gameObject.SetActive(false);
					}
					else
					{
						this.context.Dialog.ShowSilent(StringDecoder.pbe(""));
					}
				}
				else
				{
					this.context.Dialog.ShowSilent(StringDecoder.pbe(""));
				}
			}
			else
			{
				string value = StringDecoder.pbe("nnp6");
				// The default value stays when the nested field is missing or empty. It is
				// replaced only by a non-empty string.
				bool flag4 = jsonData[StringDecoder.pbe("")][StringDecoder.pbe("")] != null && jsonData[StringDecoder.pbe("")][StringDecoder.pbe("")].ToString().Length > 0;
				if (flag4)
				{
					value = jsonData[StringDecoder.pbe("")][StringDecoder.pbe("")].ToString();
				}
				this.ShowDetails(jsonData[StringDecoder.pbe("")][StringDecoder.pbe("h29udGVudA==")].ToString(), value);
			}
		}
		yield break;
	}

	/// <summary>
	/// The first failure since Refresh starts one more fetch against another URL. A second failure
	/// hides the loading dialog and shows the raw error text.
	/// </summary>
	public void OnFetchFailed(string error)
	{
		bool flag = !this.fetchRetried;
		if (flag)
		{
			base.StartCoroutine(this.FetchRoutine(StringDecoder.pbi("")));
			this.fetchRetried = true;
		}
		else
		{
			this.context.Dialog.HideDialog(false);
			this.context.Dialog.ShowDialog(error, true);
		}
	}

	public void Refresh()
	{
		// Resetting here gives each refresh its own retry. The silent dialog shown next is hidden
		// by FetchRoutine.
		this.fetchRetried = false;
		this.context.Dialog.ShowSilent(StringDecoder.pbj(""));
		base.StartCoroutine(this.FetchRoutine(StringDecoder.pbj("")));
	}

	/// <summary>
	/// Posts a UTF-8 JSON body holding the content and EncodeLevel of the real level, that is
	/// storedLevel minus SignedOffsets[2]. For StartSubmit(c, 12000) that is EncodeLevel(12000).
	/// Error handling mirrors FetchRoutine, with OnSubmitFailed doing the retry.
	/// </summary>
	private IEnumerator SubmitRoutine(string url, string content)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add(StringDecoder.pbf(""), StringDecoder.pbf("") + this.context.AuthToken);
		dictionary[StringDecoder.pbf("")] = StringDecoder.pbf("");
		dictionary[StringDecoder.pbf("")] = StringDecoder.pbf("");
		JsonData jsonData = new JsonData();
		jsonData[StringDecoder.pbf("K29udGVudA==")] = content;
		jsonData[StringDecoder.pbf("LWRo")] = this.EncodeLevel(this.storedLevel - GameUtils.SignedOffsets[2]);
		WWW www = new WWW(url, Encoding.UTF8.GetBytes(jsonData.ToJson()), dictionary);
		yield return www;
		bool flag2 = www.error != null;
		if (flag2)
		{
			bool flag3 = www.error.Contains(StringDecoder.pbf("fDAx"));
			if (flag3)
			{
				this.context.Dialog.HideDialog(false);
				this.context.Dialog.ShowSilent(StringDecoder.pbf(""));
			}
			else
			{
				this.OnSubmitFailed(www.error, content);
			}
		}
		else
		{
			JsonData jsonData2 = JsonMapper.ToObject(www.text);
			this.context.Dialog.HideDialog(false);
			string code = jsonData2[StringDecoder.pbf("K29kZQ==")].ToString();
			if (!(code == StringDecoder.pbf("ejAw")))
			{
				if (!(code == StringDecoder.pbf("ejAxMQ==")))
				{
					if (!(code == StringDecoder.pbf("ejAwNg==")))
					{
						this.context.Dialog.ShowDialog(jsonData2[StringDecoder.pbf("JXNn")].ToString(), true);
					}
					else
					{
						this.context.Dialog.HideDialog(false);
						this.context.Dialog.ShowSilent(StringDecoder.pbf(""));
					}
				}
				else
				{
					this.context.Dialog.HideDialog(false);
					this.context.Dialog.ShowSilent(StringDecoder.pbf(""));
				}
			}
			else
			{
				string text = "";
				// A claim stamp is written to a fixed LzMap key first. The status part before '|'
				// is then read back, so the check below sees whatever UpdateLzRecord actually
				// kept.
				this.context.GetSession().UpdateLzRecord(StringDecoder.pbf("OWQ="), this.BuildClaimStamp());
				code = this.context.GetSession().LzMap[StringDecoder.pbf("OWQ=")].ToString().Split(new char[]
				{
					'|'
				})[0];
				// Thanks to short-circuiting, the second UpdateLzRecord runs only when the status
				// matches. The 12-count bonus is granted only when that update also returns true.
				bool flag4 = code == StringDecoder.pbf("eQ==") && this.context.GetSession().UpdateLzRecord(StringDecoder.pbf("OWQ="), StringDecoder.pbf("enw=") + GameUtils.UnixToLocalDate(this.context.pendingSeconds));
				if (flag4)
				{
					text = StringDecoder.pbf("");
					this.context.GetSession().AddIdleCount(12);
					this.countText.text = string.Format(StringDecoder.pbf(""), this.context.GetSession().GetIdleCount());
				}
				// After the result dialog, GrantRewards writes slot stamps for the level, and
				// ShowDetails redraws the content and rebuilds the slots from those stamps, so
				// GrantRewards must come first.
				this.context.Dialog.ShowDialog(StringDecoder.pbf("") + (this.storedLevel - GameUtils.SignedOffsets[2]) + text, true);
				this.GrantRewards(this.storedLevel - GameUtils.SignedOffsets[2]);
				this.ShowDetails(this.pendingContent, this.EncodeLevel(this.storedLevel - GameUtils.SignedOffsets[2]));
				this.context.ScheduleRefresh();
			}
		}
		yield break;
	}

	/// <summary>
	/// Uses the same one-retry pattern as OnFetchFailed, resending the same content to another URL.
	/// </summary>
	public void OnSubmitFailed(string error, string content)
	{
		bool flag = !this.submitRetried;
		if (flag)
		{
			base.StartCoroutine(this.SubmitRoutine(StringDecoder.pbk(""), content));
			this.submitRetried = true;
		}
		else
		{
			this.context.Dialog.HideDialog(false);
			this.context.Dialog.ShowDialog(error, true);
		}
	}

	/// <summary>
	/// storedLevel and pendingContent must be set before the coroutine starts, because
	/// SubmitRoutine reads both of them.
	/// </summary>
	public void StartSubmit(string content, int level)
	{
		this.storedLevel = level + GameUtils.SignedOffsets[2];
		this.pendingContent = content;
		this.context.Dialog.ShowSilent(StringDecoder.pbl(""));
		this.submitRetried = false;
		base.StartCoroutine(this.SubmitRoutine(StringDecoder.pbl(""), content));
	}

	/// <summary>
	/// Converts the integer to decimal text, then applies ten chained Replace calls. Each call
	/// works on the previous result, so a later call also rewrites characters an earlier one
	/// produced.
	/// </summary>
	public string EncodeLevel(int level)
	{
		return (level + "").Replace(StringDecoder.pbm("pw=="), StringDecoder.pbm("7w==")).Replace(StringDecoder.pbm("pg=="), StringDecoder.pbm("8w==")).Replace(StringDecoder.pbm("pQ=="), StringDecoder.pbm("4w==")).Replace(StringDecoder.pbm("pA=="), StringDecoder.pbm("/g==")).Replace(StringDecoder.pbm("ow=="), StringDecoder.pbm("+A==")).Replace(StringDecoder.pbm("og=="), StringDecoder.pbm("5Q==")).Replace(StringDecoder.pbm("oQ=="), StringDecoder.pbm("4A==")).Replace(StringDecoder.pbm("oA=="), StringDecoder.pbm("5w==")).Replace(StringDecoder.pbm("rw=="), StringDecoder.pbm("7g==")).Replace(StringDecoder.pbm("rg=="), StringDecoder.pbm("8g=="));
	}

	/// <summary>
	/// Applies its own chain of ten replacements, then int.Parse. If the result is not integer
	/// text, int.Parse throws FormatException.
	/// </summary>
	public int DecodeLevel(string text)
	{
		text = text.Replace(StringDecoder.pbn("vQ=="), StringDecoder.pbn("9Q==")).Replace(StringDecoder.pbn("oQ=="), StringDecoder.pbn("9A==")).Replace(StringDecoder.pbn("sQ=="), StringDecoder.pbn("9w==")).Replace(StringDecoder.pbn("rA=="), StringDecoder.pbn("9g==")).Replace(StringDecoder.pbn("qg=="), StringDecoder.pbn("8Q==")).Replace(StringDecoder.pbn("tw=="), StringDecoder.pbn("8A==")).Replace(StringDecoder.pbn("sg=="), StringDecoder.pbn("8w==")).Replace(StringDecoder.pbn("tQ=="), StringDecoder.pbn("8g==")).Replace(StringDecoder.pbn("vA=="), StringDecoder.pbn("/Q==")).Replace(StringDecoder.pbn("oA=="), StringDecoder.pbn("/A=="));
		return int.Parse(text);
	}

	public void TryEnter()
	{
		// A pendingSeconds of zero or less blocks entry. The same value provides the local date
		// used for every slot stamp.
		bool flag = this.context.pendingSeconds <= 0L;
		if (flag)
		{
			this.context.Dialog.ShowDialog(StringDecoder.pbo(""), true);
		}
		else
		{
			base.gameObject.SetActive(true);
			// The result panel stays hidden until a successful fetch calls ShowDetails.
			this.resultPanel.gameObject.SetActive(false);
			this.Refresh();
		}
	}

	/// <summary>
	/// With null content this only shows the panels, updates the count and rebuilds the slots.
	/// Otherwise the record is loaded with SignedOffsets[3] added to the decoded level, or with the
	/// offset alone when the code equals the default marker.
	/// </summary>
	public void ShowDetails(string content, string code)
	{
		base.gameObject.SetActive(true);
		this.resultPanel.gameObject.SetActive(true);
		this.countText.text = string.Format(StringDecoder.pbp(""), this.context.GetSession().GetIdleCount());
		bool flag = content != null;
		if (flag)
		{
			int num = GameUtils.SignedOffsets[3];
			bool flag2 = code != StringDecoder.pbp("9np6");
			if (flag2)
			{
				num = this.DecodeLevel(code) + GameUtils.SignedOffsets[3];
			}
			this.currentSave = GameSave.LoadFromSave(content, num);
			this.detailText.text = string.Format(StringDecoder.pbp(""), new object[]
			{
				this.currentSave.nickName,
				this.currentSave.Profile.menPai,
				UnitCatalog.GetInstance().ResolveCode(this.currentSave.Profile.menPai, this.currentSave.Profile.GetProLevel()),
				this.currentSave.GetColumnX(),
				this.currentSave.GetDepthZ(),
				this.currentSave.GetLevelIndex()
			});
		}
		this.RefreshSlots();
	}

	private string BuildClaimStamp()
	{
		// Produces "1|" followed by the local date, meaning status 1 stamped today. RefreshSlots
		// compares the part after the last '|' against today's date.
		return 1 + "|" + GameUtils.UnixToLocalDate(this.context.pendingSeconds);
	}

	/// <summary>
	/// Slot i unlocks when score is strictly above 5000 + (5000 + 1500i)·i. The thresholds are
	/// 5000, 11500, 21000, 33500, 49000, 67500 and 89000, so a score of 21000 unlocks keys "0" and
	/// "1" only.
	/// </summary>
	public void GrantRewards(int score)
	{
		for (int i = 0; i < 7; i++)
		{
			bool flag = score > 5000 + (5000 + i * 1500) * i;
			if (flag)
			{
				this.context.GetSession().UpdateLzRecord(i + "", this.BuildClaimStamp());
			}
		}
	}

	public void RefreshSlots()
	{
		// Seven prefabs are spawned only when the container is empty. Later calls reuse children 0
		// to 6 by index.
		bool flag = this.slotContainer.childCount == 0;
		for (int i = 0; i < 7; i++)
		{
			Transform transform;
			bool flag4 = flag;
			if (flag4)
			{
				transform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.pbr("j3RlbUxa")).transform;
				transform.SetParent(this.slotContainer);
				transform.localScale = Vector3.one;
			}
			else
			{
				transform = this.slotContainer.GetChild(i);
			}
			int slotNumber = i + 1;
			string key = i + "";
			Button btn = transform.Find(StringDecoder.pbr("hHV0dG9u")).GetComponent<Button>();
			transform.Find(StringDecoder.pbr("")).GetComponent<Text>().text = string.Format(StringDecoder.pbr("vTB95oqK6ZKl5YyZCuadoeS7tu+8muivhOWIhuWIsOi+vnsxfQ=="), slotNumber, 5000 + (5000 + i * 1500) * i);
			bool flag5 = this.context.GetSession().LzMap.Contains(key);
			if (flag5)
			{
				string[] array2 = this.context.GetSession().LzMap[key].ToString().Split(new char[]
				{
					'|'
				});
				// A stamp from an earlier date is reset to a fixed status before the branch below,
				// so claims only last for the day they were stamped.
				bool flag6 = array2[array2.Length - 1] != GameUtils.UnixToLocalDate(this.context.pendingSeconds);
				if (flag6)
				{
					array2[0] = StringDecoder.pbr("9g==");
				}
				// One status value gives a disabled button with the default label, another gives
				// an enabled one, and a third gives a disabled button with a different label. A
				// missing key is also disabled.
				string text = array2[0];
				if (!(text == StringDecoder.pbr("9g==")))
				{
					if (!(text == StringDecoder.pbr("9w==")))
					{
						if (text == StringDecoder.pbr("9A=="))
						{
							btn.GetComponentInChildren<Text>().text = StringDecoder.pbr("I7ey6aKG");
							btn.interactable = false;
						}
					}
					else
					{
						btn.GetComponentInChildren<Text>().text = StringDecoder.pbr("L6KG5Y+W");
						btn.interactable = true;
					}
				}
				else
				{
					btn.GetComponentInChildren<Text>().text = StringDecoder.pbr("L6KG5Y+W");
					btn.interactable = false;
				}
			}
			else
			{
				btn.GetComponentInChildren<Text>().text = StringDecoder.pbr("L6KG5Y+W");
				btn.interactable = false;
			}
			// The buttons are reused across calls, so old handlers are removed first to keep
			// clicks from stacking.
			btn.onClick.RemoveAllListeners();
			// key and slotNumber are per-iteration locals, so each handler sees its own slot. A
			// successful claim adds slotNumber idle counts, for example 3 for the third slot.
			btn.onClick.AddListener(delegate()
			{
				NativeAudio.GetInstance().PlayCue(StringDecoder.pbg(""), null);
				this.needsSave = true;
				bool flag7 = this.context.GetSession().UpdateLzRecord(key, StringDecoder.pbg("s3w=") + GameUtils.UnixToLocalDate(this.context.pendingSeconds));
				if (flag7)
				{
					btn.GetComponentInChildren<Text>().text = StringDecoder.pbg("ZLey6aKG");
					btn.interactable = false;
					this.context.Dialog.ShowDialog(StringDecoder.pbg("") + slotNumber, true);
					this.context.GetSession().AddIdleCount(slotNumber);
					this.countText.text = string.Format(StringDecoder.pbg(""), this.context.GetSession().GetIdleCount());
				}
			});
		}
	}

	/// <summary>
	/// Picks 8 pool entries with replacement, then makes 16 draws from those 8, adding a suffix to
	/// each. The counts therefore always sum to 16, with at most 8 distinct keys.
	/// </summary>
	public void RollCodes()
	{
		Hashtable hashtable = new Hashtable();
		List<string> list = new List<string>();
		for (int i = 0; i < 8; i++)
		{
			list.Add(this.codePool[UnityEngine.Random.Range(0, this.codePool.Length)]);
		}
		for (int j = 0; j < 16; j++)
		{
			string key = list[UnityEngine.Random.Range(0, list.Count)] + StringDecoder.pbs("");
			bool flag = hashtable[key] == null;
			if (flag)
			{
				hashtable.Add(key, 1);
			}
			else
			{
				hashtable[key] = (int)hashtable[key] + 1;
			}
		}
		string text = "";
		// Each distinct key is added to the current city's records with its count and gets one
		// line in the dialog text. Hashtable order is not defined, so the line order varies.
		foreach (object obj in hashtable)
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
			text = text + (string)dictionaryEntry.Key + StringDecoder.pbs("zZc=") + (int)dictionaryEntry.Value + StringDecoder.pbs("BA==");
			this.context.GetCurrentCity().records.AddItem((string)dictionaryEntry.Key, (int)dictionaryEntry.Value);
		}
		this.context.Dialog.ShowDialog(text, true);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// The refresh is scheduled only while the board is inactive. Otherwise needsSave stays set
		// for a later disable.
		bool flag = !this.context.Board.gameObject.activeSelf && this.needsSave;
		if (flag)
		{
			this.needsSave = false;
			this.context.ScheduleRefresh();
		}
	}
}
