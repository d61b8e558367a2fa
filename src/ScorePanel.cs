using UnityEngine;

public class ScorePanel : DialogFlow
{
    public string index1 = StringDecoder.ofp("");

    // Start is called before the first frame update
    public ScorePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        // Captured in a local, so the callback uses the host reference read at construction.
        MainScreen hintPopUp1 = this.host;
        // The empty first lambda still runs before the finishing one.
        this.AddMessage(null, index1, new DialogueCallback(() =>
            {
            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
