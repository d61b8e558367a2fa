/// <summary>
/// Pairs an array of option strings with an OptionSelectedHandler callback.
/// </summary>
public class ChoiceNode : FlagHolder
{
		public string[] options;

		public OptionSelectedHandler OptionSelected;
}
