using UnityEngine;
public class ShopPanel4 : DialogFlow
{
    void Start()
    {
        MainScreen hintPopUp1 = new MainScreen().iwi();
        hintPopUp1
            .kms(transform)
            .iww(() =>
            {
                hintPopUp1.DialogPanel.lsh(StringDecoder.ogg(""), true);
                hintPopUp1.GetCurrentTeam().jds(StringDecoder.ogg(""));

            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
