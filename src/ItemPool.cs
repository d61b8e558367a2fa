/*
 * Recycles instantiated copies of one item prefab under a UI container, so list rows are not
 * created and destroyed repeatedly. Init pre-creates items into the pool, and GetItem hands one
 * out. AddActiveItem records an item as in use, and DeactivateAll returns every in-use item to the
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPool
{
	private int initCreateCount = 1;

	private GameObject prefab;

	private string prefabName;

	private float padding;

	private float startPosOffset;

	/// <summary>
	/// This counter is static, so the ids from GetItem rise across every pool instance, not per
	/// pool.
	/// </summary>
	private static int itemIdCounter;

	private List<ItemView> activeItems = new List<ItemView>();

	private List<ItemView> pooledItems = new List<ItemView>();

	private RectTransform parent;

	public void Init(GameObject itemPrefab, float itemPadding, float startOffset, int createCount, RectTransform container)
	{
		prefab = itemPrefab;
		prefabName = prefab.name;
		initCreateCount = createCount;
		padding = itemPadding;
		startPosOffset = startOffset;
		parent = container;
		// The prefab is made inactive so its copies start inactive; CreateItem switches each copy
		// on explicitly.
		prefab.SetActive(false);
		for (int i = 0; i < initCreateCount; i++)
		{
			ItemView item = CreateItem();
			RecycleItem(item);
		}
	}

	public ItemView GetItem()
	{
		itemIdCounter++;
		ItemView item = null;
		// Items recorded as active are taken back first, last added first. After them it falls
		// back to the pool, then to a new instance.
		if (activeItems.Count > 0)
		{
			int index = activeItems.Count - 1;
			item = activeItems[index];
			activeItems.RemoveAt(index);
			item.gameObject.SetActive(true);
		}
		else
		{
			int count = pooledItems.Count;
			if (count == 0)
			{
				item = CreateItem();
			}
			else
			{
				item = pooledItems[count - 1];
				pooledItems.RemoveAt(count - 1);
				item.gameObject.SetActive(true);
			}
		}
		item.SetPadding(padding);
		item.SetItemId(itemIdCounter);
		return item;
	}

	public void DestroyAll()
	{
		// Active items move to the pool first, so the loop below destroys them too.
		DeactivateAll();
		int count = pooledItems.Count;
		for (int i = 0; i < count; i++)
		{
			Object.DestroyImmediate(pooledItems[i].gameObject);
		}
		pooledItems.Clear();
	}

	public ItemView CreateItem()
	{
		GameObject gameObject = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, parent);
		gameObject.SetActive(true);
		RectTransform component = gameObject.GetComponent<RectTransform>();
		component.localScale = Vector3.one;
		component.anchoredPosition3D = Vector3.zero;
		component.localEulerAngles = Vector3.zero;
		ItemView itemView = gameObject.GetComponent<ItemView>();
		itemView.SetPrefabName(prefabName);
		itemView.SetStartPosOffset(startPosOffset);
		return itemView;
	}

	private void RecycleItem(ItemView item)
	{
		item.gameObject.SetActive(false);
		pooledItems.Add(item);
	}

	public void AddActiveItem(ItemView item)
	{
		activeItems.Add(item);
	}

	public void DeactivateAll()
	{
		int count = activeItems.Count;
		if (count != 0)
		{
			for (int i = 0; i < count; i++)
			{
				RecycleItem(activeItems[i]);
			}
			activeItems.Clear();
		}
	}
}
