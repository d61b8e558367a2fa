public class GrantStatHandler : DialogFlow
{
    private sealed class GrantStatActions
    {
        public MainScreen Context;

        internal void GrantStat()
        {
            this.Context.GetCurrentTeam().jds(StringDecoder.obc("J52o6LaK"));
            this.Context.DialogPanel.lsh(StringDecoder.obc(""), true);
        }

        internal void EndGrantStat()
        {
            this.Context.ProgressTracker.ior();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
