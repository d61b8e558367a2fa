/*
 * Serializable settings for one item prefab: padding, initial pool size and start offset.
 */
using UnityEngine;

namespace SuperScrollView
{
	[System.Serializable]
	public class ItemPrefabConfData
	{
		public GameObject mItemPrefab;

		public float mPadding;

		public int mInitCreateCount;

		public float mStartPosOffset;
	}
}
