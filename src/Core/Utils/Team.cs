/*
 * Holds one party's state. Currency is kept as numeric strings that are parsed, changed and
 * written back. The party also has a member list with an active subset, a leader looked up by name
 * and cached, a Backpack, and start items. Most mutators raise changed, and the gold, gems, score
 * and stamina methods also dispatch an EventBus event with the new value. ToHashtable and
 * FromHashtable carry the scalar fields to and from a Hashtable; members and the backpack stay out
 * of it.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Core.Utils {
		public class Team
		{
				public string name = "";
				public string label;
				public int posIndex;
				public string currPosFileName;
				public int posLv;
				public int eventCount;
				public int isEnter;
				public int score;
				/// <summary>
				/// The currency strings are parsed on every read and add, and written back with
				/// string.Concat.
				/// </summary>
				public string gold = StringDecoder.nrp("7zAw");
				public string gems = StringDecoder.nrp("7DA=");
				/// <summary>
				/// sed is the value AddStamina changes; FromHashtable gives it 0, not 60, when the
				/// key is missing.
				/// </summary>
				public int sed = 60;
				/// <summary>
				/// Charisma is only carried through the Hashtable here; FromHashtable gives it 0
				/// when the key is missing.
				/// </summary>
				public int Charisma = 30;
				public string medals = StringDecoder.nrp("6Q==");
				public string tickets = StringDecoder.nrp("6Q==");
				/// <summary>
				/// Raised by the mutators; nothing in this class lowers it.
				/// </summary>
				public bool changed = false;
				public Backpack backpack = new Backpack();
				/// <summary>
				/// Cached by GetLeader after the first lookup that finds a member.
				/// </summary>
				private Combatant leader;

				public Team() { }
				/// <summary>
				/// Entries have the form name|quantity and are read by LoadStartItems.
				/// </summary>
				private List<string> startItems = new List<string>();

				private List<Combatant> members = new List<Combatant>();
				/// <summary>
				/// Filled by PrepareActiveMembers; GetActiveMembers falls back to members while it
				/// is empty.
				/// </summary>
				public List<Combatant> activeMembers = new List<Combatant>();
				private List<string> reservedItems = new List<string>();
				public List<string> options = new List<string>();

				public void SetOptions(params string[] items)
				{
						options.Clear();
						foreach (string item in items)
						{
								options.Add(item);
						}
				}

				public List<Combatant> GetActiveMembers()
				{
						if (activeMembers.Count > 0)
						{
								return activeMembers;
						}
						return members;
				}

				public List<Combatant> GetMembers()
				{
						return members;
				}

				public int GetGold()
				{
						return GameUtils.ParseIntOrDefault(gold);
				}

				public int GetGems()
				{
						return GameUtils.ParseIntOrDefault(gems);
				}

				public int GetMedals()
				{
						return GameUtils.ParseIntOrDefault(medals);
				}

				/// <summary>
				/// Unlike the other getters, this uses int.Parse, which throws FormatException when
				/// tickets is not numeric.
				/// </summary>
				public int GetTickets()
				{
						return int.Parse(tickets);
				}

				/// <summary>
				/// Drops the first two characters whenever name contains the marker, wherever in
				/// name it appears.
				/// </summary>
				public string GetDisplayName()
				{
						if (name.Contains(StringDecoder.nrq("Lg==")))
						{
								return name.Substring(2);
						}
						return name;
				}

				/// <summary>
				/// Raises changed even for a zero ratio, unlike HealLeader. Both throw
				/// NullReferenceException when GetLeader finds no match.
				/// </summary>
				public void HealLeaderRatio(float ratio)
				{
						changed = true;
						GetLeader().HealRatio(ratio);
				}

				public void HealLeader(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						GetLeader().Heal(amount);
				}

				public void SetEventCount(int value)
				{
						changed = true;
						eventCount = value;
				}

				public void SetIsEnter(int value)
				{
						changed = true;
						isEnter = value;
				}

				/// <summary>
				/// changed is raised before the lookup; posIndex comes from the ShopItemButton on
				/// the slot the screen finds for fileName.
				/// </summary>
				public void SetPosition(string fileName, MainScreen screen)
				{
						changed = true;
						currPosFileName = fileName;
						posIndex = screen.FindSlotByName(fileName).GetComponent<ShopItemButton>().ItemIndex;
				}

				public void SetPosLevel(int value)
				{
						changed = true;
						posLv = value;
				}

				/// <summary>
				/// A null result is not cached, so a missing leader is searched for again on each
				/// call. Once found, the cached member is returned even after RemoveMember or
				/// ClearMembers.
				/// </summary>
				public Combatant GetLeader()
				{
						if (leader == null)
						{
								leader = FindMember(StringDecoder.nrr("yoKF6YC4"));
						}
						return leader;
				}

				/// <summary>
				/// The sum goes through AddClampedInt and back into the string. No event is
				/// dispatched, and AddTickets works the same way.
				/// </summary>
				public int AddMedals(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						int total = GameUtils.ParseIntOrDefault(medals);
						total = GameUtils.AddClampedInt(total, amount, true);
						medals = string.Concat(total);
						return total;
				}

				public int AddTickets(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						int total = GameUtils.ParseIntOrDefault(tickets);
						total = GameUtils.AddClampedInt(total, amount, true);
						tickets = string.Concat(total);
						return total;
				}

				/// <summary>
				/// Appends the entries and returns this, so calls can be chained after
				/// construction.
				/// </summary>
				public Team WithStartItems(params string[] strs)
				{
						foreach (string item in strs)
						{
								startItems.Add(item);
						}
						return this;
				}

				public Combatant FindMember(string memberName)
				{
						foreach (Combatant item in members)
						{
								if (memberName == item.name)
								{
										return item;
								}
						}
						return null;
				}

				/// <summary>
				/// Removes only the first match and returns straight after Remove, so the foreach
				/// never moves on over the changed list. A match also raises SaveManager2's
				/// IsDirty.
				/// </summary>
				public void RemoveMember(string memberName)
				{
						foreach (Combatant item in members)
						{
								if (memberName == item.name)
								{
										changed = true;
										SaveManager2.GetInstance().IsDirty = true;
										members.Remove(item);
										return;
								}
						}
				}

				public bool HasMember(string memberName)
				{
						foreach (Combatant item in members)
						{
								if (memberName == item.name)
								{
										return true;
								}
						}
						return false;
				}

				public List<string> GetStartItems()
				{
						return startItems;
				}

				/// <summary>
				/// Adds straight to the bag list, so entries do not stack, no dirty flag is raised,
				/// and each call appends the start items again. An entry without |quantity throws
				/// IndexOutOfRangeException.
				/// </summary>
				public void LoadStartItems()
				{
						foreach (string entry in startItems)
						{
								string[] parts = entry.Split('|');
								ItemBase item = ResourceResolver.GetInstance().ResolveByTypes(parts[0]);
								item.SetQuantity(int.Parse(parts[1]));
								backpack.GetBagItems().Add(item);
						}
				}

				public Backpack GetBackpack()
				{
						return backpack;
				}

				/// <summary>
				/// Rebuilds activeMembers. When fixedNames is given, excluded and extras are
				/// ignored: each name is taken from members, or made by CardFactory without joining
				/// members. Otherwise it takes the members not in excluded, then one fresh unlocked
				/// card for each extras name. In both paths only the first three locked members
				/// keep isLocked; later ones are unlocked on the shared Combatant itself. Example:
				/// with five locked members and none excluded, the last two stay unlocked
				/// afterwards.
				/// </summary>
				public void PrepareActiveMembers(string[] excluded, string[] extras, string[] fixedNames = null)
				{
						activeMembers.Clear();
						if (fixedNames != null)
						{
								int lockedCount = 0;
								foreach (string memberName in fixedNames)
								{
										Combatant member = null;
										foreach (Combatant item in members)
										{
												if (item.name == memberName)
												{
														member = item;
														break;
												}
										}
										if (member == null)
										{
												member = CardFactory.GetInstance().CreateCard(memberName, 0, -1, false, 1f);
										}
										if (member.isLocked && lockedCount < 3)
										{
												lockedCount++;
										}
										else
										{
												member.isLocked = false;
										}
										activeMembers.Add(member);
								}
								return;
						}
						int lockedTotal = 0;
						foreach (Combatant item in members)
						{
								bool isExcluded = false;
								if (excluded != null)
								{
										foreach (string excludedName in excluded)
										{
												if (excludedName == item.name)
												{
														isExcluded = true;
														break;
												}
										}
								}
								if (isExcluded)
								{
										continue;
								}
								if (item.isLocked && lockedTotal < 3)
								{
										lockedTotal++;
								}
								else
								{
										item.isLocked = false;
								}
								activeMembers.Add(item);
						}
						if (extras == null)
						{
								return;
						}
						foreach (string extraName in extras)
						{
								Combatant extra = CardFactory.GetInstance().CreateCard(extraName, 0, -1, false, 1f);
								extra.isLocked = false;
								activeMembers.Add(extra);
						}
				}

				public void AddMemberByName(string memberName)
				{
						AddMember(CardFactory.GetInstance().CreateCard(memberName, 0, -1, false, 1f));
				}

				/// <summary>
				/// A name already in members is ignored, and changed is not raised.
				/// </summary>
				public void AddMember(Combatant member)
				{
						foreach (Combatant item in members)
						{
								if (item.name == member.name)
								{
										return;
								}
						}
						changed = true;
						SaveManager2.GetInstance().IsDirty = true;
						// A new member gets its bag as NameGenerator2 fills one (a card comes without a bag: the board's
						// NameGenerator.PopulateBag fills an enemy's the same way).
						NameGenerator2.GetInstance().InitializeNames(member);
						members.Add(member);
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code59, null);
						SaveManager2.GetInstance().SaveStat(member);
				}

				/// <summary>
				/// Heals each member below max hp, or every member when force is set, by (int)(max
				/// hp * ratio), truncated: max 95 at ratio 0.5 heals 47. Each healed member is
				/// queued on pendingSaveItems; changed is not raised.
				/// </summary>
				public void HealAll(float ratio, bool force = false)
				{
						foreach (Combatant item in members)
						{
								if (item.GetHp() != item.GetMaxHp() || force)
								{
										item.Heal((int)((float)item.GetMaxHp() * ratio));
										SaveManager2.GetInstance().pendingSaveItems.Add(item);
								}
						}
				}

				/// <summary>
				/// Leaves changed and the cached leader as they were.
				/// </summary>
				public void ClearMembers()
				{
						members.Clear();
				}

				/// <summary>
				/// The bag is cleared only when start items exist. resetAll resets every member;
				/// otherwise only locked members are reset.
				/// </summary>
				public void Reset(bool resetAll, float ratio, bool force)
				{
						if (startItems.Count > 0)
						{
								backpack.GetBagItems().Clear();
						}
						if (resetAll)
						{
								foreach (Combatant item in members)
								{
										item.Reset();
								}
						}
						else
						{
								foreach (Combatant item in members)
								{
										if (item.isLocked)
										{
												item.Reset();
										}
								}
						}
				}

				public void ResetGold()
				{
						changed = true;
						gold = "0";
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code65, gold);
				}

				/// <summary>
				/// Plain addition, then an upper cap parsed from a StringDecoder string, with
				/// int.MaxValue when that does not parse; there is no lower bound. The event
				/// carries the gold string, while AddGems sends the int.
				/// </summary>
				public int AddGold(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						int total = GameUtils.ParseIntOrDefault(gold);
						total += amount;
						int max = GameUtils.ParseIntOrDefault(StringDecoder.nrs("bDAwMDAwMDAwMA=="), int.MaxValue);
						if (total > max)
						{
								total = max;
						}
						gold = string.Concat(total);
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code65, gold);
						return total;
				}

				/// <summary>
				/// Goes through AddClampedInt first, then the same kind of cap as AddGold.
				/// </summary>
				public int AddGems(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						int total = GameUtils.ParseIntOrDefault(gems);
						total = GameUtils.AddClampedInt(total, amount, true);
						int max = GameUtils.ParseIntOrDefault(StringDecoder.nrt("6zAwMDAwMDAwMA=="), int.MaxValue);
						if (total > max)
						{
								total = max;
						}
						gems = string.Concat(total);
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code68, total);
						return total;
				}

				/// <summary>
				/// Floors the score at 0 after the clamped add.
				/// </summary>
				public int AddScore(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						score = GameUtils.AddClampedInt(score, amount, false);
						if (score < 0)
						{
								score = 0;
						}
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code69, score);
						return score;
				}

				/// <summary>
				/// No floor here, so stamina follows AddClampedInt alone.
				/// </summary>
				public int AddStamina(int amount)
				{
						if (amount != 0)
						{
								changed = true;
						}
						sed = GameUtils.AddClampedInt(sed, amount, false);
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code70, sed);
						return sed;
				}

				/// <summary>
				/// Every value is stored as a string; name, label, members, backpack and start
				/// items are left out.
				/// </summary>
				public Hashtable ToHashtable()
				{
						return new Hashtable { { StringDecoder.nru("vm9sZA=="), gold }, { StringDecoder.nru("v29vZA=="), gems }, { "eA==", string.Concat(score) }, { StringDecoder.nru("qmVk"), string.Concat(sed) }, { StringDecoder.nru("smM="), string.Concat(Charisma) }, { "gQ==", medals }, { StringDecoder.nru("rnVYdWVWYWw="), tickets }, { "Qw==", currPosFileName }, { StringDecoder.nru("qW9zTHY="), string.Concat(posLv) }, { "WA==", string.Concat(isEnter) }, { "Hw==", string.Concat(eventCount) } };
				}

				/// <summary>
				/// Missing currency keys fall back to a StringDecoder default and missing numeric
				/// keys to 0. The returned Team has no members and a new, empty backpack.
				/// </summary>
				public static Team FromHashtable(Hashtable table)
				{
						return new Team
						{
								gold = ((table[StringDecoder.nrv("XG9sZA==")] == null) ? StringDecoder.nrv("Cw==") : table[StringDecoder.nrv("XG9sZA==")].ToString()),
								gems = ((table[StringDecoder.nrv("XW9vZA==")] == null) ? StringDecoder.nrv("Cw==") : table[StringDecoder.nrv("XW9vZA==")].ToString()),
								score = GameUtils.ParseIntOrDefault(table["eA=="], 0),
								sed = GameUtils.ParseIntOrDefault(table[StringDecoder.nrv("SGVk")], 0),
								Charisma = GameUtils.ParseIntOrDefault(table[StringDecoder.nrv("UGM=")], 0),
								medals = ((table["gQ=="] == null) ? StringDecoder.nrv("Cw==") : table["gQ=="].ToString()),
								tickets = ((table[StringDecoder.nrv("THVYdWVWYWw=")] == null) ? StringDecoder.nrv("Cw==") : table[StringDecoder.nrv("THVYdWVWYWw=")].ToString()),
								currPosFileName = ((table["Qw=="] == null) ? null : table["Qw=="].ToString()),
								posLv = GameUtils.ParseIntOrDefault(table[StringDecoder.nrv("S29zTHY=")], 0),
								isEnter = GameUtils.ParseIntOrDefault(table["WA=="], 0),
								eventCount = GameUtils.ParseIntOrDefault(table["Hw=="], 0)
						};
				}

				/// <summary>
				/// Counts every locked member, including any beyond the three that
				/// PrepareActiveMembers keeps.
				/// </summary>
				public int CountLocked()
				{
						int count = 0;
						foreach (Combatant item in members)
						{
								if (item.isLocked)
								{
										count++;
								}
						}
						return count;
				}
		}
}
