using UnityEngine;

public class SettingsPanel : DialogFlow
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
                hintPopUp1.GetCurrentTeam().jdr(null, null, null);
                this.ShowAndRecordTeam(1, new string[] { StringDecoder.ofr("soa354OI") })
                .jct(new string[] { StringDecoder.ofr("so+N5Lyk55u+LemAmuWkqQ=="), StringDecoder.ofr(""), StringDecoder.ofr("sbiF6aOO6ZWc"), StringDecoder.ofr("soiALeawuOS5hQ=="), StringDecoder.ofr("soiALeawuOS5hQ=="), StringDecoder.ofr("soiALeawuOS5hQ==") });
            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
