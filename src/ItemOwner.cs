// Who an item belongs to (ItemBase.Owner).
public enum ItemOwner
{
	Player
}
