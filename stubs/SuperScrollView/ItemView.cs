// Stand-in for SuperScrollView's list item (renamed in this build: ItemView): the members that src/ calls.
using UnityEngine;

public class ItemView : MonoBehaviour
{
	public float Padding;
	public int ItemId;
	public string PrefabName;
	public float StartPosOffset;

	public void SetPadding(float padding)
	{
		this.Padding = padding;
	}

	public void SetItemId(int itemId)
	{
		this.ItemId = itemId;
	}

	public void SetPrefabName(string prefabName)
	{
		this.PrefabName = prefabName;
	}

	public void SetStartPosOffset(float startPosOffset)
	{
		this.StartPosOffset = startPosOffset;
	}
}
