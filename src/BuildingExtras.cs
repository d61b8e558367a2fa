// The type of Building.Extras; no member of it is named anywhere.
public enum BuildingExtras
{
}
