using UnityEngine;
public class LeaderboardPanel : DialogFlow
{
    void Start()
    {
        MainScreen hintPopUp1 = new MainScreen().iwi();
        hintPopUp1
            .kms(transform)
            .iww(() =>
            {
                this.ShowTeamPanel(1, new string[] { StringDecoder.ogd("xZegX+ael+Wmgue1rg==") });
            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
