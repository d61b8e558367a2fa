/// <summary>
/// One nested action calls the owning flow's ShowTeamPanel with 3 and one decoded entry. The other
/// finishes the step by advancing the progress tracker one line and then dispatching Code20.
/// </summary>
public class ShowTipHandler : DialogFlow
{
    public ShowTipHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class TipActions
    {
        public ShowTipHandler Owner;
        public MainScreen Context;

        internal void ShowTip()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oao("aF/pu5HooaPkuro=")
            });
        }

        internal void EndTip()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
