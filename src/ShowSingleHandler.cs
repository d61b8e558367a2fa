/// <summary>
/// One nested action calls the owning flow's ShowTeamPanel with 3 and a single decoded entry. The
/// other ends the step by advancing the progress tracker a line, then dispatching Code20.
/// </summary>
public class ShowSingleHandler : DialogFlow
{
    public ShowSingleHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class SingleActions
    {
        public ShowSingleHandler Owner;
        public MainScreen Context;

        internal void ShowSingle()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oau("5YWz6Zet5peg5biu")
            });
        }

        internal void EndSingle()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
