/*
 * Registers one dialog message whose callback prepares the current team's active members from two
 * names, then calls ShowAndRecordTeam with one name and five options. Afterward it advances the
 * host's ProgressTracker and dispatches Code20; the steps form one multicast delegate, so they run
 * in that order.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PlayPanel : DialogFlow
{
    public String index1 = StringDecoder.ofo("");
    public String index2 = StringDecoder.ofo("");
    public String index3 = StringDecoder.ofo("");

    // Start is called before the first frame update
    public PlayPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        MainScreen hintPopUp1 = this.host;
        this.AddMessage(null, index1, new DialogueCallback(() =>
            {
                // Only the first of the three arrays is given; the other two are null.
                hintPopUp1.GetCurrentTeam().PrepareActiveMembers(new string[] { StringDecoder.ofp("j4KF6YC4"), StringDecoder.ofp("jLKJ6aao5YS/") }, null, null);
                // The count 1 equals the length of the name array.
                this.ShowAndRecordTeam(1, new string[] { StringDecoder.ofp("j4a354OI") })
                .SetOptions(new string[] { StringDecoder.ofp(""), StringDecoder.ofp("jLiF6aOO6ZWc"), StringDecoder.ofp(""), StringDecoder.ofp(""), StringDecoder.ofp("") });
            })
            + new DialogueCallback(() =>
            {
                hintPopUp1.ProgressTracker.AdvanceLine();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            }));
    }
}
