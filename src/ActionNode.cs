/// <summary>
/// Pairs a text string with a UnityAction to run, on top of FlagHolder.
/// </summary>
public class ActionNode : FlagHolder
{
		public string text;

		public UnityEngine.Events.UnityAction action;
}
