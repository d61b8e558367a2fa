/*
 * Shop button whose action opens a RandomEventHandler dialog under the given parent flow.
 */
using UnityEngine;

public class CardViewFactory : ShopItemButton
{
	public override DialogFlow GetAction(DialogFlow parent = null)
	{
		return new RandomEventHandler(owner, this, parent);
	}
}
