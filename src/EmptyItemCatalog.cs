/// <summary>
/// Offers the same lazy single-instance lookup as the other catalogs, but CreateCharse never builds
/// anything, so Find returns null for every name.
/// </summary>
public class EmptyItemCatalog
{
    private static EmptyItemCatalog _instance;

    public static EmptyItemCatalog GetInstance()
    {
        if (_instance == null)
        {
			_instance = new EmptyItemCatalog();
        }

        return _instance;
    }
	
	
    public ItemBase Find(string name)
    {
        return CreateCharse(name);
    }
	
	private ItemBase CreateCharse(string name)
    {
        ItemBase c = null;

        return c;
    }
}
