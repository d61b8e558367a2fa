/// <summary>
/// Markable flag holder whose Mark sets IsMarked and returns itself; DialogEntry adds dialog
/// fields.
/// </summary>
public class FlagHolder
{
    public bool IsMarked;

    public bool IsEnabled = true;

    public FlagHolder Mark()
    {
        this.IsMarked = true;
        return this;
    }
}

public class DialogEntry : FlagHolder
{
    public string SoundId;
    public string content;
    public DialogueCallback Speaker;
    public bool IsRead;
}
