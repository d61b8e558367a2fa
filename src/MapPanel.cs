/*
 * Drives a scrollable map of city buttons and a second list of linked cities. Buttons are gathered
 * lazily into the cityItems hashtable keyed by name, either from CityContainer's children on the
 * first GetCityItem call or spawned into LinkContainer by ShowGroupLinks, and the other methods
 * iterate or look up that shared table. EnsureInitialized, called by Open, builds the table,
 * measures halfSpan, refreshes states and caches the current city. Bus event Code62 selects a city
 * and either runs a timed route dialog or travels, then FocusCurrentCity moves the pointer and
 * scrollbars onto the selection.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MapPanel : PanelBase
{
	private void Awake()
	{
	}

	/// <summary>
	/// Does its work only until cityItems exists. The first GetCityItem call builds the table, so
	/// halfSpan is half the world-space distance between the two buttons with decoded keys,
	/// measured from where they are at that moment.
	/// </summary>
	public void EnsureInitialized()
	{
		if (this.cityItems != null)
		{
			return;
		}
		this.halfSpan = Vector2.Distance(this.GetCityItem(StringDecoder.ood("ଵ췃")).transform.position, this.GetCityItem(StringDecoder.ood("6I+c5aC1")).transform.position) / 2f;
		this.GetCityItem("XA==");
		this.UpdateCityStates();
		// Caches currentCity from the session's currCityId unless a selection is already cached.
		this.GetCurrentCityItem();
	}

	/// <summary>
	/// Shows the cities of one group. The group name is the text on GroupButtons[a], looked up in
	/// the GameManager's groupRegistry as a string array. Every active link entry is hidden first,
	/// then each listed city is shown again, and its button is spawned and cached the first time it
	/// is needed.
	/// </summary>
	private void ShowGroupLinks(int a)
	{
		string[] value = (string[])GameManager.GetInstance().groupRegistry[this.GroupButtons[a].GetComponentInChildren<Text>().text];
		for (int i = this.LinkContainer.childCount - 1; i >= 0; i--)
		{
			Transform child = this.LinkContainer.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.gameObject.SetActive(false);
			}
		}
		foreach (string text in value)
		{
			int tier = 1;
			string cityId = text;
			// An entry that passes the decoded check is split on '_' into id and tier, so "A_3"
			// yields id "A" and tier 3. Other entries keep tier 1 and their whole text as id.
			if (text.Contains(StringDecoder.ooe("dQ==")))
			{
				string[] array2 = text.Split('_');
				cityId = array2[0];
				tier = int.Parse(array2[1]);
			}
			if (this.cityItems == null)
			{
				this.cityItems = new Hashtable();
			}
			Transform transform;
			// Buttons are cached by city id in the same table as the map buttons, so later calls
			// reuse them. An id that is already present from CityContainer makes that map button
			// active instead of spawning a new one.
			if (!this.cityItems.Contains(cityId))
			{
				transform = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ooe("aHRuTWFw")).transform;
				transform.SetParent(this.LinkContainer);
				transform.localScale = Vector2.one;
				transform.GetComponentInChildren<Text>().text = cityId;
				ShopItemButton component = transform.GetComponent<ShopItemButton>();
				component.tier = tier;
				// Tier 2 tints the label with ColorFromBytes(255, 123, 4) and tier 3 with red. Any
				// other tier keeps the prefab's color.
				switch (tier)
				{
				case 2:
					transform.GetComponentInChildren<Text>().color = GameUtils.ColorFromBytes(255, 123, 4, 1f);
					break;
				case 3:
					transform.GetComponentInChildren<Text>().color = Color.red;
					break;
				}
				this.cityItems.Add(cityId, component);
				component.SetGame(this.context);
				component.target = GameManager.GetInstance().GetOrAddRecord(cityId);
			}
			else
			{
				transform = ((ShopItemButton)this.cityItems[cityId]).transform;
			}
			transform.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// For each active record with an owner, narrows the owner to the current city's menPai when
	/// the owner value contains it, and clears it otherwise. Every button with a target is then
	/// refreshed and reset, whether active or not.
	/// </summary>
	public void ApplyHomeLinks()
	{
		foreach (object obj in this.cityItems)
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
			ShopItemButton button = (ShopItemButton)dictionaryEntry.Value;
			if (button.target != null)
			{
				if (button.target.IsActive && button.target.Owner != null)
				{
					if (button.target.Owner.Contains(this.context.GetCurrentCity().menPai))
					{
						button.target.Owner = this.context.GetCurrentCity().menPai;
					}
					else
					{
						button.target.Owner = null;
					}
				}
				button.RefreshTarget();
				button.ResetState();
			}
		}
	}

	/// <summary>
	/// Counts active records and, of those, the ones owned exactly by the current city's menPai.
	/// Four or more owned gives owned over active, e.g. 5 of 20 gives 0.25. Three or fewer gives 0,
	/// so the divisor is at least 4 whenever the division runs.
	/// </summary>
	public float GetHomeRatio()
	{
		int num = 0;
		int num2 = 0;
		foreach (object obj in this.cityItems)
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
			ShopItemButton button = (ShopItemButton)dictionaryEntry.Value;
			if (button.target != null && button.target.IsActive)
			{
				if (button.target.Owner != null && button.target.Owner == this.context.GetCurrentCity().menPai)
				{
					num++;
				}
				num2++;
			}
		}
		if (num <= 3)
		{
			return 0f;
		}
		return (float)num / (float)num2;
	}

	/// <summary>
	/// Counts active records whose owner equals the current city's menPai. Unlike GetHomeRatio it
	/// has no minimum and returns the raw number.
	/// </summary>
	public int CountHomeCities()
	{
		int num = 0;
		foreach (object obj in this.cityItems)
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
			ShopItemButton button = (ShopItemButton)dictionaryEntry.Value;
			if (button.target != null && button.target.IsActive && button.target.Owner != null)
			{
				if (button.target.Owner == this.context.GetCurrentCity().menPai)
				{
					num++;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// For every cached button, the lock is cleared and then shown if any active task's
	/// LocationName equals the city id or the session's zjStr ends with it. A button with a target
	/// is refreshed and reset. One without a target only gets its record fetched, so its first
	/// refresh waits for the next call.
	/// </summary>
	public void UpdateCityStates()
	{
		foreach (object obj in this.cityItems)
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)obj;
			ShopItemButton button = (ShopItemButton)dictionaryEntry.Value;
			button.SetLockVisible(false);
			foreach (SaveData saveData in TaskManager.Instance().ActiveTasks())
			{
				if (saveData.LocationName == button.GetCityId())
				{
					button.SetLockVisible(true);
				}
			}
			if (this.context.GetSession().zjStr != null && this.context.GetSession().zjStr.EndsWith(button.GetCityId()))
			{
				button.SetLockVisible(true);
			}
			if (button.target != null)
			{
				button.RefreshTarget();
				button.ResetState();
			}
			else
			{
				button.target = GameManager.GetInstance().GetOrAddRecord(button.GetCityId());
			}
			// homeHighlighted is set here and never reset, so only the first button matching the
			// current city's menPai is ever dimmed, across all calls.
			if (!this.homeHighlighted && this.context.GetCurrentCity() != null && button.GetCityId() == this.context.GetCurrentCity().menPai)
			{
				this.homeHighlighted = true;
				button.DimLabel();
			}
		}
	}

	/// <summary>
	/// Returns null for a null key, and also for a key with no entry, because a Hashtable indexer
	/// yields null for missing keys. A decoded alias key is replaced by the current city's menPai
	/// before the lookup.
	/// </summary>
	public ShopItemButton GetCityItem(string key)
	{
		if (key == null)
		{
			return null;
		}
		if (key == StringDecoder.oof("PLGx6Zeo5YmN"))
		{
			key = this.context.GetCurrentCity().menPai;
		}
		// On first use, fills the table from CityContainer's children keyed by GameObject name and
		// skips one decoded name. Two children with the same name would make Hashtable.Add throw.
		if (this.cityItems == null)
		{
			this.cityItems = new Hashtable();
			for (int i = 0; i < this.CityContainer.childCount; i++)
			{
				Transform child = this.CityContainer.GetChild(i);
				if (child.name != StringDecoder.oof("ܨ覻"))
				{
					ShopItemButton component = child.GetComponent<ShopItemButton>();
					this.cityItems.Add(child.name, component);
					component.SetGame(this.context);
				}
			}
		}
		return (ShopItemButton)this.cityItems[key];
	}

	public Hashtable GetCityItems()
	{
		return this.cityItems;
	}

	/// <summary>
	/// Looks up the session's currCityId once and caches the result. ClearSelection empties the
	/// cache to force a new lookup.
	/// </summary>
	public ShopItemButton GetCurrentCityItem()
	{
		if (this.currentCity == null)
		{
			return this.currentCity = this.GetCityItem(this.context.GetSession().currCityId);
		}
		return this.currentCity;
	}

	/// <summary>
	/// Code60 and Code61 open the panel unforced, and Code63 and Code64 refresh city states. Code62
	/// selects a city from the payload: a Card by its key, a string by name, an int as a
	/// CityContainer child index, and any other value cast to ShopItemButton.
	/// </summary>
	public override void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
		if (eventKind == EventBus.EventKind.Code61)
		{
			this.Open(false);
			return;
		}
		if (eventKind != EventBus.EventKind.Code60)
		{
			switch (eventKind)
			{
			case EventBus.EventKind.Code63:
			case EventBus.EventKind.Code64:
				this.UpdateCityStates();
				return;
			case EventBus.EventKind.Code62:
				if (payload is Card)
				{
					this.currentCity = this.GetCityItem(((Card)payload).GetKey());
				}
				else if (payload is string)
				{
					this.currentCity = this.GetCityItem((string)payload);
				}
				else
				{
					this.currentCity = payload is int ? this.CityContainer.GetChild((int)payload).GetComponent<ShopItemButton>() : (ShopItemButton)payload;
				}
				// The session's current city is updated unless the selected button's name equals
				// the decoded constant.
				if (this.currentCity.gameObject.name != StringDecoder.oog("ػ太㐭鷪"))
				{
					this.context.GetSession().currCityId = this.currentCity.gameObject.name;
				}
				ProgressRecord record = this.currentCity.target;
				int num = record.GetTimestamp();
				bool flag = false;
				string text = this.currentCity.GetCityId();
				// Three decoded city ids open a route dialog instead of travelling, and they set
				// flag. Each needs a ProLevel, 1 for the last branch and 2 for the others. It then
				// compares the record's timestamp with session time: while the timestamp is still
				// ahead, the remaining wait is shown through FormatAge. Otherwise a two-option
				// dialog calls ApplyRoute with that branch's card kind.
				if (!(text == StringDecoder.oog("㏗")))
				{
					if (!(text == StringDecoder.oog("𐤨鞋")))
					{
						if (text == StringDecoder.oog("ﹱ萾𭈗"))
						{
							flag = true;
							if (this.context.GetCurrentCity().GetProLevel() < 1)
							{
								this.context.PromptPanel.ShowDialog(null, StringDecoder.oog(""), new string[]
								{
									StringDecoder.oog("2qa75byA")
								}, new DialogCallback(choice => { }));
							}
							else if (num >= this.context.GetSession().GetTime())
							{
								this.context.PromptPanel.ShowDialog(null, string.Format(StringDecoder.oog("푶殭ᬫ偲㐣䅢䌰"), this.context.FormatAge(num - this.context.GetSession().GetTime())), new string[]
								{
									StringDecoder.oog("2qa75byA")
								}, new DialogCallback(choice => { }));
							}
							else
							{
								this.context.PromptPanel.ShowDialog(null, this.currentCity.GetCityId() + StringDecoder.oog("孱"), new string[]
								{
									StringDecoder.oog("2I+W5raI"),
									StringDecoder.oog("2I+C5Yqg")
								}, new DialogCallback(choice => this.ApplyRoute(choice, record, Card.CardKind.Passive)));
							}
						}
					}
					else
					{
						flag = true;
						if (this.context.GetCurrentCity().GetProLevel() < 2)
						{
							this.context.PromptPanel.ShowDialog(null, StringDecoder.oog(""), new string[]
							{
								StringDecoder.oog("2qa75byA")
							}, new DialogCallback(choice => { }));
						}
						else if (num >= this.context.GetSession().GetTime())
						{
							this.context.PromptPanel.ShowDialog(null, string.Format(StringDecoder.oog("覠寞ᴊ偿㐣剡䀺喀"), this.context.FormatAge(num - this.context.GetSession().GetTime())), new string[]
							{
								StringDecoder.oog("2qa75byA")
							}, new DialogCallback(choice => { }));
						}
						else
						{
							this.context.PromptPanel.ShowDialog(null, this.currentCity.GetCityId() + StringDecoder.oog("孱"), new string[]
							{
								StringDecoder.oog("2I+W5raI"),
								StringDecoder.oog("2I+C5Yqg")
							}, new DialogCallback(choice => this.ApplyRoute(choice, record, Card.CardKind.Quick)));
						}
					}
				}
				else
				{
					flag = true;
					if (this.context.GetCurrentCity().GetProLevel() < 2)
					{
						this.context.PromptPanel.ShowDialog(null, StringDecoder.oog(""), new string[]
						{
							StringDecoder.oog("2qa75byA")
						}, new DialogCallback(choice => { }));
					}
					else if (num >= this.context.GetSession().GetTime())
					{
						this.context.PromptPanel.ShowDialog(null, string.Format(StringDecoder.oog("偹冿ᨯ偿㐣䪗ᬢ悬䌰"), this.context.FormatAge(num - this.context.GetSession().GetTime())), new string[]
						{
							StringDecoder.oog("2qa75byA")
						}, new DialogCallback(choice => { }));
					}
					else
					{
						this.context.PromptPanel.ShowDialog(null, this.currentCity.GetCityId() + StringDecoder.oog("孱"), new string[]
						{
							StringDecoder.oog("2I+W5raI"),
							StringDecoder.oog("2I+C5Yqg")
						}, new DialogCallback(choice => this.ApplyRoute(choice, record, Card.CardKind.Swift)));
					}
				}
				// Without a route dialog the panel travels and hides. A Card payload is dispatched
				// again as Code4. A pending route consumes with pendingRouteType. An owned record
				// dispatches a built task card, or consumes Plain when BuildTask returns null. Any
				// other case consumes Plain.
				if (!flag)
				{
					if (payload is Card)
					{
						EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, payload);
						base.gameObject.SetActive(false);
					}
					else if (this.pendingRoute != null && this.pendingRoute.Length != 0)
					{
						Card.Consume(this.context, this.currentCity.GetCityId(), this.pendingRouteType);
						base.gameObject.SetActive(false);
					}
					else if (record.Owner != null)
					{
						Card card = GameManager.GetInstance().BuildTask(this.currentCity.GetCityId());
						if (card != null)
						{
							EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4, card);
						}
						else
						{
							Card.Consume(this.context, this.currentCity.GetCityId(), Card.CardKind.Plain);
						}
						base.gameObject.SetActive(false);
					}
					else
					{
						Card.Consume(this.context, this.currentCity.GetCityId(), Card.CardKind.Plain);
						base.gameObject.SetActive(false);
					}
				}
				// The pending route is cleared on every Code62, whichever branch ran, so it
				// applies to a single selection.
				this.pendingRoute = null;
				this.pendingRouteType = Card.CardKind.Plain;
				this.FocusCurrentCity();
				return;
			}
		}
		else
		{
			this.Open(false);
		}
	}

	/// <summary>
	/// Only choice 1 consumes the card and locks the route for 168 time units. At session time 500
	/// the timestamp becomes 668, so a selection at 600 shows a wait of 68.
	/// </summary>
	private void ApplyRoute(int choice, ProgressRecord record, Card.CardKind kind)
	{
		if (choice == 1)
		{
			Card.Consume(this.context, this.currentCity.GetCityId(), kind);
			record.SetTimestamp(this.context.GetSession().GetTime() + 168);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Builds the city table before activation. The pointer sprite is loaded from the current
	/// city's imgName only on the first Open, and focusing is deferred through a coroutine.
	/// </summary>
	public void Open(bool forced = false)
	{
		this.EnsureInitialized();
		base.gameObject.SetActive(true);
		if (!this.pointerInitialized)
		{
			this.pointer.GetComponent<Image>().sprite = ResourceCache.GetInstance().GetSprite(this.context.GetCurrentCity().imgName);
			this.pointerInitialized = true;
		}
		this.IsForced = forced;
		base.StartCoroutine(this.FocusNextFrame());
	}

	public void ClearSelection()
	{
		this.currentCity = null;
		this.GetCurrentCityItem();
	}

	/// <summary>
	/// Returns early when the selected button has the decoded name, leaving pointer and scrollbars
	/// as they are. Otherwise the pointer is parented to the city, mirrored with x scale -1, and
	/// placed half the city's width left of its local origin and 20% of its height below it.
	/// </summary>
	private void FocusCurrentCity()
	{
		if (this.currentCity?.gameObject.name == StringDecoder.ooh("ႤⅢ"))
		{
			return;
		}
		if (this.currentCity != null)
		{
			this.pointer.gameObject.SetActive(true);
			this.pointer.SetParent(this.currentCity.transform);
			this.pointer.localScale = new Vector2(-1f, 1f);
			Rect rect = this.currentCity.GetComponent<RectTransform>().rect;
			this.pointer.localPosition = new Vector2(-rect.width / 2f, -rect.height * 0.2f);
		}
		else
		{
			this.pointer.gameObject.SetActive(false);
		}
		this.UpdateCityStates();
		if (this.currentCity == null)
		{
			return;
		}
		RectTransform component = this.currentCity.GetComponent<RectTransform>();
		RectTransform component2 = this.CityContainer.GetComponent<RectTransform>();
		// Scroll values use a 295-unit margin. Horizontally, x within 295 of the left gives 0 and
		// within 295 of the right edge gives 1. Otherwise the value is (x - 295 + w/2) / (W -
		// 590), so with W 2000, x 1000 and w 100 it is 755 / 1410, about 0.54.
		int num = 295;
		int num2 = 295;
		if (component.localPosition.x < (float)num)
		{
			this.horizontalScrollbar.value = 0f;
		}
		else if (component2.rect.width - component.localPosition.x < (float)num)
		{
			this.horizontalScrollbar.value = 1f;
		}
		else
		{
			this.horizontalScrollbar.value = (component.localPosition.x - (float)num + component.rect.width / 2f) / (component2.rect.width - (float)(num * 2));
		}
		// Vertically the distance from the top is |y| and the value is inverted, with 1 at the
		// top. With H 1500, |y| 600 and h 80 it is 1 - 345 / 910, about 0.62.
		if (Mathf.Abs(component.localPosition.y) < (float)num2)
		{
			this.verticalScrollbar.value = 1f;
			return;
		}
		if (component2.rect.height - Mathf.Abs(component.localPosition.y) < (float)num2)
		{
			this.verticalScrollbar.value = 0f;
			return;
		}
		this.verticalScrollbar.value = 1f - (Mathf.Abs(component.localPosition.y) - (float)num2 + component.rect.height / 2f) / (component2.rect.height - (float)(num2 * 2));
	}

	/// <summary>
	/// Yields once so the focus runs on a later frame instead of inside Open.
	/// </summary>
	private IEnumerator FocusNextFrame()
	{
		yield return new WaitForSeconds(0f);
		this.FocusCurrentCity();
	}

	/// <summary>
	/// Activates the CityContainer child with that name and returns its button. If there is no such
	/// child, Transform.Find returns null and the member access throws.
	/// </summary>
	public ShopItemButton GetCityPanel(string cityName)
	{
		this.CityContainer.Find(cityName).gameObject.SetActive(true);
		return this.CityContainer.Find(cityName).GetComponent<ShopItemButton>();
	}

	/// <summary>
	/// Not marked override, so a call through a PanelBase reference still runs PanelBase.OnTap with
	/// its cue. Only a direct call runs this version, which just hides the panel.
	/// </summary>
	public void OnTap(TouchPointInfo touch)
	{
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		EventBus.GetInstance().RemoveListener(this.listener);
	}

	public Transform CityContainer;

	public Transform LinkContainer;

	public Button[] GroupButtons;

	public bool IsForced;

	private ShopItemButton currentCity;

	private EventListener listener;

	public Transform pointer;

	/// <summary>
	/// City buttons keyed by name or city id, shared by the map and the group link list. It stays
	/// null until first built.
	/// </summary>
	private Hashtable cityItems;

	public Scrollbar horizontalScrollbar;

	public Scrollbar verticalScrollbar;

	public Transform contentRoot;

	/// <summary>
	/// Half the world distance between the two reference buttons, measured in EnsureInitialized.
	/// </summary>
	public float halfSpan;

	private bool homeHighlighted;

	/// <summary>
	/// When non-empty, the next Code62 selection that opens no dialog consumes a card of
	/// pendingRouteType for the chosen city. Both fields are reset after every Code62.
	/// </summary>
	public string pendingRoute;

	public Card.CardKind pendingRouteType;

	private bool pointerInitialized;
}
