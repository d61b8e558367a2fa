// The category of a skill card (Building.Category): the default for active skills, Primary and Secondary
// for the special and passive cards, General for the stat cards built from settings.
public enum BuildingCategory
{
	bci,
	bcj,
	bck,
	bcl,
	Primary,
	Secondary,
	General
}
