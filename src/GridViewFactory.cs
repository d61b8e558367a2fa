/*
 * Shop button whose action opens a DoublingGamble dialog under the given parent flow.
 */
using UnityEngine;

public class GridViewFactory : ShopItemButton
{
	public override DialogFlow GetAction(DialogFlow parent = null)
	{
		return new DoublingGamble(owner, this, parent);
	}
}
