/// <summary>
/// Card data for DialogFlowCore: text, option labels, level, owner, plus select and close
/// callbacks.
/// </summary>
public class DialogLine : FlagHolder
{
	public string speaker;
	public string content;
	public string imgName;
	public StageController effect;
	public string[] options;
	public LineOwner owner;
	public int level;
	public OptionSelectedHandler onClick;

	public DialogueCallback onClose;
}
