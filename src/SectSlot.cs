// The six sect training slots of a save (PlayerSave.StatRows / SectSlots), one for each school; callers only count them.
public enum SectSlot
{
	uy,
	uz,
	va,
	vb,
	vc,
	vd
}
