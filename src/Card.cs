using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Card
{
	/// <summary>
	/// Lookup key stored by Init; Init's branches compare it in order against fixed strings, and
	/// GetKey returns it.
	/// </summary>
	public string Key;
	protected int Level;
	public string Label;
	protected GameScreen Owner;
	public string Description;
	/// <summary>
	/// Names separated by the ideographic comma '、'. RollPicks splits it and gives earlier names
	/// more weight.
	/// </summary>
	public string PrimaryNames;
	/// <summary>
	/// Uses the same '、' separator. RollPicks reads its Length without a null check, so it must
	/// hold a string before that call; an empty string skips the secondary draws.
	/// </summary>
	public string SecondaryNames;
	public int Weight;
	public GameSave Stats;
	public ProgressRecord Profile;
	public CardKind Kind;
	/// <summary>
	/// Pool and poolSize are set together by SetCardPool, and FillRandomCards reads both to top
	/// Cards up, so they must stay in step.
	/// </summary>
	public string[] Pool;
	private int poolSize;

	/// <summary>
	/// Ordered list of choice groups. Consume edits ChoiceGroups[0] and expects it to be the group
	/// it added first (suicon or plain).
	/// </summary>
	public List<List<string>> ChoiceGroups = new List<List<string>>();
	/// <summary>
	/// Text lines filled by FillLines, FillLinesFrom and AddLines; the Fill* methods count existing
	/// entries toward their target.
	/// </summary>
	public List<string> Lines = new List<string>();
	public List<string> Extras = new List<string>();
	public List<string> Adjectives = new List<string>();
	public List<string> Nouns = new List<string>();
	public List<string> Verbs = new List<string>();
	public List<string> Titles = new List<string>();
	public List<string> Prefixes = new List<string>();
	public List<string> Suffixes = new List<string>();
	/// <summary>
	/// Resolved items. FillCards, FillCardsFrom and FillRandomCards only add while Count is below
	/// their target, so items already present reduce how many new ones are drawn.
	/// </summary>
	public List<ItemBase> Cards = new List<ItemBase>();
	/// <summary>
	/// Consume stores the key 1 here when it builds the extra group from zjStr; Hashtable.Add
	/// throws on a duplicate key, so that key can be added only once per card.
	/// </summary>
	public Hashtable Tallies = new Hashtable();
	protected Hashtable Flags = new Hashtable();

	public void SetKind(CardKind kind)
	{
		Kind = kind;
	}

	public Card(GameScreen screen)
	{
	}

	/// <summary>
	/// Profile is fetched before Init runs, because FillLines and FillCards inside Init read
	/// Profile.IsActive and the profile's mood and stamina.
	/// </summary>
	public Card(GameScreen screen, string name, CardKind kind)
	{
		Profile = GameManager.GetInstance().GetOrAddRecord(name);
		Init(screen, name, kind);
	}

	/// <summary>
	/// Returns a Hashtable of name → count. Each stamina point draws one name from PrimaryNames
	/// with positional weight and adds 1 to it. Each mood point then has a 49-in-100 chance to pick
	/// a SecondaryNames entry uniformly and add 1 plus a random bonus below the session word level.
	/// Names drawn in both passes accumulate into one entry.
	/// </summary>
	public Hashtable RollPicks(int count)
	{
		// Stamina sets the number of primary draws; zero or a negative value skips the whole
		// primary block.
		int rolls = Profile.GetStamina();
		Hashtable picks = new Hashtable();
		if (rolls > 0)
		{
			string[] names = PrimaryNames.Split('、');
			List<string> weighted = new List<string>();
			for (int i = 0; i < names.Length; i++)
			{
				// Name i is copied names.Length - i + 2 times. With three names the copies are 5,
				// 4 and 3 out of 12, so the first name wins 5/12 of the draws and the last still
				// gets 3/12.
				int copies = names.Length - i + 2;
				for (int j = 0; j < copies; j++)
				{
					weighted.Add(names[i]);
				}
			}

			for (int k = 0; k < rolls; k++)
			{
				string pick = weighted[Random.Range(0, weighted.Count)];
				// The first hit on a name creates its entry with 1, and later hits increment it,
				// so the values are counts, not flags.
				if (!picks.Contains(pick))
				{
					picks.Add(pick, 1);
				}
				else
				{
					picks[pick] = (int)picks[pick] + 1;
				}
			}
		}

		// rolls is reused here for the mood count, which drives the secondary pass.
		rolls = Profile.GetMood();
		if (SecondaryNames.Length > 0 && rolls > 0)
		{
			string[] extraNames = SecondaryNames.Split('、');
			for (int k = 0; k < rolls; k++)
			{
				// Random.Range(0, 100) yields 0–99, so only 51–99 pass: 49 chances in 100 per mood
				// point.
				if (Random.Range(0, 100) > 50)
				{
					string pick = extraNames[Random.Range(0, extraNames.Length)];
					if (!picks.Contains(pick))
					{
						// The int Random.Range excludes its maximum, so with a word level of 3 the
						// bonus is 0–2 and the added amount is 1–3.
						picks.Add(pick, 1 + Random.Range(0, Owner.GetSession().GetWordLevel()));
					}
					else
					{
						picks[pick] = (int)picks[pick] + 1 + Random.Range(0, Owner.GetSession().GetWordLevel());
					}
				}
			}
		}

		return picks;
	}

	/// <summary>
	/// Returns the fixed string of the first name that matches in this chain of equality tests
	/// against StringDecoder values. Checks run top to bottom and stop at the first match. A name
	/// that matches nothing returns null, so callers must handle null, unlike GetTitleAlias, which
	/// returns an empty string.
	/// </summary>
	public static string LookupDescription(string name)
	{
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L4u844CB5q+S6JuHfOatouihgOiNieOAgeawtOaenOOAgeadvuWtkOOAgemdkua8huacqOOAgea1geacqOOAgeicguicnOOAgeeliOaEv+efs3zni7znmq7jgIHlhb3nrYvjgIHom4fog4bjgIHom4fnrYs=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L4u844CB5q+S6JuHfOatouihgOiNieOAgeWvkuahkeWPtuOAgemdkua8huacqOOAgeino+avkuiNieOAgem4o+mjjuefs+OAgeicguicnOOAgeazpeWyqeefs3zni7znmq7jgIHlhb3nrYvjgIHom4fog4bjgIHom4fnrYs=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L4u844CB5q+S6JuHfOatouihgOiNieOAgeawtOaenOOAgeWvkuahkeWPtuOAgemdkua8huacqOOAgeino+avkuiNieOAgeicguicnOOAgeazpeWyqeefs3zni7znmq7jgIHlhb3nrYvjgIHom4fog4bjgIHom4fnrYs=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L4y05a2QfOawtOaenOOAgeadvuWtkOOAgeaYjuebruiNieOAgeWknOa1t+ajoOOAgee0q+S4gemmmeOAgeicguicnOOAgeifoOahg3zlhb3nrYs=");
		if (name == StringDecoder.npc("LY2X5bGx"))
			return StringDecoder.npc("L4u844CB5bGx6LS8fOmxvOOAgeWxseazieawtOOAgeeJh+mdkuefs+OAgem4o+mjjuefs+OAgea1geacqOOAgeazpeWyqeefs+OAgei1pOmTnOefv3zlhb3nrYvjgIHni7znmq4=");
		if (name == StringDecoder.npc("LLi56Ziz5bGx"))
			return StringDecoder.npc("L4u844CB5bGx6LS844CB54y05a2QfOmxvOOAgeeJh+mdkuefs+OAgem4o+mjjuefs+OAgeWxseiMtuiKseOAgei1pOmTnOefv+OAgee6r+WHgOazieawtHzlhb3nrYvjgIHni7znmq4=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L4u844CB5bGx6LS844CB54y05a2QfOmxvOOAgem4o+mjjuefs+OAgeWxseazieawtOOAgeeJh+mdkuefs+OAgea1geacqOOAgeeliOaEv+efs3zlhb3nrYvjgIHni7znmq4=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("Lbeo5q+S6J+SfOatouihgOiNieOAgeino+avkuiNieOAgeaYjuebruiNieOAgeWvkuahkeWPtuOAgeWQq+e7neiNieOAgeeBteS7meiNiXzmr5Lon5Lljprnmq7jgIHmr5Lom4fniZk=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("L5m954y/fOWkqemdkuefs+OAgemHkeWImuefs+OAgemHkeeQieefs+OAgeiLjeiTneefs+OAgea1heWNsOefs+OAgemdkueCjuefs+OAgeaciOW9seefs+OAgei1pOe6ueefs3zlt6jlhb3nrYvjgIHnjJvlhb3nmq4=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("LbGx6LS85aS055uu44CB54aKfOmxvOOAgeeliOaEv+efs+OAgeWkqeadieacqOOAgeWdmuajmOaoqumqqOOAgeWkqemdkuefs+OAgee6r+WHgOazieawtOOAgemHkeWImuefs+OAgeaciOW9seefs+OAgea1heWNsOefs3zlnZrmo5jmqKrpqqjjgIHnhormjow=");
		if (name == StringDecoder.npc("LY+k5rih5bGx"))
			return StringDecoder.npc("LbGx6LS85aS055uu44CB54aK44CB55m954y/fOazpeWyqeefs+OAgei1pOmTnOefv+OAgee0q+aZtuOAgeiLjeiTneefs+OAgemdkueCjuefs+OAgeaciOW9seefs3zlt6jlhb3nrYvjgIHlnZrmo5jmqKrpqqjjgIHnhormjow=");
		if (name == StringDecoder.npc("LpiG5bGx"))
			return StringDecoder.npc("");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("IJ2Z6J2gfOaYjuebruiNieOAgeWvkuahkeWPtuOAgeWQq+e7neiNieOAgeWknOa1t+ajoOOAgee0q+S4gemmmeOAgee0q+m+meWFsOOAgeeBteS7meiNieOAgee0q+aqgOacqOaWmXw=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("IbuR546L6JuHfOaYjuebruiNieOAgeWxseiMtuiKseOAgeaciOW9seefs+OAgei1pOe6ueefs+OAgeW9pOWNjueOiXzom4fnjovpn6flsL4=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("IZuE6bmwfOawtOaenOOAgeWvkuahkeWPtuOAgeicgueOi+icnOOAgemjjue/juWPtnw=");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("");
		if (name == StringDecoder.npc(""))
			return StringDecoder.npc("");
		return null;
	}

	/// <summary>
	/// Stores the screen, key and kind, then fills content from the first branch whose fixed string
	/// equals Key. Most branches set Description and the two name lists, top up Lines (target 40 or
	/// 50) and Cards (target 15). One branch uses SetCardPool, and the last group uses FillExtras
	/// plus word lists. A key that matches no branch leaves every list as it was. Owner is assigned
	/// first because RollPicks later reads the session through it.
	/// </summary>
	public void Init(GameScreen screen, string name, CardKind kind)
	{
		Owner = screen;
		Key = name;
		Kind = kind;
		// A Skipped card keeps only Owner, Key and Kind; every list stays untouched.
		if (kind == CardKind.Skipped)
		{
			return;
		}

		string key = Key;
		if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			// The target of 40 applies only when Profile is inactive; an active profile makes
			// FillLines use its mood instead, and the same holds for FillCards with stamina.
			FillLines(40, StringDecoder.npd("PF/ni7w="), StringDecoder.npd("PF/mr5Lom4c="));
			// FillCards weights its arguments by position, so the order of these strings sets
			// their odds; the first is the most likely.
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd("tLC05p6c"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd("taWI5oS/55+z"));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(40, StringDecoder.npd("PF/ni7w="), StringDecoder.npd("PF/mr5Lom4c="));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(40, StringDecoder.npd("PF/ni7w="), StringDecoder.npd("PF/mr5Lom4c="));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd("tLC05p6c"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("tYy05a2Q");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("t4W9562L");
			FillLines(40, StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd("tLC05p6c"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tbSr5LiB6aaZ"), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd("up+g5qGD"));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(40, StringDecoder.npd("PF/lsbHotLw="), StringDecoder.npd("PF/ni7w="));
			FillCards(15, StringDecoder.npd("u7G8"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd(""), StringDecoder.npd("urWk6ZOc55+/"));
		}
		else if (key == StringDecoder.npd("tri56Ziz5bGx"))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(40, StringDecoder.npd("PF/lsbHotLw="), StringDecoder.npd("PF/ni7w="), StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd("u7G8"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("urWk6ZOc55+/"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(40, StringDecoder.npd("PF/lsbHotLw="), StringDecoder.npd("PF/ni7w="), StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd("u7G8"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd("taWI5oS/55+z"));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd("PF/ogIHomY4="), StringDecoder.npd("PF/ni67lrZA="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/nhoo="));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("uouN6JOd55+z"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("urWk57q555+z"));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""), StringDecoder.npd("PF/nhoo="));
			FillCards(15, StringDecoder.npd("u7G8"), StringDecoder.npd("taWI5oS/55+z"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			// Builds Cards from a pool of 50 strings instead of a weighted list. Each of the 15
			// items is drawn uniformly from the pool, so strings listed twice have double the
			// chance. Each item then receives one of four ClassName values at random.
			SetCardPool(15,
				StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tbqx5omL5aWX"), StringDecoder.npd(""), StringDecoder.npd("tZqu5ouz5aWX"),
				StringDecoder.npd("tZuY6JuH5ouz5aWX"), StringDecoder.npd("u5OB5ouz5aWX"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""),
				StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("t7yv5YiA"), StringDecoder.npd("u5uq6Iie5YiA"), StringDecoder.npd("u5OB5YiA"),
				StringDecoder.npd("urWk5rWq5YiA"), StringDecoder.npd("u5iU5YmR"), StringDecoder.npd(""), StringDecoder.npd("u5W/5YmR"), StringDecoder.npd(""),
				StringDecoder.npd("t7yv5byT"), StringDecoder.npd(""), StringDecoder.npd("u5W/5byT"), StringDecoder.npd(""), StringDecoder.npd(""),
				StringDecoder.npd("ur276KGM6KGj"), StringDecoder.npd(""), StringDecoder.npd("ur2v54ys55Sy"), StringDecoder.npd("u5OB5oiY6ZOg"), StringDecoder.npd(""),
				StringDecoder.npd(""), StringDecoder.npd("u6Oe6ZWW"), StringDecoder.npd("tK+S6KKW6ZKI"), StringDecoder.npd(""), StringDecoder.npd("triD5pif5by5"),
				StringDecoder.npd("u5OB56CC57KJ"), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd("tYuu5b+D6YWS"),
				StringDecoder.npd(""), StringDecoder.npd("u6Oe6ZWW"), StringDecoder.npd("tK+S6KKW6ZKI"), StringDecoder.npd(""), StringDecoder.npd("triD5pif5by5"),
				StringDecoder.npd("u5OB56CC57KJ"), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd("tYuu5b+D6YWS"));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""), StringDecoder.npd("PF/nhoo="), StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd("urWk6ZOc55+/"), StringDecoder.npd(""), StringDecoder.npd("uouN6JOd55+z"), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""), StringDecoder.npd("PF/nhoo="), StringDecoder.npd("PF/ni67lrZA="), StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd("u7G8"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("trmM5rKJ5pyo"), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd("PF/nmb3omY4="));
			FillCards(15, StringDecoder.npd("up+g5qGD"), StringDecoder.npd("trmM5rKJ5pyo"), StringDecoder.npd(""), StringDecoder.npd("upyC546L6Jyc"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			// The empty literal makes RollPicks skip its secondary pass for this key, since it
			// checks Length > 0.
			SecondaryNames = "";
			FillLines(50, StringDecoder.npd("PF/onZnonaA="));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tbSr5LiB6aaZ"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd("PF/pu5Hnjovom4c="));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("urWk57q555+z"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = "";
			FillLines(50, StringDecoder.npd("PF/pm4TpubA="));
			FillCards(15, StringDecoder.npd("tLC05p6c"), StringDecoder.npd(""), StringDecoder.npd("up+g5qGD"), StringDecoder.npd("upyC546L6Jyc"), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd("PF/lt6jnhoo="), StringDecoder.npd("PF/ni67njos="));
			FillCards(15, StringDecoder.npd("tLC05p6c"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			Description = StringDecoder.npd("");
			PrimaryNames = StringDecoder.npd("");
			SecondaryNames = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd(""));
			FillCards(15, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd("up+g5qGD"), StringDecoder.npd("upyC546L6Jyc"), StringDecoder.npd("urWk57q555+z"), StringDecoder.npd(""), StringDecoder.npd("tJat5YmR546J"));
		}
		else if (key == StringDecoder.npd(""))
		{
			// This branch sets only Description and Lines; Cards and the name lists keep whatever
			// they already held.
			Description = StringDecoder.npd("");
			FillLines(50, StringDecoder.npd("PF/lpKnngavng4jpuJ8="));
		}
		else if (key == StringDecoder.npd("tric6JC95Z+O"))
		{
			// With enabled set to true, FillExtras tops Extras up to 5 by uniform picks. The
			// word-list calls that follow append without a target, so calling Init again on the
			// same card would add these entries a second time.
			FillExtras(5, true, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp85Lic6JC95Z+OMQ=="), StringDecoder.npd("PF/ogIHkurp86ICB5Lq6X+W6n+ivnTE="), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd(""), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd("trmM5rKJ5pyo"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddAdjectives(StringDecoder.npd("u5W/5YmR"), StringDecoder.npd("u5iU5YmR"), StringDecoder.npd("u5OB5YiA"), StringDecoder.npd("u6Oe6ZWW"), StringDecoder.npd(""), StringDecoder.npd("u5OB56CC57KJ"));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd("t4eJ5bee"))
		{
			FillExtras(5, true, StringDecoder.npd("PF/ot6/kurp85YeJ5beeMQ=="), StringDecoder.npd(""), StringDecoder.npd("PF/ot6/kurp85YeJ5beeMw=="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp85YeJ5beeMg=="), StringDecoder.npd("PF/ogIHkurp85YeJ5beeMXzlrojln44="), StringDecoder.npd(""), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd(""), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd(""), StringDecoder.npd("uqej5q+S5Li5"));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd("tLWB5pyo"), StringDecoder.npd("trmM5rKJ5pyo"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddAdjectives(StringDecoder.npd("u5W/5byT"), StringDecoder.npd("t7yv5byT"), StringDecoder.npd("u6Oe6ZWW"), StringDecoder.npd(""), StringDecoder.npd("triD5pif5by5"), StringDecoder.npd("tK+S6KKW6ZKI"), StringDecoder.npd("u5OB56CC57KJ"));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd("t4W05bee"))
		{
			FillExtras(5, true, StringDecoder.npd("PF/oja/ogIHlpLR85YW05beeMXzoja/pk7rmiZPlt6U="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/oja/ogIHlpLR85YW05beeM3zoja/pk7rmiZPlt6U="), StringDecoder.npd("PF/ot6/kurp85YW05beeNA=="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp85YW05beeMg=="), StringDecoder.npd("PF/ogIHkurp85YW05beeNA=="), StringDecoder.npd(""), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd(""), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd(""), StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("taWI5oS/55+z"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("urWk57q555+z"));
			AddAdjectives(StringDecoder.npd("tZqu5ouz5aWX"), StringDecoder.npd("u5OB5ouz5aWX"), StringDecoder.npd(""), StringDecoder.npd("tbqx5omL5aWX"), StringDecoder.npd(""), StringDecoder.npd(""));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd("t66B5bee"))
		{
			FillExtras(5, true, StringDecoder.npd(""), StringDecoder.npd("PF/ot6/kurp85a6B5beeMnzotYzlnYrnnIvpl6g="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp85a6B5beeMXzlrojln44="), StringDecoder.npd("PF/ogIHkurp86ICB5Lq6X+W6n+ivnTE="), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd(""), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd(""), StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd("taWI5oS/55+z"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("urWk57q555+z"), StringDecoder.npd(""));
			AddAdjectives(StringDecoder.npd("u5W/5YmR"), StringDecoder.npd("u5iU5YmR"), StringDecoder.npd("u5W/5byT"), StringDecoder.npd("t7yv5byT"), StringDecoder.npd(""), StringDecoder.npd(""));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tYOk6YeO6IKJ"));
		}
		else if (key == StringDecoder.npd("tLSb5bee"))
		{
			FillExtras(5, true, StringDecoder.npd(""), StringDecoder.npd("PF/ot6/kurp85rSb5beeM3zotYzlnYrnnIvpl6g="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ot6/kurp85rSb5beeMw=="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp85rSb5beeM3zlrojln44="), StringDecoder.npd("PF/ogIHkurp85rSb5beeMw=="), StringDecoder.npd(""), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd(""), StringDecoder.npd("tJiO55uu5Li5"), StringDecoder.npd(""), StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tbSr5LiB6aaZ"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddAdjectives(StringDecoder.npd("u5OB5YiA"), StringDecoder.npd("t7yv5YiA"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tbqx5omL5aWX"), StringDecoder.npd(""), StringDecoder.npd("u5OB5oiY6ZOg"));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			FillExtras(5, true, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ot6/kurp86KW/5bmz5Z+OMnzotYzlnYrnnIvpl6g="), StringDecoder.npd("PF/ot6/kurp86KW/5bmz5Z+OM3zotYzlnYrnnIvpl6g="), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("PF/ogIHkurp86KW/5bmz5Z+OMXzlrojln44="), StringDecoder.npd(""), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd("up+g5qGD"));
			AddAdjectives(StringDecoder.npd("u5W/5byT"), StringDecoder.npd("t7yv5byT"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("tZqu5ouz5aWX"), StringDecoder.npd("u5OB5ouz5aWX"));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
		else if (key == StringDecoder.npd(""))
		{
			FillExtras(5, true, StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddTitles(StringDecoder.npd("uqej5q+S5Li5"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
			AddNouns(StringDecoder.npd("u4WS"), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd("upyC6Jyc"), StringDecoder.npd("up+g5qGD"));
			AddAdjectives(StringDecoder.npd("u5W/5byT"), StringDecoder.npd("t7yv5byT"), StringDecoder.npd("t7yv5YiA"), StringDecoder.npd("u6Oe6ZWW"), StringDecoder.npd(""), StringDecoder.npd("triD5pif5by5"), StringDecoder.npd("tK+S6KKW6ZKI"), StringDecoder.npd("u5OB56CC57KJ"));
			AddPrefixes(StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""), StringDecoder.npd(""));
		}
	}

	/// <summary>
	/// Factory that compares name, in order, against fixed StringDecoder values and constructs the
	/// first matching subclass with the same arguments. Any other name yields a plain Card. Consume
	/// always builds its card here, so a new subclass mapping belongs in this chain.
	/// </summary>
	public static Card Create(GameScreen screen, string name, CardKind kind)
	{
		if (name == StringDecoder.npe(""))
			return new GradeProfile(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new ShopProfile(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new EnemyCardDeck(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new PlayerCardDeck(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new RankPanel(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new MissionProfile(screen, name, kind);
		if (name == StringDecoder.npe(""))
			return new RaidProfile(screen, name, kind);
		return new Card(screen, name, kind);
	}

	/// <summary>
	/// Maps a few names to an alias and returns an empty string, never null, for any other name.
	/// </summary>
	public static string GetTitleAlias(string name)
	{
		if (name == StringDecoder.npf(""))
			return StringDecoder.npf("");
		if (name == StringDecoder.npf(""))
			return StringDecoder.npf("");
		if (name == StringDecoder.npf(""))
			return StringDecoder.npf("");
		if (name == StringDecoder.npf(""))
			return StringDecoder.npf("");
		if (name == StringDecoder.npf(""))
			return StringDecoder.npf("7HlzemRpemk=");
		if (name == StringDecoder.npf("bJyA6YGT5YmR6Zeo"))
			return StringDecoder.npf("92RqbWRpemk=");
		return "";
	}

	/// <summary>
	/// Creates a card and gives it its first choice group according to kind. Special cards also get
	/// a group built from the timed secondary message. Other kinds may get an extra group built
	/// from the session's zjStr. Hud2 is then hidden and the card is dispatched on EventBus as
	/// Code4, so listeners receive it with its groups already in place.
	/// </summary>
	public static void Consume(GameScreen screen, string name, CardKind kind)
	{
		Card card = Create(screen, name, kind);
		// Makes card.Kind equal kind before the switch and the dispatch, whatever the constructor
		// did with it.
		card.Kind = kind;
		switch (kind)
		{
			// Standard cards get only the suicon group: the fixed first entry plus the saved
			// suicongs when the save has any.
			case CardKind.Standard:
				card.AddSuiconGroup(screen.GetSession());
				break;
			case CardKind.Special:
				card.AddSuiconGroup(screen.GetSession());
				// The lines are built from the current secondary message before it is paused, so
				// the group reflects the message as it stood at that moment.
				card.AddGroup(TimedMessageController.Instance().BuildLines(TimedMessageController.Instance().SecondaryMessage.Message, false, 0));
				TimedMessageController.Instance().SecondaryMessage.Paused = true;
				break;
			default:
				// A plain group (only the fixed first entry) is used when UnitCatalog reports the
				// name as a slot or the kind is Passive, Quick or Swift; every other default kind
				// gets the suicon group.
				if (UnitCatalog.GetInstance().IsSlot(name) || kind == CardKind.Passive || kind == CardKind.Quick || kind == CardKind.Swift)
				{
					card.AddPlainGroup();
				}
				else
				{
					card.AddSuiconGroup(screen.GetSession());
				}

				if (screen.GetSession().zjStr != null)
				{
					// zjStr is read as at least two '|'-separated parts: parts[1] is compared to
					// the card's name, and parts[0] becomes the first entry of a new group.
					string[] parts = screen.GetSession().zjStr.Split('|');
					if (parts[1] == name)
					{
						List<string> group = new List<string>();
						group.Add(parts[0]);
						// Runs only when the city experience level is above 6 and a roll in 0–99
						// falls below 30 + level. At level 10 the roll must be under 40, which is
						// 40 chances in 100.
						if (screen.GetCurrentCity().GetExperienceLevel() > 6 && Random.Range(0, 100) < 30 + screen.GetCurrentCity().GetExperienceLevel())
						{
							// The skill power of a card created for parts[0] becomes the rank
							// argument that BuildLines uses for the related lines.
							int rank = CardFactory.GetInstance().CreateCard(parts[0], 0, -1, false, 1f).GetSkillPower();
							foreach (string line in TimedMessageController.Instance().BuildLines(StringDecoder.npg("/Iyh5aSp55uf"), true, rank))
							{
								// parts[0] is skipped because it already leads the group. Each
								// added line is removed from the first group so that no entry
								// appears in both groups.
								if (line != parts[0])
								{
									group.Add(line);
									card.ChoiceGroups[0].Remove(line);
								}
							}
						}

						// parts[0] is also removed from the first group, so it is offered only in
						// the new group.
						card.ChoiceGroups[0].Remove(parts[0]);
						card.AddGroup(group);
						card.Tallies.Add(1, StringDecoder.npg("/Iyh5aSp55uf"));
					}
				}
				break;
		}

		// The HUD is hidden before the dispatch, so listeners run with Hud2 already inactive.
		screen.Hud2.gameObject.SetActive(false);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, card);
	}

	/// <summary>
	/// Base cards have no subtitle; subclasses can override, and callers must accept null.
	/// </summary>
	public virtual string GetSubtitle()
	{
		return null;
	}

	/// <summary>
	/// Like GetSubtitle, returns null unless a subclass overrides it.
	/// </summary>
	public virtual string GetTooltip()
	{
		return null;
	}

	/// <summary>
	/// Appends each name in order, keeping duplicates and clearing nothing first. AddNouns,
	/// AddVerbs, AddTitles, AddPrefixes and AddSuffixes below do the same for their own lists.
	/// </summary>
	public void AddAdjectives(params string[] names)
	{
		foreach (string item in names)
		{
			Adjectives.Add(item);
		}
	}

	public void AddNouns(params string[] names)
	{
		foreach (string item in names)
		{
			Nouns.Add(item);
		}
	}

	public void AddVerbs(params string[] names)
	{
		foreach (string item in names)
		{
			Verbs.Add(item);
		}
	}

	public void AddTitles(params string[] names)
	{
		foreach (string item in names)
		{
			Titles.Add(item);
		}
	}

	public void AddPrefixes(params string[] names)
	{
		foreach (string item in names)
		{
			Prefixes.Add(item);
		}
	}

	public void AddSuffixes(params string[] names)
	{
		foreach (string item in names)
		{
			Suffixes.Add(item);
		}
	}

	/// <summary>
	/// Builds one group from the arguments and appends it after any existing groups. An entry that
	/// contains the nph marker is split on '|', and its first part is added int.Parse(parts[1])
	/// times. A count of 3 gives three copies, 0 or less gives none, and a non-numeric count makes
	/// int.Parse throw.
	/// </summary>
	public void AddChoiceGroup(params string[] names)
	{
		List<string> group = new List<string>();
		foreach (string item in names)
		{
			if (item.Contains(StringDecoder.nph("FA==")))
			{
				string[] parts = item.Split('|');
				int copies = int.Parse(parts[1]);
				for (int i = 0; i < copies; i++)
				{
					group.Add(parts[0]);
				}
			}
			else
			{
				group.Add(item);
			}
		}

		ChoiceGroups.Add(group);
	}

	/// <summary>
	/// Starts with the fixed okm entry. Saved suicongs are added only when count &gt; 2 and the
	/// save has at least one. Random entries from index 1 on are then removed until three remain,
	/// so the fixed entry always stays. With 5 suicongs the group of 6 loses 3 entries, keeping 2
	/// suicongs. Passing a System.Random makes the removals repeatable for a given seed; otherwise
	/// UnityEngine.Random is used.
	/// </summary>
	public void AddRandomSuiconGroup(PlayerSave save, int count = 1, System.Random random = null)
	{
		List<string> group = new List<string>();
		group.Add(StringDecoder.okm("uri76KeS"));
		if (count > 2 && save.suicongs.Count > 0)
		{
			foreach (string suicong in save.suicongs)
			{
				group.Add(suicong);
			}

			while (group.Count > 3)
			{
				if (random != null)
				{
					// The lower bound of 1 protects index 0, and the exclusive upper bound keeps
					// the index inside the list.
					group.RemoveAt(random.Next(1, group.Count));
				}
				else
				{
					group.RemoveAt(Random.Range(1, group.Count));
				}
			}
		}

		ChoiceGroups.Add(group);
	}

	/// <summary>
	/// Fixed first entry, followed by every saved suicong in save order when hasSuicong is set.
	/// </summary>
	public void AddSuiconGroup(PlayerSave save)
	{
		List<string> group = new List<string>();
		group.Add(StringDecoder.okm("uri76KeS"));
		if (save.hasSuicong)
		{
			group.AddRange(save.suicongs);
		}

		ChoiceGroups.Add(group);
	}

	/// <summary>
	/// A group holding only the fixed first entry; Consume uses it for slots and for Passive, Quick
	/// and Swift kinds.
	/// </summary>
	public void AddPlainGroup()
	{
		List<string> group = new List<string>();
		group.Add(StringDecoder.okm("uri76KeS"));
		ChoiceGroups.Add(group);
	}

	/// <summary>
	/// Copies the items into a new list, so later edits to the caller's list do not change the
	/// stored group, and the reverse.
	/// </summary>
	public void AddGroup(List<string> items)
	{
		List<string> group = new List<string>();
		group.AddRange(items);
		ChoiceGroups.Add(group);
	}

	/// <summary>
	/// Like AddGroup, but inserts at index 0 and shifts every other group back, which changes what
	/// Consume's ChoiceGroups[0] refers to.
	/// </summary>
	public void InsertGroupFirst(List<string> items)
	{
		List<string> group = new List<string>();
		group.AddRange(items);
		ChoiceGroups.Insert(0, group);
	}

	/// <summary>
	/// Tops Lines up to the target with uniform picks from strs; if Lines already holds that many,
	/// nothing is added. An active Profile replaces count with its mood. With a positive target and
	/// an empty strs, indexing the empty array throws.
	/// </summary>
	public void FillLines(int count, params string[] strs)
	{
		if (Profile.IsActive)
		{
			count = Profile.GetMood();
		}

		while (Lines.Count < count)
		{
			Lines.Add(strs[Random.Range(0, strs.Length)]);
		}
	}

	/// <summary>
	/// Tops Cards up to count and resolves each pick through ResourceResolver. An active Profile
	/// replaces count with its stamina. Picks are weighted by position: with 7 strings the copies
	/// are 9, 8, 7, 6, 5, 4 and 3, a total of 42, so the first string is drawn 9/42 of the time.
	/// </summary>
	public void FillCards(int count, params string[] strs)
	{
		if (Profile.IsActive)
		{
			count = Profile.GetStamina();
		}

		List<string> weighted = new List<string>();
		for (int i = 0; i < strs.Length; i++)
		{
			int copies = strs.Length - i + 2;
			for (int j = 0; j < copies; j++)
			{
				weighted.Add(strs[i]);
			}
		}

		while (Cards.Count < count)
		{
			string pick = weighted[Random.Range(0, weighted.Count)];
			Cards.Add(ResourceResolver.GetInstance().ResolveByTypes(pick));
		}
	}

	/// <summary>
	/// Uniform picks using the caller's System.Random, resolved through EquipmentCatalog rather
	/// than ResourceResolver. The Profile does not override count here, so the result depends only
	/// on the seed and the arguments.
	/// </summary>
	public void FillCardsFrom(System.Random random, int count, params string[] strs)
	{
		while (Cards.Count < count)
		{
			Cards.Add(EquipmentCatalog.GetInstance().Find(strs[random.Next(0, strs.Length)]));
		}
	}

	/// <summary>
	/// Seeded counterpart of FillLines: uniform picks, with no Profile override of the target.
	/// </summary>
	public void FillLinesFrom(System.Random random, int count, params string[] strs)
	{
		while (Lines.Count < count)
		{
			Lines.Add(strs[random.Next(0, strs.Length)]);
		}
	}

	/// <summary>
	/// Stores the pool and target before filling, because FillRandomCards reads both fields.
	/// </summary>
	protected void SetCardPool(int count, params string[] strs)
	{
		poolSize = count;
		Pool = strs;
		FillRandomCards();
	}

	/// <summary>
	/// Draws uniformly from Pool until Cards reaches poolSize. Random.Range(0, 4) yields 0–3, so
	/// exactly one case runs, and each item gets one of the four ClassName values with a 1-in-4
	/// chance each.
	/// </summary>
	public void FillRandomCards()
	{
		while (Cards.Count < poolSize)
		{
			string pick = Pool[Random.Range(0, Pool.Length)];
			ItemBase item = ResourceResolver.GetInstance().ResolveByTypes(pick);
			switch (Random.Range(0, 4))
			{
				case 0:
					item.ClassName = StringDecoder.npl("HZ+z");
					break;
				case 1:
					item.ClassName = StringDecoder.npl("HJyo");
					break;
				case 2:
					item.ClassName = StringDecoder.npl("Eo2J");
					break;
				case 3:
					item.ClassName = StringDecoder.npl("HLC0");
					break;
			}

			Cards.Add(item);
		}
	}

	protected void AddExtras(params string[] strs)
	{
		for (int i = 0; i < strs.Length; i++)
		{
			Extras.Add(strs[i]);
		}
	}

	protected void AddExtrasRange(List<string> items)
	{
		Extras.AddRange(items);
	}

	/// <summary>
	/// With enabled false nothing is added. Otherwise Extras is topped up to count with uniform
	/// picks, and existing entries count toward the target. Subclasses may override it.
	/// </summary>
	protected virtual void FillExtras(int count, bool enabled, params string[] strs)
	{
		if (enabled)
		{
			while (Extras.Count < count)
			{
				Extras.Add(strs[Random.Range(0, strs.Length)]);
			}
		}
	}

	/// <summary>
	/// Appends every string with no target count, so repeated calls keep growing Lines.
	/// </summary>
	protected virtual void AddLines(params string[] strs)
	{
		foreach (string item in strs)
		{
			Lines.Add(item);
		}
	}

	public string GetKey()
	{
		return Key;
	}

	/// <summary>
	/// Kinds carry explicit values 0–13. Init returns early for Skipped, and Consume's switch
	/// treats Standard and Special separately, with Passive, Quick and Swift choosing the plain
	/// group on the default path.
	/// </summary>
	public enum CardKind
	{
		Plain = 0,
		Basic = 1,
		Common = 2,
		Standard = 3,
		Quick = 4,
		Swift = 5,
		Passive = 6,
		Rare = 7,
		Epic = 8,
		Legendary = 9,
		Special = 10,
		Hidden = 11,
		Skipped = 12,
		Locked = 13,
	}
}
