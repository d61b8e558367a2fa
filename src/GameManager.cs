/*
 * Keeps shared name tables built in the constructor and, through the GameScreen given to
 * SetContext, reads and changes the session's ctyInfoMap of ProgressRecord entries keyed by name.
 * SetContext must be called before any member that touches context. UpdateMapEvents counts down
 * the session's mapTime and, when the countdown expires, settles pending "owner-separator-owner"
 * strings, assigns owners to four randomly drawn names, builds one message and shows it in the
 * dialog. BuildTask turns a record's owner string into a Card whose kind depends on that string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameManager
{
	/// <summary>
	/// The first three Adds fill nameTiers indexes 0, 1 and 2, which UpdateMapEvents draws from by
	/// city level, so their order fixes each tier. The four RegisterGroup calls then fill
	/// groupRegistry.
	/// </summary>
	private GameManager()
	{
		this.nameTiers.Add(new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.nameTiers.Add(new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.nameTiers.Add(new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.RegisterGroup(global::StringDecoder.DecodeName(""), new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.RegisterGroup(global::StringDecoder.DecodeName(""), new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.RegisterGroup(global::StringDecoder.DecodeName(""), new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
		this.RegisterGroup(global::StringDecoder.DecodeName(""), new string[]
		{
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName(""),
			global::StringDecoder.DecodeName("")
		});
	}

	public void SetContext(GameScreen a)
	{
		this.context = a;
	}

	public GameScreen GetContext()
	{
		return this.context;
	}

	/// <summary>
	/// Creates the record on first lookup, so callers always get a record back. The new record's
	/// IsActive is computed in the ProgressRecord constructor.
	/// </summary>
	public ProgressRecord GetOrAddRecord(string a)
	{
		Hashtable ctyInfoMap = this.context.GetSession().ctyInfoMap;
		if (ctyInfoMap[a] == null)
		{
			ctyInfoMap.Add(a, new ProgressRecord(a));
		}
		return (ProgressRecord)ctyInfoMap[a];
	}

	/// <summary>
	/// Resets mapTime only when no record blocks the reset. With a true, any owned record blocks
	/// it; with a false, only an owner containing the DecodeMarker result does. For example,
	/// a=false and a single record owned by a plain name leads to mapTime = 0, and an empty map
	/// always leads to a reset.
	/// </summary>
	public void ResetMapTimer(bool a)
	{
		foreach (DictionaryEntry entry in this.context.GetSession().ctyInfoMap)
		{
			ProgressRecord record = (ProgressRecord)entry.Value;
			if (record.Owner != null)
			{
				if (a)
				{
					return;
				}
				if (record.Owner.Contains(global::StringDecoder.DecodeMarker("mg==")))
				{
					return;
				}
			}
		}
		this.context.GetSession().mapTime = 0;
	}

	public bool IsSpecialName(string a)
	{
		string[] array = this.specialNames;
		for (int i = 0; i < array.Length; i++)
		{
			// The comparison is an exact ordinal string match.
			if (array[i] == a)
			{
				return true;
			}
		}
		return false;
	}

	public void RegisterGroup(string a, params string[] names)
	{
		// Assigning through the indexer replaces any existing group with the same key instead of
		// throwing.
		this.groupRegistry[a] = names;
	}

	/// <summary>
	/// Returns at once when GameProgress is 3 or more. Otherwise mapTime drops by one on every call
	/// while the board is hidden, but only on calls where GetTime is even while the board is shown.
	/// </summary>
	public void UpdateMapEvents(bool a)
	{
		if (this.context.GetSession().GameProgress >= 3)
		{
			return;
		}
		if (this.context.Board.gameObject.activeSelf)
		{
			if (this.context.GetSession().GetTime() % 2 == 0)
			{
				this.context.GetSession().mapTime--;
			}
		}
		else
		{
			this.context.GetSession().mapTime--;
		}
		// The event needs both an expired countdown and a true argument. Until a call passes true,
		// mapTime keeps falling below zero.
		if (this.context.GetSession().mapTime <= 0 && a)
		{
			// The integer Random.Range excludes its upper bound, so the new countdown is 8 to 13
			// times 12, which is 96 to 156.
			this.context.GetSession().mapTime = Random.Range(8, 14) * 12;
			List<string> list = new List<string>();
			// The candidate pool grows with level. At 55 or higher it holds 3 names from tier 2, 3
			// from tier 1 and 5 from tier 0, for 11 in total; from 30 to 54 it holds 8; from 1 to
			// 29 it holds 5. Names are drawn with replacement, so a name can appear twice.
			int level = this.context.GetCurrentCity().GetLevel();
			if (level >= 55)
			{
				for (int i = 0; i < 3; i++)
				{
					list.Add(this.nameTiers[2][Random.Range(0, this.nameTiers[2].Length)]);
				}
			}
			if (level >= 30)
			{
				for (int j = 0; j < 3; j++)
				{
					list.Add(this.nameTiers[1][Random.Range(0, this.nameTiers[1].Length)]);
				}
			}
			if (level >= 1)
			{
				for (int k = 0; k < 5; k++)
				{
					list.Add(this.nameTiers[0][Random.Range(0, this.nameTiers[0].Length)]);
				}
			}
			string text = "";
			// First pass: each city item whose target owner contains the separator is settled to
			// the part after the separator, and a line is appended to text. The line has one form
			// when the part before is the current menPai and another form, naming that part,
			// otherwise.
			foreach (object obj in this.context.Hud2.GetCityItems())
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
				ShopItemButton button = (ShopItemButton)dictionaryEntry.Value;
				ProgressRecord target = button.target;
				if (target != null && target.Owner != null && target.Owner.Contains(global::StringDecoder.DecodeEventText("PQ==")))
				{
					string[] array = target.Owner.Split(new string[]
					{
						global::StringDecoder.DecodeEventText("PQ==")
					}, StringSplitOptions.None);
					target.Owner = array[1];
					if (array[0] == this.context.GetCurrentCity().menPai)
					{
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							global::StringDecoder.DecodeEventText(""),
							button.GetCityId(),
							global::StringDecoder.DecodeEventText(""),
							array[1],
							global::StringDecoder.DecodeEventText("")
						});
					}
					else
					{
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							array[0],
							global::StringDecoder.DecodeEventText("ppqE"),
							button.GetCityId(),
							global::StringDecoder.DecodeEventText(""),
							array[1],
							global::StringDecoder.DecodeEventText("")
						});
					}
				}
			}
			// Draws one name from UnitCatalog other than the current menPai. If none comes back,
			// the loop is skipped and only the settled text is shown.
			List<string> picks = UnitCatalog.GetInstance().PickExcluding(this.context.GetCurrentCity().menPai, 1);
			GameUtils.ShuffleStringListInPlace(list);
			if (picks.Count > 0)
			{
				// Reads list[0] to list[3], so the list needs at least four entries. The level
				// branches give five or more for any level of 1 or higher.
				for (int l = 0; l < 4; l++)
				{
					string cityName = list[l];
					ProgressRecord record = this.GetOrAddRecord(cityName);
					// An already contested owner is skipped. An owner equal to the current menPai
					// is contested only when the pick's sect has earned under 1000 coins and there
					// are at least 3 home cities. Any other owner is contested unless it already
					// equals the pick. A contested owner becomes "owner-separator-pick", which the
					// first pass of the next event settles to the pick.
					if (record.Owner != null)
					{
						if (record.Owner.Contains(global::StringDecoder.DecodeEventText("PQ==")))
						{
							// A continue skips the redraw at the end of the loop, so the next slot
							// reuses the same pick.
							continue;
						}
						if (record.Owner == this.context.GetCurrentCity().menPai)
						{
							if (this.context.GetSession().GetSect(picks[0]).GetCoinsEarned() >= 1000 || this.context.Hud2.CountHomeCities() < 3)
							{
								continue;
							}
							string text2 = text;
							text = string.Concat(new string[]
							{
								text2,
								global::StringDecoder.DecodeEventText(""),
								cityName,
								global::StringDecoder.DecodeEventText(""),
								picks[0],
								global::StringDecoder.DecodeEventText("")
							});
						}
						else
						{
							if (picks[0] == record.Owner)
							{
								continue;
							}
							string text2 = text;
							text = string.Concat(new string[]
							{
								text2,
								picks[0],
								global::StringDecoder.DecodeEventText(""),
								record.Owner,
								global::StringDecoder.DecodeEventText("ppqE"),
								cityName,
								global::StringDecoder.DecodeEventText("")
							});
						}
						record.Owner = record.Owner + global::StringDecoder.DecodeEventText("PQ==") + picks[0];
					}
					else
					{
						// An unowned record goes straight to the pick, without a contested stage.
						record.Owner = picks[0];
						string text2 = text;
						text = string.Concat(new string[]
						{
							text2,
							cityName,
							global::StringDecoder.DecodeEventText(""),
							picks[0],
							global::StringDecoder.DecodeEventText("")
						});
					}
					picks = UnitCatalog.GetInstance().PickExcluding(this.context.GetCurrentCity().menPai, 1);
				}
			}
			// The dialog is shown even when text is still empty.
			this.context.Dialog.ShowDialog(text, true);
			this.context.Hud2.UpdateCityStates();
		}
	}

	public string GetRandomName()
	{
		return this.specialNames[Random.Range(0, this.specialNames.Length)];
	}

	/// <summary>
	/// Returns true only when the name is not a UnitCatalog slot and equals none of the listed
	/// decoded names. ProgressRecord uses this result as IsActive, which decides whether stamina
	/// and mood are saved.
	/// </summary>
	public bool IsAllowedName(string a)
	{
		return !UnitCatalog.GetInstance().IsSlot(a) && !(a == global::StringDecoder.DecodeAllowedName("H7Sb5bee")) && !(a == global::StringDecoder.DecodeAllowedName("HK6B5bee")) && !(a == global::StringDecoder.DecodeAllowedName("Hbic6JC95Z+O")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName("HIeJ5bee")) && !(a == global::StringDecoder.DecodeAllowedName("HIW05bee")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName("EJeu5YmR5bKt")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName("")) && !(a == global::StringDecoder.DecodeAllowedName(""));
	}

	public bool IsBlockedName(string a)
	{
		return (!UnitCatalog.GetInstance().IsSlot(a) && !(a == global::StringDecoder.DecodeBlockedName("mZeu5YmR5bKt")) && !(a == global::StringDecoder.DecodeBlockedName("")) && !(a == global::StringDecoder.DecodeBlockedName("")) && !(a == global::StringDecoder.DecodeBlockedName("lqCR5p6X"))) && !(a == global::StringDecoder.DecodeBlockedName(""));
	}

	public bool IsRestrictedName(string a)
	{
		// Returns true whenever the board is hidden; otherwise it runs the same kind of
		// slot-and-name test as IsBlockedName.
		return !this.context.Board.gameObject.activeSelf || (!UnitCatalog.GetInstance().IsSlot(a) && !(a == global::StringDecoder.DecodeRestrictedName("")) && !(a == global::StringDecoder.DecodeRestrictedName("RZeu5YmR5bKt")) && !(a == global::StringDecoder.DecodeRestrictedName("")) && !(a == global::StringDecoder.DecodeRestrictedName("SqCR5p6X"))) && !(a == global::StringDecoder.DecodeRestrictedName(""));
	}

	/// <summary>
	/// Returns null when the name has no record, or when the owner is exactly the current menPai.
	/// Owner must be non-null, because Contains is called on it directly.
	/// </summary>
	public Card BuildTask(string a)
	{
		if (!this.context.GetSession().ctyInfoMap.Contains(a))
		{
			return null;
		}
		ProgressRecord record = (ProgressRecord)this.context.GetSession().ctyInfoMap[a];
		Card.CardKind kind = Card.CardKind.Plain;
		Card card = new Card(this.context, a, kind);
		card.AddSuiconGroup(this.context.GetSession());
		if (record.Owner.Contains(global::StringDecoder.DecodeTaskText("2w==")))
		{
			kind = Card.CardKind.Epic;
			// The split uses '|' regardless of the decoded marker tested above. array[0] and
			// array[1] are then read as the two owner parts.
			string[] array = record.Owner.Split(new char[]
			{
				'|'
			});
			if (array != null && array.Length != 0)
			{
				// When the first part is the current menPai, three identical lines go into the
				// first choice group and the second part's lines become a new group. Otherwise
				// each part becomes its own group.
				if (array[0] == this.context.GetCurrentCity().menPai)
				{
					List<string> list = new List<string>();
					for (int i = 0; i < 3; i++)
					{
						list.Add(global::StringDecoder.DecodeTaskText("yV8=") + this.context.GetCurrentCity().menPai + global::StringDecoder.DecodeTaskText("Qryf5a2Q"));
					}
					card.ChoiceGroups[0].AddRange(list);
					List<string> list2 = TimedMessageController.Instance().BuildLines(array[1], false, 0);
					card.AddGroup(list2);
				}
				else
				{
					card.AddGroup(TimedMessageController.Instance().BuildLines(array[0], false, 0));
					card.AddGroup(TimedMessageController.Instance().BuildLines(array[1], false, 0));
				}
			}
		}
		else
		{
			if (record.Owner == this.context.GetCurrentCity().menPai)
			{
				return null;
			}
			kind = Card.CardKind.Rare;
			card.SetKind(kind);
			card.AddGroup(TimedMessageController.Instance().BuildLines(record.Owner, false, 0));
		}
		// By this point kind is Epic or Rare on every path that reaches here; Plain is used only
		// to construct the card.
		card.SetKind(kind);
		return card;
	}

	public static GameManager GetInstance()
	{
		if (GameManager.instance == null)
		{
			GameManager.instance = new GameManager();
		}
		return GameManager.instance;
	}

	private static GameManager instance;

	private GameScreen context;

	private List<string[]> nameTiers = new List<string[]>();

	private string[] specialNames = new string[]
	{
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName(""),
		global::StringDecoder.DecodeName("")
	};

	/// <summary>
	/// Maps a group key to its string[] of names. It is public, so any caller can change it.
	/// </summary>
	public Hashtable groupRegistry = new Hashtable();
}
