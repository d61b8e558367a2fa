public class EndOnlyHandler : DialogFlow
{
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
