using UnityEngine;

public class ProfilePanel2 : DialogFlow
{
    public string index1 = StringDecoder.ofp("");
    public string index2 = StringDecoder.ofp("");
    public string index3 = StringDecoder.ofp("");

    // Start is called before the first frame update
    void Start()
    {
        this.transform.localScale = new Vector3(1f, 0, 1);
        MainScreen hintPopUp1 = new MainScreen().iwi(index1);
        hintPopUp1
            .kms(transform)
            .iww(() =>
            {
                hintPopUp1.GetCurrentTeam().jdr(null, null, new string[] { StringDecoder.oft("") });

                this.ShowAndRecordTeam(1, new string[] { StringDecoder.oft("") })
                .jct(new string[] { StringDecoder.oft("") });
            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
