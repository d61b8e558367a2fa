using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using App.Core;
using App.Utilities;

public class UpgradePanel2 : PanelBase
{
    public Text[] StatTexts;

    public Button[] ActionButtons;

    public Button[] UpgradeButtons;

    public Text SummaryText;

    public Text PowerText;

    public Text ProductionText;

    public Text StorageText;

    public Text LevelText;

    public Text RateText;

    public Text CapacityText;

    public Button ReportButton;

    public Button InfoButton;

    public Button ExitButton;

    public Button OpenFirstTabButton;

    public Button OpenSecondTabButton;

    public Button ReturnButton;

    public Button ShowPowerButton;

    public Button ShowProductionButton;

    private bool isDirty;

    public ShopPanel3 FirstPanel;

    public ShopPanel3 SecondPanel;

    private bool needsBonusRefresh = true;

    private void Start()
    {
        ActionButtons[0].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdm("SXV0dG9u"), null);
            int statValue = context.icm().GetSwCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.df.lsq("Do you want to use 1 Champion Pet? Cost: " + cost + StringDecoder.pdm("zZyo5p2Q"), StringDecoder.pdm("zZiv"), StringDecoder.pdm("zpCm"), delegate
            {
                statValue = context.icm().GetSwCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddSwCheckLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Champion Pet!\nA new enemy PvP Player will appear after a few seconds!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        ActionButtons[1].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseGpPet", null);
            int statValue = context.icm().GetYlCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.df.lsq("Do you want to use 1 Giga Hero Pet? Cost: " + cost + StringDecoder.pdn("Opyo5p2Q"), StringDecoder.pdn("Opiv"), StringDecoder.pdn("OZCm"), delegate
            {
                statValue = context.icm().GetYlCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddYlCheckLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Giga Hero Pet!\nA new legendary Giga Hero Pet will appear after a few seconds!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        ActionButtons[2].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseMaliciousKilling", null);
            context.icm().GetMcCheckValue();
            int cost = (int)((float)context.icm().GetMcCapacity() * 0.3f);
            context.df.lsq("Do you want to use 1 Malicious Killer? Cost: " + cost + " Champions", StringDecoder.pdo("V5iv"), StringDecoder.pdo("VJCm"), delegate
            {
                cost = (int)((float)context.icm().GetMcCapacity() * 0.3f);
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddMcCheckLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Malicious Killer!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        ActionButtons[3].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.UseSpecialKillZone", null);
            int statValue = context.icm().GetYcCheckValue();
            int cost = 500 + statValue * (500 + statValue * 100);
            context.df.lsq("Do you want to use 1 Kill Zone? Cost: " + cost + " Champions", StringDecoder.pdp("M5iv"), StringDecoder.pdp("MJCm"), delegate
            {
                statValue = context.icm().GetYcCheckValue();
                cost = 500 + statValue * (500 + statValue * 100);
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddYcCheckLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Kill Zone!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        UpgradeButtons[1].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdq("OXV0dG9u"), null);
            int statValue = context.icm().GetLwValue();
            int cost = 500 + statValue * statValue * 1000;
            context.df.lsq("Do you want to use 1 <color=#FF0000>[Hard Pet Cage]</color> to protect your winning?\n(Please Note: You will lost " + cost + StringDecoder.pdq("vZyo5p2QCg==") + cost + StringDecoder.pdq("spO25Lik"), StringDecoder.pdq("vZiv"), StringDecoder.pdq("vpCm"), delegate
            {
                statValue = context.icm().GetLwValue();
                cost = 500 + statValue * statValue * 1000;
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else if (context.icm().GetPrimaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Gold.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddPrimaryStat(-cost, true);
                    context.icm().AddRouteLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Hard Pet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        UpgradeButtons[2].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdr("VXV0dG9u"), null);
            int statValue = context.icm().GetLqValue();
            int cost = 500 + statValue * statValue * 1000;
            context.df.lsq("Do you want to use 1 <color=#FF0000>[Steel Pet Cage]</color> to protect your amulet?\n(Please Note: You will lost " + cost + " Gold (" + cost + " Credits)", StringDecoder.pdr("0Ziv"), StringDecoder.pdr("0pCm"), delegate
            {
                statValue = context.icm().GetLqValue();
                cost = 500 + statValue * statValue * 1000;
                if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else if (context.icm().GetQuaternaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Gold.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddQuaternaryStat(-cost, true);
                    context.icm().AddReputationLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Steel Pet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        UpgradeButtons[3].onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pds("pXV0dG9u"), null);
            int statValue = context.icm().GetCapacityLevel();
            int cost = 1000 + statValue * (50 + statValue * 50);
            context.df.lsq("Do you want to use 1 <color=#FF0000>[Hard Pet Cage]" + cost + " / " + cost + StringDecoder.pds("LpO25LikCg==") + cost + StringDecoder.pds("IZyo5p2QCg==") + cost + "", StringDecoder.pds("IZiv"), StringDecoder.pds("IpCm"), delegate
            {
                statValue = context.icm().GetCapacityLevel();
                cost = 1000 + statValue * (50 + statValue * 50);
                if (context.icm().GetSecondaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Dragons.", true);
                }
                else if (context.icm().GetPrimaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Gold.", true);
                }
                else if (context.icm().GetTertiaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Champions.", true);
                }
                else if (context.icm().GetQuaternaryStat() < cost)
                {
                    context.df.lsh("You do not have enough Amulets.", true);
                }
                else
                {
                    isDirty = true;
                    context.icm().AddStamina(-cost, true);
                    context.icm().AddPrimaryStat(-cost, true);
                    context.icm().AddTertiaryStat(-cost, true);
                    context.icm().AddQuaternaryStat(-cost, true);
                    context.icm().AddExtraSlotLevel(1);
                    RefreshView();
                    context.df.lsh("You have successfully used 1 Mane Amulet Cage!", true);
                }
                return false;
            }, delegate
            {
                return false;
            }, false);
        });
        InfoButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.PNLeaderboard", null);
            TaskManager.Instance().RecalculateRatings();
            context.df.lsh($"Name: {TaskManager.Instance().GetGrowthB()}\nStrength: {TaskManager.Instance().GetGrowthA()}\nMajor Version: {TaskManager.Instance().GetGrowthC()}.{TaskManager.Instance().GetGrowthD()}", true);
        });
        ReportButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdu("xHV0dG9u"), null);
            context.df.lsh($"Friend Code: {context.icm().GetSect("friend_code").ivv()}\nWallet ID: {context.icm().GetSect("genyaxwlt").ivv()}\nDevice ID: {context.icm().GetSect("openudid").ivv()}\nApple ID: {context.icm().GetSect("oUdIdG").ivv()}\nGoogle ID: {context.icm().GetSect("gpid").ivv()}\n{StringDecoder.pdu("TpyA6YGT5YmR6Zeo")}: {context.icm().GetSect(StringDecoder.pdu("TpyA6YGT5YmR6Zeo")).ivv()}", true);
        });
        OpenFirstTabButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdv("gHV0dG9u"), null);
            FirstPanel.Show();
        });
        OpenSecondTabButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.AmuletCage", null);
            SecondPanel.Show();
        });
        ReturnButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.Store", null);
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code43, null);
        });
        ShowPowerButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue("PersonalInfoPage.LeaderboardDragon", null);
            int total = context.icm().GetLwValue() + TaskManager.Instance().GetBonusA();
            context.df.lsh($"Total Dragons: {total}   (PN Dragons: {TaskManager.Instance().GetBonusA()})", true);
        });
        ShowProductionButton.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.pdy("yXV0dG9u"), null);
            int total = context.icm().GetLqValue() + TaskManager.Instance().GetBonusB();
            context.df.lsh($"Total Champions: {total}   (PN Champions: {TaskManager.Instance().GetBonusB()})", true);
        });
    }

    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        switch (kind)
        {
            case EventBus.EventKind.Code41:
                base.gameObject.SetActive(true);
                RefreshView();
                break;
            case EventBus.EventKind.Code42:
                if (base.gameObject.activeSelf)
                {
                    RefreshView();
                }
                break;
        }
    }

    private void Update()
    {
    }

    private void RefreshView()
    {
        PlayerSave player = context.icm();
        if (player != null)
        {
            StatTexts[0].text = player.GetSecondaryStat() + StringDecoder.pdl("9g==") + player.GetSwCapacity();
            StatTexts[1].text = player.GetPrimaryStat() + StringDecoder.pdl("9g==") + player.GetYlCapacity();
            StatTexts[2].text = player.GetTertiaryStat() + StringDecoder.pdl("9g==") + player.GetMcCapacity();
            StatTexts[3].text = player.GetQuaternaryStat() + StringDecoder.pdl("9g==") + player.GetYcCapacity();
            PowerText.text = StringDecoder.pdl("lXY=") + player.GetLwValue();
            ProductionText.text = StringDecoder.pdl("lXY=") + player.GetLqValue();
            StorageText.text = StringDecoder.pdl("lXY=") + player.GetCapacityLevel();
            SummaryText.text = StringDecoder.pdl("Pb+u5Li6ICA=") + player.GetGold() + StringDecoder.pdl("9g==") + player.GetGoldCapacity();
            if (needsBonusRefresh)
            {
                needsBonusRefresh = false;
                TaskManager.Instance().RecalculateBonuses();
            }
            int capacity = (int)((float)player.GetCapacityLevel() * (1f + context.icn().kqo() * 0.25f));
            CapacityText.text = string.Format("x{0}", capacity);
        }
    }

    protected new void OnDisable()
    {
        base.OnDisable();
        if (!context.cd.gameObject.activeSelf && isDirty)
        {
            isDirty = false;
            context.ick();
        }
    }
}
