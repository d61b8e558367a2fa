public class DialogChoice : FlagHolder
{
	public string speaker;
	public string content;
	public qd owner;
	public yn onClick;
	public string[] options;
	public int repeatCount = 1;
}
