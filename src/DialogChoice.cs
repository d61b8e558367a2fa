/// <summary>
/// Queue node holding one line's text, option labels and click callback; repeatCount starts at 1.
/// </summary>
public class DialogChoice : FlagHolder
{
	public string speaker;
	public string content;
	public LineOwner owner;
	public DialogueCallback onClick;
	public string[] options;
	public int repeatCount = 1;
}
