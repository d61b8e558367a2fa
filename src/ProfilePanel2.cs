/*
 * Registers one dialog message carrying index1 whose callback prepares team members from a
 * third-position array, shows and records a one-name team with a single option, and then advances
 * progress and dispatches Code20.
 */
using UnityEngine;

public class ProfilePanel2 : DialogFlow
{
    public string index1 = StringDecoder.ofp("");
    public string index2 = StringDecoder.ofp("");
    public string index3 = StringDecoder.ofp("");

    // Start is called before the first frame update
    public ProfilePanel2(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        // The lambdas capture this local, so they use the host reference read at construction.
        MainScreen hintPopUp1 = this.host;
        this.AddMessage(null, index1, new DialogueCallback(() =>
            {
                hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.oft("") });

                this.ShowAndRecordTeam(1, new string[] { StringDecoder.oft("") })
                .SetOptions(new string[] { StringDecoder.oft("") });
            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
