/*
 * Builds a set of string tables decoded through StringDecoder and serves them by key, once,
 * through a lazily created singleton. NameSets and TitleSets map a key string to a list, while
 * Honorifics, Descriptors and Labels are flat lists. GetName maps a SkillSchool to an entry of a
 * per-school array, falling back to a random school, and InitializeNames uses it to seed a
 * Combatant's records a single time. GetRank sorts a Combatant into rank 1, 2 or 3 by its menPai
 * and name. The remaining methods keep a private keyed group store and build locked teams of cards
 * from name lists through CardFactory.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NameGenerator2
{
	/// <summary>
	/// Sole instance, created on the first GetInstance call; the private constructor keeps other
	/// code from making more.
	/// </summary>
	private static NameGenerator2 instance;

	/// <summary>
	/// Filled with 66 decoded entries at the end of the constructor; it is public and writable, so
	/// callers can replace or edit it.
	/// </summary>
	public string[] Labels;

	/// <summary>
	/// Maps a group key to a List&lt;string&gt;; written only by AddGroup and read or shrunk by
	/// GetGroup and RemoveFromGroup.
	/// </summary>
	private Hashtable groups = new Hashtable();

	/// <summary>
	/// Key string to List&lt;string&gt;, filled by AddNameSet; read through FindNameSet, which
	/// casts each value back to List&lt;string&gt;.
	/// </summary>
	public Hashtable NameSets = new Hashtable();

	/// <summary>
	/// Key string to List&lt;string&gt;, filled by AddTitleSet and read through FindTitleSet with
	/// the same cast.
	/// </summary>
	public Hashtable TitleSets = new Hashtable();

	public List<string> Descriptors = new List<string>();

	public List<string> Honorifics = new List<string>();

	public List<string> Extras = new List<string>();

	/// <summary>
	/// Each per-school array holds one entry, and GetName indexes it with Number - 1, so only
	/// Number 1 is in range; any other value throws IndexOutOfRangeException.
	/// </summary>
	private string[] firstRoleNames = new string[] { StringDecoder.nnh("hZW/5YmR") };

	private string[] secondRoleNames = new string[] { StringDecoder.nnh("hZOB5YiA") };

	private string[] thirdRoleNames = new string[] { StringDecoder.nnh("hZOB5p6q") };

	private string[] fourthRoleNames = new string[] { StringDecoder.nnh("ibiD5omL5aWX") };

	private string[] fifthRoleNames = new string[] { StringDecoder.nnh("hZOB5ouz5aWX") };

	private string[] sixthRoleNames = new string[] { StringDecoder.nnh("hZW/5byT") };

	/// <summary>
	/// Pool of the six schools GetName has direct cases for; random picks index into it, so the
	/// recursive GetName call always lands on a concrete case and returns after one more step.
	/// </summary>
	private SkillSchool[] randomRoles = new SkillSchool[] { SkillSchool.Sword, SkillSchool.Blade, SkillSchool.Spear, SkillSchool.Staff, SkillSchool.Firearm, SkillSchool.Ranged };

	/// <summary>
	/// Runs once, via GetInstance, and decodes every table in one pass; the lists are appended in
	/// order, so their indices follow the call order below.
	/// </summary>
	private NameGenerator2()
	{
		Honorifics.Add(StringDecoder.nnh(""));
		Honorifics.Add(StringDecoder.nnh(""));
		Honorifics.Add(StringDecoder.nnh("iq2i6KGA5Li5"));
		Honorifics.Add(StringDecoder.nnh("ipiO55uu5Li5"));
		Honorifics.Add(StringDecoder.nnh(""));
		// AddNameSet stores through the Hashtable indexer, so a key passed again replaces the
		// earlier list instead of throwing as Hashtable.Add would; the last call for a key wins.
		AddNameSet(StringDecoder.nnh("iYmn5oOF"), new string[6]
		{
			StringDecoder.nnh("hZeq6YG/6ZWc"),
			StringDecoder.nnh("iY+N5Lyk55u+"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("ip6q")
		});
		AddNameSet(StringDecoder.nnh("iqiq6Juu"), new string[5]
		{
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("iYiA")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("ioqX5Lyk55u+"),
			StringDecoder.nnh("hZOB56CC57KJ"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("ip6q")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("hZeq6YG/6ZWc"),
			StringDecoder.nnh("hZOB56CC57KJ"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("ioqk6IWV")
		});
		AddNameSet(StringDecoder.nnh("iriF6aOO5rS+"), new string[6]
		{
			StringDecoder.nnh("ioqX5Lyk55u+"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("iY+N5Lyk55u+"),
			StringDecoder.nnh("hZOB56CC57KJ"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("ip6q"),
			StringDecoder.nnh("ip6q"),
			StringDecoder.nnh("ip6q")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("iY+N5Lyk55u+"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("iLiD5pif5by5"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("hZOB56CC57KJ")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("hZeq6YG/6ZWc"),
			StringDecoder.nnh("iY+N5Lyk55u+"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("ibyp")
		});
		AddNameSet(StringDecoder.nnh("iben5qKw6Zeo"), new string[6]
		{
			StringDecoder.nnh("hZeq6YG/6ZWc"),
			StringDecoder.nnh("iY+N5Lyk55u+"),
			StringDecoder.nnh("ibyp"),
			StringDecoder.nnh("ibyp"),
			StringDecoder.nnh("ibyp"),
			StringDecoder.nnh("ibyp")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("ioqX5Lyk55u+"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("iomL5aWX")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("hZeq6YG/6ZWc"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("ioqk6IWV"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("ip6q")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iq2i6KGA5Li5"),
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("iYiA")
		});
		AddNameSet(StringDecoder.nnh("hJyA6YGT5YmR6Zeo"), new string[6]
		{
			StringDecoder.nnh("ioqX5Lyk55u+"),
			StringDecoder.nnh("ioqX5Lyk55u+"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iYmR")
		});
		AddNameSet(StringDecoder.nnh("i4We6KGA5pWZ"), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYmR"),
			StringDecoder.nnh("iomL5aWX"),
			StringDecoder.nnh("iYiA"),
			StringDecoder.nnh("ip6q"),
			StringDecoder.nnh("ioqk6IWV")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("ioqX5Lyk55u+LemAmuWkqQ=="),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("iriF6aOO6ZWc"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("iriF6aOO6ZWc"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("iriF6aOO6ZWc"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh("ioqX5Lyk55u+LemAmuWkqQ=="),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		AddNameSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh("ioqX5Lyk55u+LemAmuWkqQ=="),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("haOe6ZWW"),
			StringDecoder.nnh("hZy56Zuz5by5"),
			StringDecoder.nnh("iLiD5pif5by5")
		});
		// Title sets range from four to eight entries, so readers of FindTitleSet must not assume
		// a fixed count.
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh("hIuP5aaN"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iaec5LqR"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh("hJme5q2m"),
			StringDecoder.nnh("hIuP5rOJ"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("hKKB5Yia"),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh("iriF6aOO5rS+"), new string[5]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh("hLS+6YGT5oms"),
			StringDecoder.nnh("i6em6Z+z"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[4]
		{
			StringDecoder.nnh("iYav5Y+z5Liw"),
			StringDecoder.nnh("ha2P6KW/6aOO"),
			StringDecoder.nnh("hLW15Lic5LqR"),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh("irWB5YWJ"),
			StringDecoder.nnh("haOe5b2x"),
			StringDecoder.nnh("ia2k5pif"),
			StringDecoder.nnh("hJC95pyI"),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh("hIuP6Iul5qe/"),
			StringDecoder.nnh("hIqx6Ze06JG1"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("hIGC5qKm"),
			StringDecoder.nnh("hIGC6a2F"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iLil5pyU"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYa354OI")
		});
		AddTitleSet(StringDecoder.nnh("iben5qKw6Zeo"), new string[5]
		{
			StringDecoder.nnh("hKO05pa55oCd"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("hJab6L+96aOO"),
			StringDecoder.nnh("hKO05raJ")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh("i6em5rWF"),
			StringDecoder.nnh("iaea55G2"),
			StringDecoder.nnh("iZSQ54eD"),
			StringDecoder.nnh("haOO5Yed"),
			StringDecoder.nnh("iL2Z5YeM")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[5]
		{
			StringDecoder.nnh("i4eV5769"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh(""), new string[6]
		{
			StringDecoder.nnh("ip6X5aaC57Wu"),
			StringDecoder.nnh("hZmI5pet"),
			StringDecoder.nnh("hZyN6LaF"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("hKKB56yZ"),
			StringDecoder.nnh("")
		});
		AddTitleSet(StringDecoder.nnh("hJyA6YGT5YmR6Zeo"), new string[8]
		{
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYWs5Ya25qGT"),
			StringDecoder.nnh("ia6L6YGl"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("")
		});
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh("iriF6aOO5rS+"));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh("iben5qKw6Zeo"));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh(""));
		Descriptors.Add(StringDecoder.nnh("hJyA6YGT5YmR6Zeo"));
		// The initializer fixes the length at 66; any index outside 0 to 65 throws
		// IndexOutOfRangeException.
		Labels = new string[66]
		{
			StringDecoder.nnh("hLS+6YGT5oms"),
			StringDecoder.nnh("i6em6Z+z"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("i6em5rWF"),
			StringDecoder.nnh("iaea55G2"),
			StringDecoder.nnh("iZSQ54eD"),
			StringDecoder.nnh("haOO5Yed"),
			StringDecoder.nnh("iL2Z5YeM"),
			StringDecoder.nnh("hIuP6Iul5qe/"),
			StringDecoder.nnh("hIqx6Ze06JG1"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYWs5Ya25qGT"),
			StringDecoder.nnh("ia6L6YGl"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("irWB5YWJ"),
			StringDecoder.nnh("haOe5b2x"),
			StringDecoder.nnh("ia2k5pif"),
			StringDecoder.nnh("hJC95pyI"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYav5Y+z5Liw"),
			StringDecoder.nnh("ha2P6KW/6aOO"),
			StringDecoder.nnh("hLW15Lic5LqR"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("hIGC5qKm"),
			StringDecoder.nnh("hIGC6a2F"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iLil5pyU"),
			StringDecoder.nnh(""),
			StringDecoder.nnh("iYa354OI"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("hJab6L+96aOO"),
			StringDecoder.nnh("hKO05raJ"),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("Al/oi43olbTpopDpvp8="),
			StringDecoder.nnh("Al/oi43olbTpopDpvp8="),
			StringDecoder.nnh("Al/oi43olbTpopDpvp8="),
			StringDecoder.nnh("Al/otaTooYDonZnonaA="),
			StringDecoder.nnh("Al/otaTooYDonZnonaA="),
			StringDecoder.nnh("Al/otaTooYDonZnonaA="),
			StringDecoder.nnh("Al/lpKnngavng4jpuJ8="),
			StringDecoder.nnh("Al/lpKnngavng4jpuJ8="),
			StringDecoder.nnh("Al/lpKnngavng4jpuJ8="),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh(""),
			StringDecoder.nnh("Al/nmb3omY4="),
			StringDecoder.nnh("Al/nmb3omY4="),
			StringDecoder.nnh("Al/nmb3omY4="),
			StringDecoder.nnh("Al/lt6jnhoo="),
			StringDecoder.nnh("Al/lt6jnhoo="),
			StringDecoder.nnh("Al/lt6jnhoo=")
		};
	}

	/// <summary>
	/// Tests menPai against three groups of decoded strings in order and returns the rank of the
	/// first group that matches. In the first two groups a name containing the decoded marker
	/// lowers the result by one, giving 1 instead of 2 or 2 instead of 3. A menPai in none of the
	/// groups falls through to 1.
	/// </summary>
	public int GetRank(Combatant roleInfo)
	{
		string menPai = roleInfo.menPai;
		if (menPai == StringDecoder.nni("") || menPai == StringDecoder.nni(""))
		{
			// name is read only here and in the second group, so a null name throws
			// NullReferenceException only when menPai matches one of these first two groups.
			if (roleInfo.name.Contains(StringDecoder.nni("BLyf5a2Q")))
			{
				return 1;
			}
			return 2;
		}
		if (menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("BLen5qKw6Zeo"))
		{
			if (roleInfo.name.Contains(StringDecoder.nni("BLyf5a2Q")))
			{
				return 2;
			}
			return 3;
		}
		// This group ignores the name and always yields 3.
		if (menPai == StringDecoder.nni("BoeV5a2Q6Zeo") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("CZyA6YGT5YmR6Zeo") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("") || menPai == StringDecoder.nni("BImn5oOF"))
		{
			return 3;
		}
		return 1;
	}

	/// <summary>
	/// Dispatches on the school, with Number taken as 1-based: GetName(SkillSchool.Blade, 1)
	/// returns secondRoleNames[0]. Schools outside the seven listed cases go to GetRandomName.
	/// </summary>
	public string GetName(SkillSchool role, int Number)
	{
		switch (role)
		{
		case SkillSchool.Sword:
			return firstRoleNames[Number - 1];
		case SkillSchool.Blade:
			return secondRoleNames[Number - 1];
		case SkillSchool.Spear:
			return thirdRoleNames[Number - 1];
		case SkillSchool.Staff:
			return fourthRoleNames[Number - 1];
		case SkillSchool.Firearm:
			return fifthRoleNames[Number - 1];
		case SkillSchool.Ranged:
			return sixthRoleNames[Number - 1];
		case SkillSchool.Universal:
			// The draw comes from randomRoles, and the recursive call with that concrete school
			// returns directly from one of the first six cases, carrying Number through unchanged.
			return GetName(randomRoles[global::UnityEngine.Random.Range(0, randomRoles.Length - 1)], Number);
		default:
			return GetRandomName(Number);
		}
	}

	public string GetRandomName(int Number)
	{
		// UnityEngine.Random.Range with int arguments excludes the upper bound, so this draws an
		// index from 0 to 5 and every school in randomRoles can be chosen.
		return GetName(randomRoles[global::UnityEngine.Random.Range(0, randomRoles.Length)], Number);
	}

	/// <summary>
	/// Seeds records only when it is null, so repeated calls leave an existing Backpack untouched.
	/// Each building from GetPrimaryLinks adds one entry named from its Owner school with quantity
	/// 1; with no buildings a single random-school name is added instead.
	/// </summary>
	public void InitializeNames(Combatant RoleInfo)
	{
		if (RoleInfo.records == null)
		{
			RoleInfo.records = new Backpack();
			List<Building> list = RoleInfo.GetPrimaryLinks();
			if (list.Count > 0)
			{
				foreach (Building pk in list)
				{
					// Number is fixed at 1, the only index the one-entry role arrays accept.
					RoleInfo.records.AddItem(GetName(pk.Owner, 1), 1);
				}
			}
			else
			{
				RoleInfo.records.AddItem(GetRandomName(1), 1);
			}
		}
	}

	public List<string> FindNameSet(string menpai)
	{
		// Checked first because the Hashtable indexer throws ArgumentNullException on a null key;
		// a non-null key with no entry returns null from the indexer, so callers get null either
		// way.
		if (menpai == null)
		{
			return null;
		}
		return (List<string>)NameSets[menpai];
	}

	/// <summary>
	/// Same null rule as FindNameSet, applied to TitleSets.
	/// </summary>
	public List<string> FindTitleSet(string menpai)
	{
		if (menpai == null)
		{
			return null;
		}
		return (List<string>)TitleSets[menpai];
	}

	/// <summary>
	/// Copies the params array into a fresh List, so the stored set does not share storage with the
	/// array passed in.
	/// </summary>
	private void AddNameSet(string menpai, params string[] items)
	{
		List<string> list = new List<string>();
		foreach (string item in items)
		{
			list.Add(item);
		}
		NameSets[menpai] = list;
	}

	private void AddTitleSet(string menpai, params string[] names)
	{
		List<string> list = new List<string>();
		foreach (string item in names)
		{
			list.Add(item);
		}
		TitleSets[menpai] = list;
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object afterward; all of the
	/// constructor's table building happens during that first call.
	/// </summary>
	public static NameGenerator2 GetInstance()
	{
		if (instance == null)
		{
			instance = new NameGenerator2();
		}
		return instance;
	}

	public void Reset()
	{
	}

	/// <summary>
	/// Only the first registration for a key takes effect; later calls with the same key leave the
	/// existing list unchanged. The list is stored before it is filled, which works because the
	/// Hashtable holds a reference to the same list object.
	/// </summary>
	private void AddGroup(string groupKey, params string[] names)
	{
		if (!groups.ContainsKey(groupKey))
		{
			List<string> list = new List<string>();
			groups.Add(groupKey, list);
			foreach (string item in names)
			{
				list.Add(item);
			}
		}
	}

	/// <summary>
	/// Looks up the list by key; a missing key gives null from the Hashtable, and the foreach then
	/// throws NullReferenceException.
	/// </summary>
	public void RemoveFromGroup(string groupKey, string name)
	{
		List<string> list = (List<string>)groups[groupKey];
		foreach (string item in list)
		{
			if (item == name)
			{
				// The break right after Remove is required, because continuing the foreach over a
				// list just modified would make the enumerator throw InvalidOperationException.
				// Only the first matching entry is removed.
				list.Remove(name);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the stored list itself, so changes a caller makes are seen by later GetGroup and
	/// RemoveFromGroup calls; a missing key yields null.
	/// </summary>
	public List<string> GetGroup(string groupKey)
	{
		return (List<string>)groups[groupKey];
	}

	/// <summary>
	/// Public entry that forwards its arguments to BuildTeam unchanged.
	/// </summary>
	public Core.Utils.Team CreateTeam(int count, params string[] names)
	{
		return BuildTeam(count, names);
	}

	/// <summary>
	/// Creates count cards through CardFactory, adds each to the team's active members and locks
	/// it. A single name is reused for every member; otherwise names[i] is read per slot, so names
	/// must hold at least count entries. For example, count 3 with {"a"} gives three "a" cards,
	/// while count 3 with {"a","b"} throws at i = 2; count 0 returns an empty team.
	/// </summary>
	private Core.Utils.Team BuildTeam(int count, params string[] names)
	{
		Core.Utils.Team team = new Core.Utils.Team();
		for (int i = 0; i < count; i++)
		{
			Combatant roleInfo = CardFactory.GetInstance().CreateCard((names.Length == 1) ? names[0] : names[i], 0, -1, false, 1f);
			team.GetActiveMembers().Add(roleInfo);
			roleInfo.isLocked = true;
		}
		return team;
	}

	/// <summary>
	/// Same steps and name rule as BuildTeam, producing an equivalent team.
	/// </summary>
	public Core.Utils.Team CreateSquad(int count, params string[] names)
	{
		Core.Utils.Team team = new Core.Utils.Team();
		for (int i = 0; i < count; i++)
		{
			Combatant roleInfo = CardFactory.GetInstance().CreateCard((names.Length == 1) ? names[0] : names[i], 0, -1, false, 1f);
			team.GetActiveMembers().Add(roleInfo);
			roleInfo.isLocked = true;
		}
		return team;
	}

	/// <summary>
	/// Makes one locked card per entry of nams, in order, and labels the team with teamName; unlike
	/// BuildTeam there is no count and no reuse of a single name.
	/// </summary>
	private Core.Utils.Team CreateNamedTeam(string teamName, params string[] nams)
	{
		Core.Utils.Team team = new Core.Utils.Team();
		team.name = teamName;
		foreach (string text in nams)
		{
			Combatant roleInfo = CardFactory.GetInstance().CreateCard(text, 0, -1, false, 1f);
			team.GetActiveMembers().Add(roleInfo);
			roleInfo.isLocked = true;
		}
		return team;
	}
}
