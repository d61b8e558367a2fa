/*
 * Picks a set of label strings for an UpgradeKind and stage, and sends them through EventBus. One
 * lazily created instance holds the last stage and label array, so PublishLabels sends null until
 * SetLabels has assigned an array. For Uc and Uh, SetLabels appends one extra string from
 * PickRandomLabel. That pick depends on the item count from SaveManager2 and a random roll. Ui at
 * stages 1 to 3 sends event Code27 and skips Code25, and every other path ends in PublishLabels,
 * which sends Code25.
 */
using Config;
using UnityEngine;

public class LabelProvider
{
    /// <summary>
    /// Last stage passed to SetLabels, and 0 until the first call.
    /// </summary>
    private int stage = 0;
    private static LabelProvider instance = null;
    /// <summary>
    /// Label array shared by SetLabels and PublishLabels. It stays null until a SetLabels call
    /// matches both kind and stage, and stages outside 1 to 3 leave the previous array in place.
    /// </summary>
    private string[] labels = null;
    /// <summary>
    /// Private, so the only instance comes from GetInstance.
    /// </summary>
    private LabelProvider() {}
    public static LabelProvider GetInstance()
    {
        // Created on the first call and reused afterwards, so stage and labels carry over between
        // callers.
        if (instance == null)
        {
            instance = new LabelProvider();
        }
        return instance;
    }
    public int GetStage()
    {
        return this.stage;
    }
    /// <summary>
    /// Returns one of six fixed strings produced by StringDecoder.nkm.
    /// </summary>
    public string PickRandomLabel(bool useGate = true)
    {
        // Random.Range with int bounds leaves out the upper bound, so the roll is 1 to 24. With 10
        // items, a roll of 15 passes (10 < 15) and a roll of 5 falls to the default. At 24 or more
        // items the gate never passes. The roll runs before useGate is checked, so it takes a
        // random value even when useGate is false.
        if (SaveManager2.GetInstance().GetItemCount () < Random.Range(1, 25) || !useGate)
        {
            // Six equally likely cases, 0 to 5, each returning a different string.
            switch (Random.Range(0, 6))
            {
                case 0:
                    return StringDecoder.nkm("CIqk6IWVLeawuOS5hQ==");
                case 1:
                    return StringDecoder.nkm("CImL5aWXLeawuOS5hQ==");
                case 2:
                    return StringDecoder.nkm("CImR");
                case 3:
                    return StringDecoder.nkm("CIeA");
                case 4:
                    return StringDecoder.nkm("CJ6qLeawuOS5hQ==");
                case 5:
                    return StringDecoder.nkm("C7ypLeawuOS5hQ==");
            }
        }
        // Same literal as case 0, so when useGate is true, case 0's string comes up more often
        // than the other five.
        return StringDecoder.nkm("CIqk6IWVLeawuOS5hQ==");
    }
    public void SetLabels(UpgradeKind kind, int stage)
    {
        // Stored before the kind switch, so GetStage reports this value even for kinds or stages
        // that set no labels.
        this.stage = stage;
       
        switch (kind)
        {
            case UpgradeKind.Uc:
            {
                    // Called with the gate on, so whether the extra entry is a random pick depends
                    // on the current item count.
                    var nickName = PickRandomLabel();

                    if (nickName == null)
                    {
                        switch (stage)
                        {
                            case 1:
                                this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp") };
                                break;
                            case 2:
                                this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp") };
                                break;
                            case 3:
                                this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp") };
                                break;
                        }
                        break;
                    }

                    switch (stage)
                    {
                        case 1:
                            // Seven entries: six fixed strings from StringDecoder.nkn with the
                            // picked string last. Stages 1, 2 and 3 build the same array.
                            this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp"), nickName };
                            break;
                        case 2:
                            this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp"), nickName };
                            break;
                        case 3:
                            this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6omR"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6Z6q"), StringDecoder.nkn("6ryp"), nickName };
                            break;
                    }
                    break;
            }
            case UpgradeKind.Ud:
            {
                switch (stage)
                {
                    case 1:
                        // Four entries, the same for each of stages 1 to 3.
                        this.labels = new string[] { "", "", "", "" };
                        break;
                    case 2:
                        this.labels = new string[] { "", "", "", "" };
                        break;
                    case 3:
                        this.labels = new string[] { "", "", "", "" };
                        break;
                }
                break;
            }
            case UpgradeKind.Ug:
            {
                switch (stage)
                {
                    case 1:
                        // Six entries, the same for stages 1 to 3.
                        this.labels = new string[] { "", StringDecoder.nkn("5pOB56CC57KJ"), StringDecoder.nkn("5py56Zuz5by5"), "", StringDecoder.nkn("6a+S6KKW6ZKI"), StringDecoder.nkn("5qOe6ZWW") };
                        break;
                    case 2:
                        this.labels = new string[] { "", StringDecoder.nkn("5pOB56CC57KJ"), StringDecoder.nkn("5py56Zuz5by5"), "", StringDecoder.nkn("6a+S6KKW6ZKI"), StringDecoder.nkn("5qOe6ZWW") };
                        break;
                    case 3:
                        this.labels = new string[] { "", StringDecoder.nkn("5pOB56CC57KJ"), StringDecoder.nkn("5py56Zuz5by5"), "", StringDecoder.nkn("6a+S6KKW6ZKI"), StringDecoder.nkn("5qOe6ZWW") };
                        break;
                }
                break;
            }
            case UpgradeKind.Uh:
            {
                // Only stage 1 sets labels here, and other stages publish the previous array
                // unchanged.
                if(stage==1)
                {
                    var nickName = PickRandomLabel();
                    if (nickName == null)
                    {
                        this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6omR"),"","" };
                    }
                    else
                    {
                        // Uses the same four fixed strings as Uc with the third and fourth
                        // swapped, then two empty strings, then the picked string: seven entries
                        // in all.
                        this.labels = new string[] { StringDecoder.nkn("6Yqk6IWV"), StringDecoder.nkn("6YmL5aWX"), StringDecoder.nkn("6oiA"), StringDecoder.nkn("6omR"),"","", nickName };
                    }
                }       
                break;
            }
            case UpgradeKind.Ui:
            {
                switch (stage)
                {
                    case 1:
                        // Ui sends its five-entry array as Code27 and returns, so PublishLabels
                        // and Code25 are skipped for stages 1 to 3.
                        this.labels = new string[] { StringDecoder.nkn("5oCa6IeC5ouz"), "", "", "", "" };
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code27, this.labels);
                        return;
                    case 2:
                        this.labels = new string[] { "", "", "", "", "" };
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code27, this.labels);
                        return;
                    case 3:
                        this.labels = new string[] { "", "", "", StringDecoder.nkn("6Yqk5b+D5ZKS"), "" };
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code27, this.labels);
                        return;
                }
                // Any other stage gets here with labels unchanged and goes on to PublishLabels.
                break;
            }
        }
        // Reached by every kind except Ui at stages 1 to 3.
        PublishLabels();
    }
    public void PublishLabels()
    {
        // Sends the current array, possibly null, as the Code25 payload, and can be called alone
        // to resend the last labels.
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code25, this.labels);
    }
}
