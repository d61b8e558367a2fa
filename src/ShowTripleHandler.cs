/// <summary>
/// Three nested actions each call the owning flow's ShowTeamPanel with 3 and one decoded entry,
/// differing only in the entry they pass. A fourth ends the step by advancing the progress tracker
/// one line and then dispatching Code20 with a null payload.
/// </summary>
public class ShowTripleHandler : DialogFlow
{
    public ShowTripleHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class TripleActions
    {
        public ShowTripleHandler Owner;
        public MainScreen Context;

        internal void ShowFirst()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oaq("wV/pu5HooaPkuro=")
            });
        }

        internal void ShowSecond()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oar("qF/pu5HooaPkuro=")
            });
        }

        internal void ShowThird()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oas("BF/pu5HooaPkuro=")
            });
        }

        internal void EndTriple()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
