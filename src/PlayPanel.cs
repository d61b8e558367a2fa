using System;
using DG.Tweening;
using UnityEngine;

public class PlayPanel : DialogFlow
{
    public String index1 = StringDecoder.ofo("");
    public String index2 = StringDecoder.ofo("");
    public String index3 = StringDecoder.ofo("");

    // Start is called before the first frame update
    void Start()
    {
        this.transform.localScale = new Vector3(1f, 0, 1);
        MainScreen hintPopUp1 = new MainScreen().iwi(index1);
        hintPopUp1
            .kms(transform)
            .iww(() =>
            {
                hintPopUp1.GetCurrentTeam().jdr(new string[] { StringDecoder.ofp("j4KF6YC4"), StringDecoder.ofp("jLKJ6aao5YS/") }, null, null);
                this.ShowAndRecordTeam(1, new string[] { StringDecoder.ofp("j4a354OI") })
                .jct(new string[] { StringDecoder.ofp(""), StringDecoder.ofp("jLiF6aOO6ZWc"), StringDecoder.ofp(""), StringDecoder.ofp(""), StringDecoder.ofp("") });
            })
            .iwm(() =>
            {
                hintPopUp1.ProgressTracker.ior();
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            });
    }
}
