using UnityEngine;

public class ScorePanel : DialogFlow
{
    public string index1 = StringDecoder.ofp("");

    // Start is called before the first frame update
    void Start()
    {
        this.transform.localScale = new Vector3(1f, 0, 1);
        MainScreen hintPopUp1 = new MainScreen().iwi(index1);
        hintPopUp1
            .kms(transform)
            .iww(() =>
            {
            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
