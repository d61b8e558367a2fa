/// <summary>
/// Builds a new item definition for a given item name. FindDefinition on the single shared catalog
/// passes the name to ExchangeItemModelByName. That method hashes the name with ComputeStringHash,
/// jumps to the switch case for that hash and confirms the exact name by string comparison. It then
/// builds an ItemBase, or a ConsumableItem for two names, with fixed class, label, tag and rarity
/// values. Every match gets the requested name and is marked not hidden; an unknown name, or one
/// whose hash matches but whose text differs, yields null. Nothing is cached, so each successful
/// lookup allocates a new object.
/// </summary>
public class DefinitionCatalog
{
	/// <summary>
	/// Created on first use and then reused. The class holds no other state, so every lookup
	/// depends only on the name passed in.
	/// </summary>
	private static DefinitionCatalog instance;

	/// <summary>
	/// Creates the catalog on the first call and returns that same object on every later call.
	/// </summary>
	public static DefinitionCatalog GetInstance()
	{
		if (instance == null)
		{
			// Reached only while instance is still null, so at most one catalog is assigned here
			// under single-threaded use.
			instance = new DefinitionCatalog();
		}
		return instance;
	}

	/// <summary>
	/// Public entry point. It returns a new definition for the exact name, or null when no case
	/// matches. Matching ends in string ==, so it is ordinal and case-sensitive. A caller may
	/// change the returned object without affecting later lookups, because each match builds a
	/// fresh one.
	/// </summary>
	public ItemBase FindDefinition(string strName)
	{
		// Delegates directly; all matching and construction happen in ExchangeItemModelByName.
		return ExchangeItemModelByName(strName);
	}

	/// <summary>
	/// 32-bit FNV-1a hash over the UTF-16 code units of the text. It starts from the offset basis
	/// 2166136261, XORs in each char and multiplies by the FNV prime 16777619, wrapping mod 2^32 in
	/// the default unchecked context. For "A" (code 65): 0x811C9DC5 ^ 0x41 = 0x811C9D84, times
	/// 0x01000193 mod 2^32 = 0xC40BF6CC (3289118412). The switch labels below must be outputs of
	/// this exact function, so changing it breaks every lookup.
	/// </summary>
	private static uint ComputeStringHash(string text)
	{
		uint hash = 2166136261u;
		// A null name skips the loop and hashes to the offset basis 2166136261. No switch label
		// has that value, so a null lookup returns null.
		if (text != null)
		{
			for (int i = 0; i < text.Length; i++)
			{
				// The char is widened to uint before the XOR, so each step mixes a full 16-bit
				// code unit. The results therefore differ from byte-wise FNV-1a over UTF-8 for
				// non-ASCII text.
				hash = (text[i] ^ hash) * 16777619u;
			}
		}
		// The same text always gives the same value, which is what lets a precomputed case label
		// identify a name.
		return hash;
	}

	/// <summary>
	/// Matches in two stages: the switch on the hash picks at most one candidate case, and the
	/// string == inside it rejects any other name that shares the hash. Each case creates the
	/// object, fills it with an object initializer and only then calls SetRarity, so rarity is
	/// applied to an object whose other fields are already set.
	/// </summary>
	private ItemBase ExchangeItemModelByName(string strName)
	{
		// Stays null unless a case's name comparison succeeds; that null is what FindDefinition
		// returns for unknown names.
		ItemBase result = null;
		// C# requires distinct case labels, so a given name reaches at most one case and its
		// definition.
		switch (ComputeStringHash(strName))
		{
		case 97832045u:
			// The hash only narrows the search; without this exact comparison a colliding name
			// would receive this definition.
			if (strName == StringDecoder.Decode("ybC05p6c"))
			{
				// This case and the next set IsEquipped and IsHidden but leave EmptyLabel unset,
				// unlike the rest of the table.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					IsHidden = false,
					ClassName = StringDecoder.Decode("yZyo"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				// SetRarity is called after the initializer here and in every case, keeping the
				// same build order throughout the table.
				result.SetRarity(150);
			}
			// Break leaves the switch with result either built or still null; no case falls
			// through to another.
			break;
		case 4162238011u:
			if (strName == StringDecoder.Decode("xrG8"))
			{
				// Same field layout as the previous case, differing only in the class value and a
				// rarity of 400 instead of 150.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					IsHidden = false,
					ClassName = StringDecoder.Decode("ybC0"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(400);
			}
			break;
		// From here through case 640211553 every case uses one shared EmptyLabel value, with
		// rarities between 100 and 200.
		case 8700738u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(200);
				// The same assignment runs again after the switch for every match, so the final
				// IsHidden is false regardless of this line.
				result.IsHidden = false;
			}
			break;
		case 988538859u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(200);
				result.IsHidden = false;
			}
			break;
		case 3458883628u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(200);
				result.IsHidden = false;
			}
			break;
		case 1776017006u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(200);
				result.IsHidden = false;
			}
			break;
		case 2464001853u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				// This case does not set IsEquipped, so it keeps the default that ItemBase gives
				// it.
				result.SetRarity(120);
			}
			break;
		// Shares the class value of the previous case but is built with rarity 160 instead of 120.
		case 1750149861u:
			if (strName == StringDecoder.Decode("xrij6aOO55+z"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(160);
			}
			break;
		case 362427038u:
			if (strName == StringDecoder.Decode("xrKc6Iqx"))
			{
				// This initializer omits Tag, so Tag keeps whatever value ItemBase gives it by
				// default, unlike its neighbours.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yri46KeB")
				};
				result.SetRarity(110);
			}
			break;
		case 3393369165u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(110);
			}
			break;
		case 4107623357u:
			if (strName == StringDecoder.Decode("yrGx6Iy26Iqx"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(130);
			}
			break;
		case 1845840492u:
			if (strName == StringDecoder.Decode("yqSc5rW35qOg"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(130);
			}
			break;
		case 1278380579u:
			if (strName == StringDecoder.Decode(""))
			{
				// This case sets IsEquipped together with EmptyLabel and a longer Tag value. The
				// Tag still goes through StringDecoder like the other text fields.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("y7ic5a+G5p6XfOa0m+mDiuaenOaelw==")
				};
				result.SetRarity(100);
			}
			break;
		case 2389035059u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(130);
			}
			break;
		// This and the next three cases share one ClassName value; only the matched name,
		// IsEquipped and rarity vary among them.
		case 1041746968u:
			if (strName == StringDecoder.Decode("x5uH55qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = ""
				};
				result.SetRarity(130);
			}
			break;
		case 2493623456u:
			if (strName == StringDecoder.Decode("x5uH6IOG"))
			{
				// The only one of these four cases that marks the item as equipped.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(160);
			}
			break;
		case 1841611023u:
			if (strName == StringDecoder.Decode("yIu855qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(130);
			}
			break;
		case 3536125785u:
			if (strName == StringDecoder.Decode("yoW9562L"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(130);
			}
			break;
		case 640211553u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("ybC0"),
					EmptyLabel = StringDecoder.Decode("yri46KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(100);
			}
			break;
		// From here through case 3950512067 the cases share a second EmptyLabel value, with
		// rarities from 300 to 400.
		case 764832795u:
			if (strName == StringDecoder.Decode("x5yC6Jyc"))
			{
				// First of only two cases that build a ConsumableItem. It is stored in the
				// ItemBase variable, so SetRarity and the later name and IsHidden assignments
				// apply through the base type.
				result = new ConsumableItem
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(300);
			}
			break;
		case 3221022427u:
			// Uses a ClassName value that occurs only in this band of the table.
			if (strName == StringDecoder.Decode("xrG86bOe55Om"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yYi/"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(310);
			}
			break;
		case 2329174705u:
			if (strName == StringDecoder.Decode("yKWI5oS/55+z"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(300);
			}
			break;
		case 480080569u:
			if (strName == StringDecoder.Decode("yJCJ55KD55Om"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yYi/"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(360);
			}
			break;
		case 3086376776u:
			if (strName == StringDecoder.Decode("ybOl5bKp55+z"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(340);
			}
			break;
		case 3051568509u:
			if (strName == StringDecoder.Decode("ya+S6JuH54mZ"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(360);
			}
			break;
		case 590092439u:
			if (strName == StringDecoder.Decode("x5uH562L"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(350);
			}
			break;
		case 4039183616u:
			if (strName == StringDecoder.Decode("yoW96aqo"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(330);
			}
			break;
		case 986468294u:
			if (strName == StringDecoder.Decode("yIu854mZ"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(330);
			}
			break;
		case 3765739245u:
			if (strName == StringDecoder.Decode("x5mO55qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(330);
			}
			break;
		case 3321045422u:
			if (strName == StringDecoder.Decode("x7G555qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(340);
			}
			break;
		case 3290205745u:
			if (strName == StringDecoder.Decode("yIyb5YW955qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("yJm+5YW95p6XfOeZveeMv+efs+aelw==")
				};
				// Together with case 1278380579, one of the two cases built with a longer Tag
				// value.
				result.SetRarity(350);
			}
			break;
		case 418207831u:
			if (strName == StringDecoder.Decode("x7G554mZ"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(330);
			}
			break;
		case 3872604297u:
			if (strName == StringDecoder.Decode("yIaK55qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(310);
			}
			break;
		case 769934082u:
			if (strName == StringDecoder.Decode("yreo5YW96aqo"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(340);
			}
			break;
		case 1360121580u:
			if (strName == StringDecoder.Decode("ybWB5pyo"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(300);
			}
			break;
		case 4266323064u:
			if (strName == StringDecoder.Decode("yLSr5LiB6aaZ"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(320);
			}
			break;
		case 1228995719u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("ybC0"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(340);
			}
			break;
		case 2850326438u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(360);
			}
			break;
		case 3950512067u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("y7iA6Iis"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(400);
			}
			break;
		// From here through case 2363001954 the cases share a third EmptyLabel value, with
		// rarities from 800 up to 2000.
		case 1215071028u:
			if (strName == StringDecoder.Decode("x5+g5qGD"))
			{
				// The second and last ConsumableItem case; like the first, it also sets
				// IsEquipped.
				result = new ConsumableItem
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				// 800 is the lowest rarity in this band; the cases that follow start at 900.
				result.SetRarity(800);
			}
			break;
		case 1948289700u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(930);
			}
			break;
		case 7580244u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 3813299417u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(910);
			}
			break;
		case 2495403524u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode("yqSp6JOd6Imy55qE5pm255+z77yM5b2i54q25ZyG5ramLOS7v+S9m+aVtOWdl+eOiemHjOmDvea1uOedgOawtOS4gOagt++8jOaYr+WwkeingeeahOWQiOaIkOe0oOadkA=="),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 260438614u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 3308720461u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(920);
			}
			break;
		case 318508010u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 3460788303u:
			if (strName == StringDecoder.Decode("yreo5YW9562L"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(920);
			}
			break;
		case 1550784033u:
			if (strName == StringDecoder.Decode("x5mO54iq"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(910);
			}
			break;
		case 198252305u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(930);
			}
			break;
		case 2160449666u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(910);
			}
			break;
		case 3234054262u:
			if (strName == StringDecoder.Decode("yIuu5b+D"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(960);
			}
			break;
		case 3300205059u:
			if (strName == StringDecoder.Decode("yIaK5o6M"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 2397205505u:
			if (strName == StringDecoder.Decode("yIaK6IOG"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(960);
			}
			break;
		case 2493648693u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 868832213u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 1845744819u:
			if (strName == StringDecoder.Decode("xoeR5Yia55+z"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(930);
			}
			break;
		case 3837028436u:
			if (strName == StringDecoder.Decode("xoeR55CJ55+z"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(930);
			}
			break;
		case 2406168345u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(900);
			}
			break;
		case 1778111033u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(940);
			}
			break;
		case 3964650863u:
			if (strName == StringDecoder.Decode("yqSV6aKc6Iqx"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(900);
			}
			break;
		case 2520055060u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					Tag = StringDecoder.Decode("")
				};
				// Rarity 2000 appears only here and in the next case, the highest values in this
				// band.
				result.SetRarity(2000);
			}
			break;
		case 2363001954u:
			if (strName == StringDecoder.Decode(""))
			{
				// The last case in the table that sets IsEquipped.
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yrCR6KeB"),
					IsEquipped = true,
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(2000);
			}
			break;
		// From here to the end of the switch every case uses a fourth EmptyLabel value and the
		// same rarity, 3000.
		case 3319771058u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 952860499u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 3103479671u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 1590934273u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 350099319u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 2680061311u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 3449165962u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 1207803347u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 1593755693u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 2211928052u:
			if (strName == StringDecoder.Decode("yJm96JmO55qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 4292662312u:
			if (strName == StringDecoder.Decode("yJm96JmO54iq"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 177076267u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 3362110826u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 2767724771u:
			if (strName == StringDecoder.Decode("xruR6LG555qu"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 933490614u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 4202216945u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 2476046765u:
			if (strName == StringDecoder.Decode("-->"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yoqo54mp"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 2940547681u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yZyo"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 4061394406u:
			if (strName == StringDecoder.Decode("yZat5YmR546J"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 1093898161u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("yJ+z"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 3986475142u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x42J"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		case 535230395u:
			if (strName == StringDecoder.Decode(""))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		// Final case. A name whose hash is not among the labels above skips every case, and result
		// stays null.
		case 1588385951u:
			if (strName == StringDecoder.Decode("yq+S546J6Iqx"))
			{
				result = new ItemBase
				{
					DisplayText = StringDecoder.Decode(""),
					ClassName = StringDecoder.Decode("x4qx"),
					EmptyLabel = StringDecoder.Decode("yL2V6KeB"),
					Tag = StringDecoder.Decode("")
				};
				result.SetRarity(3000);
			}
			break;
		}
		// Shared post-processing for every match, done once after the switch instead of repeating
		// it in each case.
		if (result != null)
		{
			// Stores the caller's string on the definition, so each returned item carries the
			// exact key it was found under.
			result.name = strName;
			// Forced to false for every match, overriding any IsHidden value set in a case above.
			result.IsHidden = false;
		}
		// Either a new, fully configured item, or null when the name had no matching case.
		return result;
	}
}
