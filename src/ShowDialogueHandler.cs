/*
 * Keeps the choice logic of a dialog flow in a nested action class, which reaches the flow through
 * Owner and the screen through Context. One choice charges gold and queues two messages. The other
 * queues four messages, one of which carries a callback that opens a team panel with three
 * entries. A separate action ends the step by advancing the progress tracker and then dispatching
 * Code20.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class ShowDialogueHandler : DialogFlow
{
    public ShowDialogueHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class DialogueActions
    {
        public ShowDialogueHandler Owner;
        public MainScreen Context;
        public DialogueCallback Handler;

        /// <summary>
        /// Index 0 subtracts 1800 gold before showing the dialog and queuing its messages. Index 1
        /// only queues messages. Any other index does nothing.
        /// </summary>
        internal void RunChoice(int index, List<Button> buttons)
        {
            switch (index)
            {
                case 0:
                    this.Owner.host.GetCurrentTeam().AddGold(-1800);
                    this.Context.DialogPanel.ShowDialog(StringDecoder.oaj("kaem5bW05oiR55qE5qyh5olT"), true);
                    this.Owner.AddMessage(StringDecoder.oaj("56uL5Y2z5pON"), StringDecoder.oaj("MnxmeDB8"), null);
                    this.Owner.AddMessage(StringDecoder.oaj("566h55CG5qyh5Y2h"), StringDecoder.oaj("MnxlfTR8Mjl8NA=="), null);
                    return;
                case 1:
                    this.Owner.AddMessage(StringDecoder.oaj(""), StringDecoder.oaj(""), null);
                    this.Owner.AddMessage(StringDecoder.oaj(""), StringDecoder.oaj(""), null);
                    // The callback is created on first use and cached in Handler, so repeated runs
                    // of this choice reuse one delegate.
                    this.Owner.AddMessage(StringDecoder.oaj(""), StringDecoder.oaj(""), this.Handler ?? (this.Handler = new DialogueCallback(this.ShowChoices)));
                    this.Owner.AddMessage(StringDecoder.oaj(""), StringDecoder.oaj(""), null);
                    return;
            }
        }

        internal void ShowChoices()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oak(""),
                StringDecoder.oak(""),
                StringDecoder.oak("")
            });
        }

        internal void EndDialogue()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
