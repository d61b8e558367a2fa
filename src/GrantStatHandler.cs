/// <summary>
/// Holds two nested actions that share the screen in Context. One adds a member, chosen by a
/// decoded name, to the current team and shows a dialog. The other advances the progress tracker a
/// line and then dispatches Code20.
/// </summary>
public class GrantStatHandler : DialogFlow
{
    public GrantStatHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class GrantStatActions
    {
        public MainScreen Context;

        internal void GrantStat()
        {
            this.Context.GetCurrentTeam().AddMemberByName(StringDecoder.obc("J52o6LaK"));
            this.Context.DialogPanel.ShowDialog(StringDecoder.obc(""), true);
        }

        internal void EndGrantStat()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
