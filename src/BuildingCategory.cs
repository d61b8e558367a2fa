// The category of a skill card (Building.Category): the default for active skills, bcm and bcn
// for the special and passive cards, ut for the stat cards built from settings.
public enum BuildingCategory
{
	bci,
	bcj,
	bck,
	bcl,
	bcm,
	bcn,
	ut
}
