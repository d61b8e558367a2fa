/*
 * Keeps a player's items in five lists: bag, storage, materials, usables and templates. Each list
 * has a string twin that Load parses and the matching Serialize method rebuilds. Store routes an
 * item by kind. Template items stack and convert once a stack reaches the item's Level, non-hidden
 * items merge into usables or materials, and hidden items merge into storage or the bag. A new
 * hidden entry fills the bag up to GameTuning.BoardSize, and anything past that goes to storage.
 * The Remove, Find and Consume methods match entries by name, and each change raises the dirty
 * flag of its list.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using LitJson;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Get methods hand out the live lists, so anything added through them skips Store's merging
/// and the dirty flags.
/// </summary>
public class Backpack
{
	/// <summary>
	/// Assigned only in Load; gear stored before Load gets whatever this holds at that time, which
	/// is null for a new Backpack.
	/// </summary>
	private PlayerSave owner;

	private Hashtable lookup = new Hashtable();

	private List<ItemBase> storageItems = new List<ItemBase>();

	private List<ItemBase> materialItems = new List<ItemBase>();

	private List<ItemBase> bagItems = new List<ItemBase>();

	private List<ItemBase> templateItems = new List<ItemBase>();

	private List<ItemBase> usableItems = new List<ItemBase>();

	/// <summary>
	/// String forms of the item lists: Load reads them, and each Serialize method clears and
	/// refills its own one.
	/// </summary>
	public List<string> bagData = new List<string>();

	public List<string> storageData = new List<string>();

	public List<string> materialData = new List<string>();

	public List<string> templateData = new List<string>();

	public List<string> usableData = new List<string>();

	/// <summary>
	/// The flags start true and are raised by the Mark methods; nothing in this class sets them
	/// back to false.
	/// </summary>
	public bool gearDirty = true;

	public bool templatesDirty = true;

	public bool storageDirty = true;

	public bool materialsDirty = true;

	public bool usablesDirty = true;

	public List<ItemBase> GetTemplateItems()
	{
			return templateItems;
	}

	/// <summary>
	/// Checks storage, materials, bag, usables and templates in that order, and stops at the first
	/// item IsInvalid reports.
	/// </summary>
	public void ValidateAll()
	{
		foreach (ItemBase item in storageItems)
		{
			if (IsInvalid(item))
			{
				return;
			}
		}
		foreach (ItemBase item in materialItems)
		{
			if (IsInvalid(item))
			{
				return;
			}
		}
		foreach (ItemBase item in bagItems)
		{
			if (IsInvalid(item))
			{
				return;
			}
		}
		foreach (ItemBase item in usableItems)
		{
			if (IsInvalid(item))
			{
				return;
			}
		}
		foreach (ItemBase item in templateItems)
		{
			if (IsInvalid(item))
			{
				return;
			}
		}
	}

    private bool IsInvalid(ItemBase item)
	{
		return false;
	}

	public void Load(PlayerSave save)
	{
		// The item lists are appended to, not cleared, so a second Load adds every entry again.
		owner = save;
		// Each entry splits into an id in parts[0] and a quantity in parts[1]. An entry without
		// the separator throws IndexOutOfRangeException at parts[1], and a non-numeric quantity
		// makes int.Parse throw FormatException. Entries that ResolveByKind cannot resolve are
		// dropped silently.
		foreach (string entry in bagData)
		{
			// The same StringDecoder.nrk("Mg==") expression is what SerializeBag joins the id and
			// quantity with.
			string[] parts = entry.Split(StringDecoder.nrk("Mg=="));
            ItemBase item = ResourceResolver.GetInstance().ResolveByKind(StringDecoder.nrh("znRs"), parts[0]);
            if (item != null)
            {
                item.SetQuantity(int.Parse(parts[1]));
                // Only bag and storage gear gets tied to the save; materials, usables and
                // templates get no owner.
                if (item is GearItem)
                {
                    ((GearItem)item).SetOwner(owner);
                }
                bagItems.Add(item);
                if (IsInvalid(item)) {
                        return;
                }
            }
        }
		foreach (string entry in storageData)
		{
			bool skip = false;
			string[] parts = entry.Split('_');
            ItemBase item = ResourceResolver.GetInstance().ResolveByKind(StringDecoder.nrh("znRs"), parts[0]);
            if (item != null)
            {
                item.SetQuantity(int.Parse(parts[1]));
                if (item is GearItem)
                {
                    ((GearItem)item).SetOwner(save);
                }
                if (!skip)
                {
                    storageItems.Add(item);
                }
                if (IsInvalid(item)) {
                    return;
                }
            }
        }
		foreach (string entry in materialData)
		{
			bool skip = false;
			string[] parts = entry.Split('_');
            ItemBase item = ResourceResolver.GetInstance().ResolveByKind(StringDecoder.nrh("32M="), parts[0]);
            if (item != null)
            {
                item.SetQuantity(int.Parse(parts[1]));
                if (!skip)
                {
                    materialItems.Add(item);
                }
                if (IsInvalid(item)) {
                    return;
                }
            }
        }
		foreach (string entry in usableData)
		{
			bool skip = false;
			// Uses the same StringDecoder.nrl("AA==") expression that SerializeUsables joins with.
			string[] parts = entry.Split(StringDecoder.nrl("AA=="));
            ItemBase item = ResourceResolver.GetInstance().ResolveByKind(StringDecoder.nrh("23k="), parts[0]);
            if (item != null)
            {
                item.SetQuantity(int.Parse(parts[1]));
                if (!skip)
                {
                    usableItems.Add(item);
                }
                if (IsInvalid(item)) {
                    return;
                }
            }
        }
		foreach (string entry in templateData)
		{
			bool skip = false;
			// Uses the same StringDecoder.nro("kg==") expression that SerializeTemplates joins
			// with.
			string[] parts = entry.Split(StringDecoder.nro("kg=="));
            ItemBase item = ResourceResolver.GetInstance().ResolveByKind(StringDecoder.ngg("Mng="), parts[0]);
            if (item != null)
            {
                item.SetQuantity(int.Parse(parts[1]));
                if (!skip)
                {
                    templateItems.Add(item);
                }
                if (IsInvalid(item)) {
                    return;
                }
            }
        }
	}

	public ItemBase AddItem(string itemName, int count = 1)
	{
        ItemBase item = ResourceResolver.GetInstance().ResolveByTypes(itemName);
		if (item != null)
		{
			// Hidden items are stored one unit at a time, each from a fresh ResolveByTypes
			// instance, so every unit is its own object. For count 3 this makes three Store(item,
			// 1) calls and two extra resolves.
			if (item.IsHidden)
			{
				while (count > 0)
				{
					Store(item, 1);
					count--;
					if (count > 0)
					{
						item = ResourceResolver.GetInstance().ResolveByTypes(itemName);
                        if (item is GearItem)
                        {
                            ((GearItem)item).SetOwner(owner);
                        }
                    }
				}
			}
			else
			{
				Store(item, count);
			}
		}
		else
		{
			// When the name does not resolve, CreateLiteral is tried; if that also gives null,
			// nothing is stored and null is returned.
			item = ResourceResolver.GetInstance().CreateLiteral(itemName);
            if (item != null)
            {
                Store(item, count);
            }
        }
        // Returns the last instance resolved here, which may not be the stack that Store merged
        // the count into.
        return item;
    }

    /// <summary>
    /// The dialog is shown before AddItem runs, so it appears even when the name resolves to
    /// nothing.
    /// </summary>
    public ItemBase AddItemWithNotice(GameScreen screen, string itemName, int count = 1)
	{
		screen.Dialog.ShowDialog(StringDecoder.nri("D4635b6X") + itemName + StringDecoder.nri("JJc=") + count, true);
		return AddItem(itemName, count);
	}

	public void MarkTemplatesDirty()
	{
		templatesDirty = true;
	}

	public void MarkGearDirty()
	{
		gearDirty = true;
	}

	public void MarkStorageDirty()
	{
		storageDirty = true;
	}

	public void MarkMaterialsDirty()
	{
		materialsDirty = true;
	}

	public void MarkUsablesDirty()
	{
		usablesDirty = true;
	}

	/// <summary>
	/// Appends whatever ResolveByTypes returns, with no stacking, no dirty flag and no bag size
	/// check.
	/// </summary>
	public ItemBase AddToBag(string itemName)
	{
        ItemBase item = ResourceResolver.GetInstance().ResolveByTypes(itemName);
		bagItems.Add(item);
        return item;
    }

	public ItemBase Store(ItemBase item, int count = 1)
	{
		ItemBase result = null;
		// Captured before ShrinkName can change item.name, so leftovers from a conversion are
		// re-added under the original name.
		string itemName = item.name;
		if (item is TemplateItem)
		{
			MarkTemplatesDirty();
			// With no templates yet, a "%D" item whose count reaches its Level converts straight
			// away; anything else falls through to the new-entry step below. Example with Level 3
			// and count 7: stacks is 2 and rest is 1, so Store gets the shrunk item with 2 and
			// AddItem re-adds 1 under the original name.
			if (templateItems.Count == 0)
			{
				if (item.name.EndsWith("%D") && count >= ((TemplateItem)item).Level)
				{
					((TemplateItem)item).ShrinkName();
					int stacks = count / ((TemplateItem)item).Level;
					result = Store(item, stacks);
					int rest = count % ((TemplateItem)item).Level;
					if (stacks > 0 && rest > 0)
					{
						AddItem(itemName, rest);
					}
				}
			}
			else
			{
				// Scans from the end, so the newest entry is checked first.
				for (int index = templateItems.Count - 1; index >= 0; index--)
				{
					ItemBase existing = this.templateItems[index];
					if (item.name.EndsWith("%D"))
					{
						// The added count can push a same-name stack past Level. Example with
						// Level 3, 2 held and 5 added: 7 gives 2 full stacks and remainder 1. Then
						// 2 of the name minus its last two characters are stored, and the held
						// stack drops to 1. With no remainder, the stack is removed.
						if (existing.name == item.name)
						{
							existing.AddQuantity(count);
							int level = ((TemplateItem)item).Level;
							if (existing.GetQuantity() >= level)
							{
								int fullStacks = existing.GetQuantity() / level;
								int remainder = existing.GetQuantity() % level;
								existing.SetQuantity(fullStacks);
								result = Store(ResourceResolver.GetInstance().CreateLiteral(item.name.Substring(0, item.name.Length - 2)), fullStacks);
								if (remainder > 0)
								{
									existing.SetQuantity(remainder);
									break;
								}
								this.templateItems.Remove(existing);
								break;
							}
							result = existing;
							break;
						}
						// When the entry has a different name, the scan goes on while count is
						// below Level. Otherwise the item converts here, before any same-name
						// stack earlier in the list is reached.
						if (count < ((TemplateItem)item).Level)
						{
							continue;
						}
						((TemplateItem)item).ShrinkName();
						int stacks = count / ((TemplateItem)item).Level;
						result = Store(item, stacks);
						int rest = count % ((TemplateItem)item).Level;
						if (stacks > 0 && rest > 0)
						{
							AddItem(itemName, rest);
						}
						break;
					}
					else if (existing.name == item.name)
					{
						existing.AddQuantity(count);
						result = existing;
						break;
					}
				}
			}
			// When no stack took the count, a new literal instance holding the full count is
			// appended.
			if (result == null)
			{
				item = ResourceResolver.GetInstance().CreateLiteral(item.name);
				item.SetQuantity(count);
				result = item;
				templateItems.Add(item);
			}
			return result;
		}
		if (!item.IsHidden)
		{
			// Non-hidden items merge by name into usables or materials; otherwise a fresh
			// ResolveByTypes instance holding count is appended.
			if (item.IsUsable)
			{
				MarkUsablesDirty();
				foreach (ItemBase existing in this.usableItems)
				{
					if (existing.name == item.name)
					{
						existing.SetQuantity(existing.GetQuantity() + count);
						result = existing;
						break;
					}
				}
				if (result == null)
				{
					item = ResourceResolver.GetInstance().ResolveByTypes(item.name);
					item.SetQuantity(count);
					result = item;
					usableItems.Add(item);
				}
			}
			else
			{
				MarkMaterialsDirty();
				foreach (ItemBase existing in this.materialItems)
				{
					if (existing.name == item.name)
					{
						existing.SetQuantity(existing.GetQuantity() + count);
						result = existing;
						break;
					}
				}
				if (result == null)
				{
					item = ResourceResolver.GetInstance().ResolveByTypes(item.name);
					item.SetQuantity(count);
					result = item;
					materialItems.Add(item);
				}
			}
		}
		else
		{
			// Hidden items look for a same-name stack in storage first, then in the bag.
			MarkGearDirty();
			foreach (ItemBase existing in this.storageItems)
			{
				if (existing.name == item.name)
				{
					MarkStorageDirty();
					existing.AddQuantity(count);
					if (existing is GearItem)
					{
						((GearItem)existing).SetOwner(owner);
					}
					result = existing;
					break;
				}
			}
			if (result == null)
			{
				foreach (ItemBase existing in this.bagItems)
				{
					if (existing.name == item.name)
					{
						existing.AddQuantity(count);
						result = existing;
						break;
					}
				}
			}
			// A new entry goes into the bag only while the bag holds fewer than
			// GameTuning.BoardSize entries. Store never adds a ScaledItem while the bag already
			// has one, so such an item, like any item past the limit, ends up in storage.
			if (result == null && this.bagItems.Count < GameTuning.BoardSize)
			{
				if (item is ScaledItem)
				{
					if (FindScaledItem() == null)
					{
						this.bagItems.Add(result = item);
					}
				}
				else
				{
					if (item is GearItem)
					{
						((GearItem)item).SetOwner(owner);
					}
					this.bagItems.Add(result = item);
				}
			}
			// The fallback to storage uses a fresh instance that carries the count and the owner.
			if (result == null)
			{
				MarkStorageDirty();
				foreach (ItemBase existing in this.storageItems)
				{
					if (existing.name == item.name)
					{
						existing.AddQuantity(count);
						result = existing;
						break;
					}
				}
				if (result == null)
				{
					item = ResourceResolver.GetInstance().ResolveByTypes(item.name);
					item.SetQuantity(count);
					result = item;
					if (item is GearItem)
					{
						((GearItem)item).SetOwner(owner);
					}
					storageItems.Add(item);
				}
			}
		}
		// Non-template paths return item. That is the fresh instance when one was resolved,
		// otherwise the caller's own object rather than the stack it merged into.
		result = item;
		return result;
	}

	/// <summary>
	/// Returns the first ScaledItem in the bag, or null.
	/// </summary>
	public ItemBase FindScaledItem()
	{
		foreach (ItemBase item in this.bagItems)
		{
			if (item is ScaledItem)
			{
				return item;
			}
		}
		return null;
	}

	public int GetBagCount()
	{
		return this.bagItems.Count;
	}

	/// <summary>
	/// The Remove result is ignored, so the item is appended even if storage did not hold it, and
	/// no bag size limit is checked.
	/// </summary>
	public ItemBase MoveToBag(ItemBase item)
	{
		MarkGearDirty();
		MarkStorageDirty();
		this.storageItems.Remove(item);
		this.bagItems.Add(item);
		return item;
	}

	/// <summary>
	/// Mirror of MoveToBag, with the same ignored Remove result.
	/// </summary>
	public ItemBase MoveToStorage(ItemBase item)
	{
		MarkGearDirty();
		MarkStorageDirty();
		this.bagItems.Remove(item);
		this.storageItems.Add(item);
		return item;
	}

	public ItemBase RemoveOneFromBag(string itemName)
	{
		return RemoveFromBag(itemName, 1);
	}

	/// <summary>
	/// Only the first same-name entry is touched; hidden items raise the gear flag and others the
	/// storage flag. The quantity is lowered by count with no check against what is held, and the
	/// entry leaves the bag at zero or less. The break right after Remove ends the foreach before
	/// it moves on over the changed list. Returns the entry, even once removed, or null when
	/// nothing matches.
	/// </summary>
	public ItemBase RemoveFromBag(string itemName, int count)
	{
		ItemBase result = null;
		foreach (ItemBase item in this.bagItems)
		{
			if (item.name == itemName)
			{
				if (item.IsHidden)
				{
					MarkGearDirty();
				}
				else
				{
					MarkStorageDirty();
				}
				item.SetQuantity(item.GetQuantity() - count);
				result = item;
				if (item.GetQuantity() > 0)
				{
					break;
				}
				this.bagItems.Remove(item);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Raises the templates flag even when no entry matches; otherwise it works like RemoveFromBag
	/// on the template list.
	/// </summary>
	public ItemBase RemoveTemplate(string itemName, int count = 1)
	{
		MarkTemplatesDirty();
		ItemBase result = null;
		foreach (ItemBase item in this.templateItems)
		{
			if (item.name == itemName)
			{
				item.SetQuantity(item.GetQuantity() - count);
				result = item;
				if (item.GetQuantity() > 0)
				{
					break;
				}
				this.templateItems.Remove(item);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Quantity of the first same-name bag entry, or 0 when there is none.
	/// </summary>
	public int GetBagQuantity(string itemName)
	{
		foreach (ItemBase item in this.bagItems)
		{
			if (item.name == itemName)
			{
				return item.GetQuantity();
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the first same-name entry holding at least minCount. A smaller stack does not stop
	/// the search, so a later one can still match.
	/// </summary>
	public ItemBase FindInBag(string itemName, int minCount)
	{
		foreach (ItemBase item in this.bagItems)
		{
			if (item.name == itemName && item.GetQuantity() >= minCount)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Same rule as FindInBag, over templates.
	/// </summary>
	public ItemBase FindTemplate(string itemName, int minCount)
	{
		foreach (ItemBase item in this.templateItems)
		{
			if (item.name == itemName && item.GetQuantity() >= minCount)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Same rule as FindInBag, over materials.
	/// </summary>
	public ItemBase FindMaterial(string itemName, int minCount)
	{
		foreach (ItemBase item in this.materialItems)
		{
			if (item.name == itemName && item.GetQuantity() >= minCount)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Same rule as FindInBag, over usables.
	/// </summary>
	public ItemBase FindUsable(string itemName, int minCount)
	{
		foreach (ItemBase item in this.usableItems)
		{
			if (item.name == itemName && item.GetQuantity() >= minCount)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Same rule as FindInBag, over storage.
	/// </summary>
	public ItemBase FindInStorage(string itemName, int minCount)
	{
		foreach (ItemBase item in this.storageItems)
		{
			if (item.name == itemName && item.GetQuantity() >= minCount)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Looks in materials, storage, usables, bag and then templates, and returns the first hit.
	/// </summary>
	public ItemBase FindAny(string itemName, int minCount)
	{
		ItemBase result = FindMaterial(itemName, minCount);
		if (result == null)
		{
			result = FindInStorage(itemName, minCount);
			if (result == null)
			{
				result = FindUsable(itemName, minCount);
				if (result == null)
				{
					result = FindInBag(itemName, minCount);
					if (result == null)
					{
						result = FindTemplate(itemName, minCount);
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Removes from the first list, in the order materials, storage, usables, bag, that has a
	/// same-name entry, whatever its quantity. The &amp;&amp; chain runs each later removal only
	/// when the earlier ones found nothing, and templates are never searched.
	/// </summary>
	public void RemoveAny(string itemName, int count)
	{
		if (RemoveMaterial(itemName, count) == null && RemoveFromStorage(itemName, count) == null && RemoveUsable(itemName, count) == null)
		{
			RemoveFromBag(itemName, count);
		}
	}

	/// <summary>
	/// Same pattern as RemoveFromBag; the materials flag is raised only on a match.
	/// </summary>
	public ItemBase RemoveMaterial(string itemName, int count)
	{
		ItemBase result = null;
		foreach (ItemBase item in this.materialItems)
		{
			if (item.name == itemName)
			{
				MarkMaterialsDirty();
				item.SetQuantity(item.GetQuantity() - count);
				result = item;
				if (item.GetQuantity() > 0)
				{
					break;
				}
				this.materialItems.Remove(item);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Same pattern as RemoveFromBag; the storage flag is raised only on a match.
	/// </summary>
	public ItemBase RemoveFromStorage(string itemName, int count)
	{
		ItemBase result = null;
		foreach (ItemBase item in this.storageItems)
		{
			if (item.name == itemName)
			{
				MarkStorageDirty();
				item.SetQuantity(item.GetQuantity() - count);
				result = item;
				if (item.GetQuantity() > 0)
				{
					break;
				}
				this.storageItems.Remove(item);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Works on the given instance rather than a name, and drops it from materials once its
	/// quantity is zero or less.
	/// </summary>
	public ItemBase ConsumeMaterial(ItemBase item, int count)
	{
		MarkMaterialsDirty();
		item.SetQuantity(item.GetQuantity() - count);
		ItemBase result = item;
		if (item.GetQuantity() <= 0)
		{
			this.materialItems.Remove(item);
		}
		return result;
	}

	public ItemBase RemoveUsable(string itemName, int count)
	{
		ItemBase result = null;
		foreach (ItemBase item in this.usableItems)
		{
			if (item.name == itemName)
			{
				MarkUsablesDirty();
				item.SetQuantity(item.GetQuantity() - count);
				result = item;
				if (item.GetQuantity() > 0)
				{
					break;
				}
				this.usableItems.Remove(item);
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Works on the given instance, and drops it from usables once its quantity is zero or less.
	/// </summary>
	public ItemBase ConsumeUsable(ItemBase item, int count)
	{
		MarkUsablesDirty();
		item.SetQuantity(item.GetQuantity() - count);
		ItemBase result = item;
		if (item.GetQuantity() <= 0)
		{
			this.usableItems.Remove(item);
		}
		return result;
	}

	/// <summary>
	/// Lowers the quantity and keeps the item while it stays positive. At zero or below, a template
	/// leaves the template list. Anything else is removed from whichever of materials, storage and
	/// bag holds it; usables are not touched.
	/// </summary>
	public void Consume(ItemBase item, int count)
	{
		MarkStorageDirty();
		item.SetQuantity(item.GetQuantity() - count);
		if (item.GetQuantity() > 0)
		{
			return;
		}
		if (item is TemplateItem)
		{
			MarkTemplatesDirty();
			this.templateItems.Remove(item);
			return;
		}
		MarkGearDirty();
		MarkStorageDirty();
		// Tooltip serves as a PlayerPrefs key here and as the whole saved entry in the Serialize
		// methods.
		if (item.Tooltip != null)
		{
			SaveManager2.GetInstance().DecrementItemCount();
			PlayerPrefs.DeleteKey(item.Tooltip);
		}
		this.materialItems.Remove(item);
		this.storageItems.Remove(item);
		this.bagItems.Remove(item);
	}

	/// <summary>
	/// These return the live lists; Team.LoadStartItems adds to the bag this way, which skips Store
	/// and the dirty flags.
	/// </summary>
	public List<ItemBase> GetBagItems()
	{
		return bagItems;
	}

	public List<ItemBase> GetMaterialItems()
	{
		return materialItems;
	}

	public List<ItemBase> GetStorageItems()
	{
		return storageItems;
	}

	public List<ItemBase> GetUsableItems()
	{
		return usableItems;
	}

	/// <summary>
	/// Each entry is the item's Tooltip when set. Otherwise AssignIndex runs first, and the entry
	/// is SlotIndex (or name when SlotIndex is -1), the separator Load splits bag entries on, and
	/// the quantity. bagData is rebuilt and returned as LitJson JSON.
	/// </summary>
	public string SerializeBag()
	{
		bagData.Clear();
		foreach (ItemBase item in this.bagItems)
		{
			if (item.Tooltip != null)
			{
				bagData.Add(item.Tooltip);
			}
			else
			{
				ResourceResolver.GetInstance().AssignIndex(StringDecoder.nrk("D3Rs"), item);
				bagData.Add((((item.SlotIndex != -1) ? item.SlotIndex.ToString() : item.name) + StringDecoder.nrk("Mg==") + item.GetQuantity()));
			}
		}
		return JsonMapper.ToJson(bagData);
	}

	/// <summary>
	/// Same scheme as SerializeBag, for usables.
	/// </summary>
	public string SerializeUsables()
	{
		usableData.Clear();
		foreach (ItemBase item in this.usableItems)
		{
			if (item.Tooltip != null)
			{
				usableData.Add(item.Tooltip);
			}
			else
			{
				ResourceResolver.GetInstance().AssignIndex(StringDecoder.nrl("KHk="), item);
                usableData.Add((((item.SlotIndex != -1) ? item.SlotIndex.ToString() : item.name) + StringDecoder.nrl("AA==") + item.GetQuantity()));
			}
		}
		return JsonMapper.ToJson(usableData);
	}

	/// <summary>
	/// Same scheme as SerializeBag, for materials.
	/// </summary>
	public string SerializeMaterials()
	{
		materialData.Clear();
		foreach (ItemBase item in this.materialItems)
		{
			if (item.Tooltip != null)
			{
				materialData.Add(item.Tooltip);
			}
			else
			{
				ResourceResolver.GetInstance().AssignIndex(StringDecoder.nrm("x2M="), item);
                materialData.Add((((item.SlotIndex != -1) ? item.SlotIndex.ToString() : item.name) + StringDecoder.nrm("6w==") + item.GetQuantity()));
			}
		}
		return JsonMapper.ToJson(materialData);
	}

	/// <summary>
	/// Same scheme as SerializeBag, for storage.
	/// </summary>
	public string SerializeStorage()
	{
		storageData.Clear();
		foreach (ItemBase item in this.storageItems)
		{
			if (item.Tooltip != null)
			{
				storageData.Add(item.Tooltip);
			}
			else
			{
				ResourceResolver.GetInstance().AssignIndex(StringDecoder.nrn("q3Rs"), item);
                storageData.Add((((item.SlotIndex != -1) ? item.SlotIndex.ToString() : item.name) + StringDecoder.nrn("lg==") + item.GetQuantity()));
			}
		}
		return JsonMapper.ToJson(storageData);
	}

	/// <summary>
	/// Templates never use Tooltip; every entry goes through AssignIndex.
	/// </summary>
	public string SerializeTemplates()
	{
		templateData.Clear();
		foreach (ItemBase item in this.templateItems)
		{
			ResourceResolver.GetInstance().AssignIndex(StringDecoder.nro("ung="), item);
            templateData.Add((((item.SlotIndex != -1) ? item.SlotIndex.ToString() : item.name) + StringDecoder.nro("kg==") + item.GetQuantity()));
		}
		return JsonMapper.ToJson(templateData);
	}
}
