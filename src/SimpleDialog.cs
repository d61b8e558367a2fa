/// <summary>
/// DialogFlowCore whose ShowLine only builds a SaveData with Id set to the text.
/// </summary>
public class SimpleDialog : DialogFlowCore
{
	public SimpleDialog(GameScreen screen) : base(screen)
	{
	}
	public override void ShowLine(string text, int count = 1)
	{
		SaveData data = new SaveData();
		data.Id = text;
	}
}
