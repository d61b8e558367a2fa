/// <summary>
/// Its nested action only finishes the step: it advances the screen's progress tracker one line,
/// then dispatches a Code20 event.
/// </summary>
public class EndOnlyHandler : DialogFlow
{
    public EndOnlyHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class EndOnlyActions
    {
        public MainScreen Context;

        internal void EndOnly()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
