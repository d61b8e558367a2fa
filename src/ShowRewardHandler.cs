/// <summary>
/// Groups the reward step's nested actions, which reach the owning flow through Owner and the
/// screen through Context. One calls ShowTeamPanel with 3 and a single entry. One deducts 800 gold
/// and shows a dialog. One adds a named member and shows a dialog. One shows a dialog through the
/// owner's host. The last advances the progress tracker before dispatching Code20.
/// </summary>
public class ShowRewardHandler : DialogFlow
{
    public ShowRewardHandler(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
    }

    private sealed class RewardActions
    {
        public ShowRewardHandler Owner;
        public MainScreen Context;

        internal void ShowReward()
        {
            this.Owner.ShowTeamPanel(3, new string[]
            {
                StringDecoder.oax("5paH5a2m546u")
            });
        }

        internal void GrantExp()
        {
            this.Context.GetCurrentTeam().AddGold(-800);
            this.Context.DialogPanel.ShowDialog(StringDecoder.oay("JruZ5LqGODAw5Lik"), true);
        }

        internal void GrantItem()
        {
            this.Context.GetCurrentTeam().AddMemberByName(StringDecoder.oaz(""));
            this.Context.DialogPanel.ShowDialog(StringDecoder.oaz(""), true);
        }

        internal void ShowRewardNotice()
        {
            this.Owner.host.DialogPanel.ShowDialog(StringDecoder.oba(""), true);
        }

        internal void EndReward()
        {
            this.Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
