/*
 * Registers one dialog message whose callback resets the current team's active members with no
 * names, then calls ShowAndRecordTeam with one name and six options. Afterward it advances the
 * host's ProgressTracker and dispatches Code20.
 */
using UnityEngine;

public class SettingsPanel : DialogFlow
{
    public string index1 = StringDecoder.ofp("");
    public string index2 = StringDecoder.ofp("");
    public string index3 = StringDecoder.ofp("");

    // Start is called before the first frame update
    public SettingsPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        MainScreen hintPopUp1 = this.host;
        this.AddMessage(null, index1, new DialogueCallback(() =>
            {
                // All three arguments are null here, while the other panels pass at least one
                // array.
                hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, null);
                // Six options are set for a one-name team; three option inputs are identical.
                this.ShowAndRecordTeam(1, new string[] { StringDecoder.ofr("soa354OI") })
                .SetOptions(new string[] { StringDecoder.ofr("so+N5Lyk55u+LemAmuWkqQ=="), StringDecoder.ofr(""), StringDecoder.ofr("sbiF6aOO6ZWc"), StringDecoder.ofr("soiALeawuOS5hQ=="), StringDecoder.ofr("soiALeawuOS5hQ=="), StringDecoder.ofr("soiALeawuOS5hQ==") });
            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
