/*
 * Registers a dialog message with no text whose callback first calls ShowTeamPanel with one name,
 * then advances the host's ProgressTracker and dispatches Code20.
 */
using UnityEngine;
public class LeaderboardPanel : DialogFlow
{
    public LeaderboardPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        MainScreen hintPopUp1 = this.host;
        this.AddMessage(null, null, new DialogueCallback(() =>
            {
                // The count 1 matches the one-entry array.
                this.ShowTeamPanel(1, new string[] { StringDecoder.ogd("xZegX+ael+Wmgue1rg==") });
            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
