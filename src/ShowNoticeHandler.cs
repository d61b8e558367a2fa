/// <summary>
/// One nested action calls the owning flow's ShowTeamPanel with 3 and three decoded entries. A
/// second ends the step by advancing the progress tracker a line and then dispatching Code20.
/// </summary>
public class ShowNoticeHandler : DialogFlow
{
    public ShowNoticeHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class NoticeActions
    {
        public ShowNoticeHandler Owner;
        public MainScreen Context;

        internal void ShowNotice()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oam("/ZmI5pet"),
                StringDecoder.oam(""),
                StringDecoder.oam("")
            });
        }

        internal void EndNotice()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
