public class ShowRewardHandler : DialogFlow
{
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
            this.Context.GetCurrentTeam().jdx(-800);
            this.Context.DialogPanel.lsh(StringDecoder.oay("JruZ5LqGODAw5Lik"), true);
        }

        internal void GrantItem()
        {
            this.Context.GetCurrentTeam().jds(StringDecoder.oaz(""));
            this.Context.DialogPanel.lsh(StringDecoder.oaz(""), true);
        }

        internal void ShowRewardNotice()
        {
            this.Owner.host.DialogPanel.lsh(StringDecoder.oba(""), true);
        }

        internal void EndReward()
        {
            this.Context.ProgressTracker.ior();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
