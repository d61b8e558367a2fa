public class DialogLine : FlagHolder
{
	public string speaker;
	public string content;
	public string imgName;
	public StageController effect;
	public string[] options;
	public qd owner;
	public int level;
	public ym onClick;

	public yn onClose;
}
