/*
 * Shop button whose action gets its handler from LevelTracker, keyed by this button's city id.
 */
using UnityEngine;

public class SlotViewFactory : ShopItemButton
{
	public override DialogFlow GetAction(DialogFlow parent = null)
	{
		return LevelTracker.GetInstance().CreateHandler(owner, this, GetCityId(), parent);
	}
}
