public class ChoiceNode : FlagHolder
{
		public string[] options;

		public ym callback;
}
