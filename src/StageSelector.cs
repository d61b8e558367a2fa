/*
 * Holds an UpgradeKind and level and picks a label array for that pair; clicking broadcasts the
 * selector itself as EventBus Code25, the same code RankSelector uses, so listeners receive either
 * selector type. Start applies the inspector values for kind and level before registering the
 * click listener. The defined pairs are Uc levels 1 to 4, Ud 1 to 5, Ue 1 to 6, and level 1 only
 * for Uf, Ug and Uh.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class StageSelector : CooldownTimer
{
    /// <summary>
    /// Public, so the inspector value is what Start passes to SetConfig.
    /// </summary>
    public int level = 1;
    //引导内容集合
    private string[] labels;
    public UpgradeKind kind;

    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        SetConfig(kind, level);
        SetClickListener(new UnityEngine.Events.UnityAction(OnClicked));
    }

    public int GetLevel()
    {
        return level;
    }
    /// <summary>
    /// Both values are stored before the lookup. For a kind or level with no label set, the labels
    /// from the last matching call stay, and they are null if none ever matched.
    /// </summary>
    public void SetConfig(UpgradeKind kind, int level)
    {
        this.level = level;
        this.kind = kind;
        UpgradeKind m = kind;
        // Each kind branch checks levels independently; a level beyond its range leaves labels as
        // they were.
        if (m == UpgradeKind.Uc)
        {
            int i = level;
            if (i == 1)
            {
                labels = new string[] { StringDecoder.olu("xoqk6IWV"), StringDecoder.olu("xomL5aWX"), StringDecoder.olu("xYmR"), StringDecoder.olu("xYiA"), StringDecoder.olu("xp6q"), StringDecoder.olu("yZeq6YG/6ZWc"), "", StringDecoder.olu("xoqX5Lyk55u+"), StringDecoder.olu("xY+N5Lyk55u+") };
            }
            else if (i == 2)
            {
                labels = new string[] { StringDecoder.olu("xoqk6IWV"), StringDecoder.olu("xomL5aWX"), StringDecoder.olu("xYmR"), StringDecoder.olu("xYiA"), StringDecoder.olu("xp6q") };
            }
            else if (i == 3)
            {
                labels = new string[] { "进攻属性", "专" };
            }
            else if (i == 4)
            {
                labels = new string[] { "", "", StringDecoder.olu("yZy45YiA"), StringDecoder.olu("yZOB5oqk6IWV"), StringDecoder.olu("yYeR5Lid5omL5aWX") };
            }
        }
        else if (m == UpgradeKind.Ud)
        {
            int i = level;
            if (i == 1)
            {
                labels = new string[] { "法" };
            }
            else if (i == 2)
            {
                labels = new string[] { StringDecoder.olu("yZeq6YG/6ZWc"), "程序", StringDecoder.olu("xoqX5Lyk55u+"), StringDecoder.olu("xY+N5Lyk55u+") };
            }
            else if (i == 3)
            {
                labels = new string[] { StringDecoder.olu("yZeq6YG/6ZWc"), "程序", StringDecoder.olu("xoqX5Lyk55u+") };
            }
            else if (i == 4)
            {
                labels = new string[] { StringDecoder.olu("yZeq6YG/6ZWc"), "程序" };
            }
            else if (i == 5)
            {
                labels = new string[] { StringDecoder.olu("xY+N5Lyk55u+"), StringDecoder.olu("xoqX5Lyk55u+") };
            }
        }
        else if (m == UpgradeKind.Ue)
        {
            int i = level;
            if (i == 1)
            {
                labels = new string[] { StringDecoder.olu("xoqk6IWV"), StringDecoder.olu("xomL5aWX"), StringDecoder.olu("xYmR"), StringDecoder.olu("yZOB56CC57KJ"), StringDecoder.olu("yZy56Zuz5by5") };
            }
            else if (i == 2)
            {
                labels = new string[] { StringDecoder.olu("xoqk6IWV"), StringDecoder.olu("xomL5aWX"), StringDecoder.olu("xYmR"), StringDecoder.olu("xYiA"), StringDecoder.olu("xp6q"), StringDecoder.olu(""), StringDecoder.olu("yZOB56CC57KJ"), StringDecoder.olu("") };
            }
            else if (i == 3)
            {
                labels = new string[] { StringDecoder.olu("yZeq6YG/6ZWc"), "程序", StringDecoder.olu("xoqX5Lyk55u+"), StringDecoder.olu("xY+N5Lyk55u+"), StringDecoder.olu("xYiA"), StringDecoder.olu("yZOB56CC57KJ"), StringDecoder.olu("yZy56Zuz5by5") };
            }

            else if (i == 4)
            {
                labels = new string[] { StringDecoder.olu("yZeq6YG/6ZWc"), "程序", StringDecoder.olu("xoqX5Lyk55u+"), StringDecoder.olu("xYmR"), StringDecoder.olu("xp6q"), StringDecoder.olu("yZy56Zuz5by5"), "符文升级" };
            }

            else if (i == 5)
            {
                labels = new string[] { "怪血", "对符文升级", StringDecoder.olu("yZeq6YG/6ZWc"), StringDecoder.olu(""), StringDecoder.olu("yZOB56CC57KJ") };
            }

            else if (i == 6)
            {
                labels = new string[] { StringDecoder.olu("xY+N5Lyk55u+"), StringDecoder.olu("xoqX5Lyk55u+"), "性", "性", StringDecoder.olu("yZy45YiA"), StringDecoder.olu("yZOB5oqk6IWV"), StringDecoder.olu("yYeR5Lid5omL5aWX"), StringDecoder.olu("yZOB56CC57KJ") };
            }

        }
        else if (m == UpgradeKind.Uf)
        {
            int i = level;
            if (i == 1) 
            {
                labels = new string[] { "系", "程序", StringDecoder.olu("x6KO6aqo5ouz"), StringDecoder.olu("xrWB5YWJ5YiA5rOV"), "推", "程序" };
            }

        }
		else if(m == UpgradeKind.Ug)
		{
            if (level == 1)
            {
                labels = new string[] { "", StringDecoder.olu("yZOB56CC57KJ"), StringDecoder.olu("yZy56Zuz5by5") };
            }
		}
        else if (m == UpgradeKind.Uh)
        {
            if (level == 1)
            {
                labels = new string[] { StringDecoder.olu("xoqk6IWV"), StringDecoder.olu("xomL5aWX"), StringDecoder.olu("xYiA"), StringDecoder.olu("xYmR"), StringDecoder.olu("yZeq6YG/6ZWc"), StringDecoder.olu("xoqX5Lyk55u+") };
            }
        }
    }

    /// <summary>
    /// The payload is this selector, so handlers must check whether it is a StageSelector or a
    /// RankSelector.
    /// </summary>
    public void BroadcastSelf()
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code25, this);
    }

    /// <summary>
    /// Returns the stored array itself, so changes made by callers show up on later reads.
    /// </summary>
    public  string[] GetLabels()
    {
        return labels;
    }

    /// <summary>
    /// A click only broadcasts; no state changes here.
    /// </summary>
    private void OnClicked()
    {
        BroadcastSelf();
    }
}
