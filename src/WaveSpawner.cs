/*
 * Runs a paid training session for the current city, one tick roughly each second. BeginWave reads
 * the level from the current city item and works out the per-tick gold cost. It sorts the city's
 * primary links into myDamages by the schools that level favours, collects every secondary link
 * into myTJDamages, and offers a choice dialog whose callbacks hide or show the panel. While the
 * panel is active, FixedUpdate charges gold each tick and then grants morale, experience to a
 * random link, or mastery to the city. Running out of gold deactivates the panel, which stops the
 * ticks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class WaveSpawner : PanelBase
{
    public Text LogText;
    public Image Portrait;
    public Button CloseButton;
    /// <summary>
    /// Holds the primary links whose Owner matches the current level's schools; it is refilled on
    /// each BeginWave.
    /// </summary>
    private List<Building> myDamages = new List<Building>();
    /// <summary>
    /// Holds every secondary link of the current city and serves as the fallback pool for link
    /// experience.
    /// </summary>
    private List<Building> myTJDamages = new List<Building>();
    /// <summary>
    /// Seconds since the last tick, accumulated in FixedUpdate.
    /// </summary>
    private float time;
    private int base_exp;
    private int luckbase;
    private string level;
    private bool isInitIcon;
    private bool isExp;

    void Start()
    {
        CloseButton.onClick.AddListener(delegate () { gameObject.SetActive(false); });
    }
    public void BeginWave()
    {
        // Starting above the one-second threshold makes the first tick run on the first
        // FixedUpdate after the panel is shown.
        time = 2f;
        level = context.Hud2.GetCurrentCityItem().GetCityId();
        LogText.text = "";
        isExp = UnitCatalog.GetInstance().IsCurrentMenu(level);
        // The portrait is loaded only once per panel instance and the flag is never reset, so it
        // keeps the first city's image.
        if (!isInitIcon)
        {
            Portrait.sprite = ResourceCache.GetInstance().GetSprite(context.GetCurrentCity().imgName);
            isInitIcon = true;
        }
        myDamages.Clear();
        myTJDamages.Clear();

        string title = "";
        int gas = context.GetSession().GetSect(context.Hud2.GetCurrentCityItem().GetCityId()).GetCoinsEarned();
        // Coins earned are capped at 600, so the cost bottoms out at 800 - 600/2 = 500. Earning
        // 200 coins gives 700, and earning none gives 800. When isExp holds, the cost is a flat
        // 300.
        if (gas > 600)
            gas = 600;
        int r = isExp ? 300 : (800 - gas / 2);
        string rStr = string.Format(StringDecoder.oxa("t+uwyoq4"), (r + StringDecoder.oxa("Ar+u5Li6")));

        // title is assigned inside each loop, so it stays empty when the city has no primary
        // links. The later branches add primary links of their listed schools to myDamages.
        if (level == StringDecoder.oxa(""))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                title = StringDecoder.oxa("") + rStr;
            }
        }
        else if (level == StringDecoder.oxa(""))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                if (item.Owner == SkillSchool.Blade || item.Owner == SkillSchool.Staff)
                    myDamages.Add(item);
                title = StringDecoder.oxa("TQ==") + rStr;
            }
        }
        else if (level == StringDecoder.oxa(""))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                if (item.Owner == SkillSchool.Firearm || item.Owner == SkillSchool.Spear)
                    myDamages.Add(item);
                title = StringDecoder.oxa("T5==") + rStr;
            }
        }
        else if (level == StringDecoder.oxa("g5Lmv+WtpuS5oOaXtumXtA=="))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                if (item.Owner == SkillSchool.Ranged)
                    myDamages.Add(item);
                title = StringDecoder.oxa("PYs=") + rStr;
            }
        }
        else if (level == StringDecoder.oxa("DpyA6YGT5YmR6Zeo"))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                if (item.Owner == SkillSchool.Sword)
                    myDamages.Add(item);
                title = StringDecoder.oxa("R5==") + rStr;
            }
        }
        else if (level == StringDecoder.oxa(""))
        {
            foreach (var item in context.GetCurrentCity().GetPrimaryLinks())
            {
                if (item.Owner == SkillSchool.Hidden)
                    myDamages.Add(item);
                title = StringDecoder.oxa("S5==") + rStr;
            }
        }

        foreach (var item in context.GetCurrentCity().GetSecondaryLinks())
            myTJDamages.Add(item);
        // Neither callback starts ticking by itself. HideAndReset deactivates the panel and clears
        // the pools, while ShowPanel activates it so FixedUpdate begins.
        context.Dialog.ShowChoice(title, StringDecoder.oxa("Aaa75byA"), StringDecoder.oxa("Ar+u6KGM"), HideAndReset, ShowPanel, false);
    }
    void FixedUpdate()
    {
        // A tick fires once time exceeds one second, and then time restarts from zero; between
        // ticks, time grows by the fixed step.
        if (time > 1f)
        {
            time = 0;
            if (isExp)
            {
                if (context.GetSession().GetGold() >= 300)
                {
                    context.GetSession().AddGold(-300, true);
                    LogText.text += StringDecoder.oxb("762R77yM57uP6aqM6KGoMzAwIQ==");
                }
                else
                {
                    context.Dialog.ShowDialog(StringDecoder.oxb("57uP6aqM6KGo5L2g6Laz6L+QQO+8jOaXoOazleiOt+W+lyEg"), true);
                    // Deactivating the GameObject stops further FixedUpdate calls until the panel
                    // is shown again.
                    gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                // The non-flat cost is recomputed each tick from the current coins earned, so it
                // can fall during a session.
                int gas = context.GetSession().GetSect(context.Hud2.GetCurrentCityItem().GetCityId()).GetCoinsEarned();
                if (gas > 600)
                    gas = 600;
                int r = 800 - gas / 2;
                if (context.GetSession().GetGold() >= r)
                {
                    context.GetSession().AddGold(-r, true);
                    LogText.text += StringDecoder.oxb("762R77yM57uP6aqM6KGobq+8jOiOt+W+lw==") + r + StringDecoder.oxb("IQ==");
                }
                else
                {
                    context.Dialog.ShowDialog(StringDecoder.oxb("57uP6aqM6KGo5L2g6Laz6L+QQO+8jOaXoOazleiOt+W+lyEg"), true);
                    gameObject.SetActive(false);
                    return;
                }
            }
            // Only the last 300 characters of the log are kept.
            if (LogText.text.Length > 300)
                LogText.text = LogText.text.Substring(LogText.text.Length - 300, 300);
            // Integer Random.Range excludes its maximum, so values 0 to 10 give a 4 in 11 chance
            // of trying a morale event. If the event happens, the tick ends without experience. If
            // morale is already 1000 or more, the event returns false and experience is granted as
            // usual.
            if (4 > UnityEngine.Random.Range(0, 11)
                && ACourageEvent())
                return;
            // Base experience is morale times 3.6, truncated: morale 100 gives 360, and each
            // base_exp / 3 share is 120. Each level branch passes doubled amounts in the positions
            // of the masteries it favours.
            base_exp = (int)(context.GetCurrentCity().GetMorale() * 3 * 1.2f);
            if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(0, base_exp))
                    Exp_Distribution(base_exp, base_exp, base_exp, base_exp, base_exp, base_exp / 3, base_exp / 3);
            }
            else if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(base_exp * 2, base_exp / 3))
                    Exp_Distribution(base_exp * 2, base_exp / 3, base_exp / 3, base_exp / 3, base_exp * 2, base_exp / 3, base_exp / 3);
            }
            else if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(base_exp * 2, base_exp))
                    Exp_Distribution(base_exp / 3, base_exp / 3, base_exp * 2, base_exp * 2, base_exp / 3, base_exp / 3, base_exp / 3);
            }
            else if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(base_exp * 2, base_exp / 3))
                    Exp_Distribution(base_exp / 3, base_exp * 2, base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3);
            }
            else if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(base_exp * 2, base_exp / 3))
                    Exp_Distribution(base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp * 2, base_exp / 3);
            }
            else if (level == StringDecoder.oxb(""))
            {
                if (!Multi_Superimposition(base_exp * 2, base_exp * 2))
                    Exp_Distribution(base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp / 3, base_exp * 2);
            }
        }
        else
            time += Time.fixedDeltaTime;
    }
    private bool Multi_Superimposition(int d_exp, int j_exp)
    {
        // Values 6 to 9 out of 0 to 9 give a 4 in 10 chance of granting link experience instead of
        // mastery.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            // A zero d_exp skips the favoured pool. A picked link at level 6 or above gets
            // nothing, and the secondary pool is tried next. If both picks are capped, returning
            // false makes the caller fall back to mastery.
            if (d_exp > 0 && myDamages.Count > 0)
            {
                Building temp = myDamages[UnityEngine.Random.Range(0, myDamages.Count)];
                if (temp.GetLevel() < 6)
                {
                    temp.AddExperience(d_exp);
                    LogText.text += temp.name + StringDecoder.oxc("46Of5Yiw6ZW/6L+b5LqG77yM");
                    return true;
                }
            }
            if (j_exp > 0 && myTJDamages.Count > 0)
            {
                Building temp = myTJDamages[UnityEngine.Random.Range(0, myTJDamages.Count)];
                if (temp.GetLevel() < 6)
                {
                    temp.AddExperience(j_exp);
                    LogText.text += temp.name + StringDecoder.oxc("46Of5Yiw6ZW/6L+b5LqG77yM");
                    return true;
                }
            }
        }
        return false;
    }
    private void Exp_Distribution(int fa, int po, int bao, int dunsb, int dunsg, int zhun, int shan)
    {
        // Each of the seven outcomes is equally likely and uses the argument in the matching
        // position: fa for blade, po for sword, bao for spear, dunsb for fire, dunsg for staff,
        // zhun for bow, shan for water.
        switch (UnityEngine.Random.Range(0, 7))
        {
            case 0:
                context.GetCurrentCity().AddBladeMastery(fa, true);
                LogText.text += StringDecoder.oxd("P+acrOWajua3u+aImeWxnuaApyEK");
                break;
            case 1:
                context.GetCurrentCity().AddSwordMastery(po, true);
                LogText.text += StringDecoder.oxd("P+aciOeCuOWxnuaApyEK");
                break;
            case 2:
                context.GetCurrentCity().AddSpearMastery(bao, true);
                LogText.text += StringDecoder.oxd("P+aciOaatuazoieJsuaApyEK");
                break;
            case 3:
                context.GetCurrentCity().AddFireMastery(dunsb, true);
                LogText.text += StringDecoder.oxd("P+mcnOaKl+eoi+WxnuaApyEK");
                break;
            case 4:
                context.GetCurrentCity().AddStaffMastery(dunsg, true);
                LogText.text += StringDecoder.oxd("P+mcnuW8uuWxnuaApyEK");
                break;
            case 5:
                context.GetCurrentCity().AddBowMastery(zhun, true);
                LogText.text += StringDecoder.oxd("P+WRveS4rXuQni+WxnuaApyEK");
                break;
            case 6:
                context.GetCurrentCity().AddWaterMastery(shan, true);
                LogText.text += StringDecoder.oxd("P+mXge+/iuWxnuaApyEK");
                break;
        }
    }
    private bool ACourageEvent()
    {
        // Morale events stop at 1000 morale. The level compared here gains 3 morale per event, and
        // every other level gains 1.
        if (context.GetCurrentCity().GetMorale() >= 1000)
            return false;
        if (level == StringDecoder.oxe(""))
        {
            LogText.text += StringDecoder.oxe("IOS4jeW+l+S8meacieS7gOS5iOiJsO+8jOiuqOmXrumdnuafkjPmmJ8hCg==");
            context.GetCurrentCity().AddMorale(3);
        }
        else
        {
            LogText.text += StringDecoder.oxe("IOS4jeW+l+S8meacieS7gOS5iOiJsO+8jOiuqOmXrumdnuafkjFCuIQK");
            context.GetCurrentCity().AddMorale(1);
        }
        return true;
    }

    private bool HideAndReset()
    {
        gameObject.SetActive(false);
        myDamages.Clear();
        myTJDamages.Clear();
        return false;
    }

    private bool ShowPanel()
    {
        gameObject.SetActive(true);
        return false;
    }
}
