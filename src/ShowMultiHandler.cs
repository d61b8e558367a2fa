/// <summary>
/// Holds four nested actions over the owning flow and the screen. Three call ShowTeamPanel with 3
/// and different entry lists of one, one and three decoded names. The fourth finishes the step by
/// advancing the progress tracker one line and then dispatching Code20 with no payload.
/// </summary>
public class ShowMultiHandler : DialogFlow
{
    public ShowMultiHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class MultiActions
    {
        public ShowMultiHandler Owner;
        public MainScreen Context;

        internal void ShowOne()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.obe("")
            });
        }

        internal void ShowTwo()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.obf("")
            });
        }

        internal void ShowThree()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.obg("MIav5Y+z5Liw"),
                StringDecoder.obg(""),
                StringDecoder.obg("")
            });
        }

        internal void EndMulti()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
