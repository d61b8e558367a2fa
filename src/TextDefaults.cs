/// <summary>
/// Returns default text by passing a fixed literal to StringDecoder.nqw on every call.
/// </summary>
public class TextDefaults
{
	public static string GetDefaultText()
	{
		return StringDecoder.nqw("Mmnkqa");
	}
}
