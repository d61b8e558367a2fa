/*
 * Shop button whose action opens a RandomEventPanel dialog under the given parent flow.
 */
using UnityEngine;

public class RowViewFactory : ShopItemButton
{
	public override DialogFlow GetAction(DialogFlow parent = null)
	{
		return new RandomEventPanel(owner, this, parent);
	}
}
