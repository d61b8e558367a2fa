/*
 * Registers a text-free dialog message whose callback shows a dialog, adds a team member by name,
 * and then advances the host's ProgressTracker and dispatches Code20.
 */
using UnityEngine;
public class ShopPanel4 : DialogFlow
{
    public ShopPanel4(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        MainScreen hintPopUp1 = this.host;
        this.AddMessage(null, null, new DialogueCallback(() =>
            {
                hintPopUp1.DialogPanel.ShowDialog(StringDecoder.ogg(""), true);
                // This runs after ShowDialog returns, within the same callback step.
                hintPopUp1.GetCurrentTeam().AddMemberByName(StringDecoder.ogg(""));

            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
