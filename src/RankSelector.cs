/*
 * Holds a rank and a label array chosen for that rank; clicking broadcasts the selector itself as
 * EventBus Code25 so listeners can read GetRank and GetLabels. Start applies the initial rank
 * before registering the click listener, so labels exist by the first click.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RankSelector : CooldownTimer
{
    //引导内容集合
    private string[] labels;
    /// <summary>
    /// Defaults to 1, so Start fills the rank-1 labels.
    /// </summary>
    private int rank =1;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        SetRank(this.rank);
        SetClickListener(new UnityEngine.Events.UnityAction(OnClicked));
    }

    public int GetRank()
    {
        return rank;
    }
    /// <summary>
    /// Only ranks 1 to 6 have label sets. Any other rank is stored, but the previous labels stay,
    /// and those are null if none were ever set.
    /// </summary>
    public void SetRank(int rank)
    {
        this.rank = rank;
        int i = rank;
        if (i == 1)
        {
            labels = new string[] { StringDecoder.olv("xYqk6IWV"), StringDecoder.olv("xYmL5aWX"), StringDecoder.olv("xomR"), StringDecoder.olv("ypOB56CC57KJ"), StringDecoder.olv("ypy56Zuz5by5") };
        }
        else if (i == 2)
        {
            labels = new string[] { StringDecoder.olv("xYqk6IWV"), StringDecoder.olv("xYmL5aWX"), StringDecoder.olv("xomR"), StringDecoder.olv("xoiA"), StringDecoder.olv("xZ6q"), "性格防御", StringDecoder.olv("ypOB56CC57KJ"), "性" };
        }
        else if (i == 3)
        {
            labels = new string[] { StringDecoder.olv("ypeq6YG/6ZWc"), "专", StringDecoder.olv("xYqX5Lyk55u+"), StringDecoder.olv("xo+N5Lyk55u+"), StringDecoder.olv("xoiA"), StringDecoder.olv("ypOB56CC57KJ"), StringDecoder.olv("ypy56Zuz5by5") };
        }
        else if (i == 4)
        {
            labels = new string[] { StringDecoder.olv("ypeq6YG/6ZWc"), "", StringDecoder.olv("xYqX5Lyk55u+"), StringDecoder.olv("xomR"), StringDecoder.olv("xZ6q"), StringDecoder.olv("ypy56Zuz5by5"), StringDecoder.olv("") };
        }
        else if(i == 5)
        {
            labels = new string[] { StringDecoder.olv("yp2S6ZOc5YmR"), "主", StringDecoder.olv("ypeq6YG/6ZWc"), "左", StringDecoder.olv("ypOB56CC57KJ") };
        }
        else if (i == 6 )
        {
            labels = new string[] { StringDecoder.olv("xo+N5Lyk55u+"), StringDecoder.olv("xYqX5Lyk55u+"), "箓", "左", StringDecoder.olv("ypy45YiA"), StringDecoder.olv("ypOB5oqk6IWV"), StringDecoder.olv("yoeR5Lid5omL5aWX"), StringDecoder.olv("ypOB56CC57KJ") };
        }
    }

    /// <summary>
    /// Passes itself as the payload, so Code25 listeners receive the sender.
    /// </summary>
    public void BroadcastSelf()
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code25, this);
    }

    public  string[] GetLabels()
    {
        return labels;
    }

    private void OnClicked()
    {
        BroadcastSelf();
    }
}
