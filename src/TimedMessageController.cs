/*
 * Shows timed messages in the board footer and counts them down from a per-tick update.
 * TimedMessageController is a lazily created singleton that needs SetContext before any other
 * call, since every instance method reads the stored GameScreen. It keeps a primary message,
 * started by ShowPrimary from UpdateMessage, and a secondary one from ShowSecondary. Both copy
 * their text and time into the session's zhuishaMp and zhuishaTime so that RestoreSavedMessage can
 * rebuild the primary. Each UpdateMessage call advances the primary's TimedMessage, which acts
 * once its time runs out and renders its own footer text.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
public class TimedMessageController
{
    private static TimedMessageController instance;
    public TimedMessage PrimaryMessage;
    public TimedMessage SecondaryMessage;
    private GameScreen screen;
    //构造函数
    private TimedMessageController()
    {
    }
    public void SetContext(GameScreen a)
    {
        screen = a;
    }
    public void RestoreSavedMessage()
    {
        // Only a stored zhuishaMp is restored, and always as a primary message, even when
        // ShowSecondary wrote it.
        if (screen.GetSession().zhuishaMp != null)
        {
            ShowPrimary(screen.GetSession().zhuishaMp, screen.GetSession().zhuishaTime);
        }
    }
    public void ClearPrimary()
    {
        this.PrimaryMessage = null;
        screen.Board.FooterText.text = "";
    }
    public void ShowPrimary(string a, int b)
    {
        // A null message drops the primary but leaves the footer text as it was.
        if (a == null)
        {
            this.PrimaryMessage = null;
            return;
        }
        else
        {
            this.PrimaryMessage = new TimedMessage(screen);
            this.PrimaryMessage.Message = a;
            this.PrimaryMessage.time = b;
            // Primary messages skip the countdown branch, so on expiry they dispatch Code16 in
            // place of opening a dialog.
            this.PrimaryMessage.UsesCountdown = false;
            screen.GetSession().zhuishaMp = a;
            screen.GetSession().zhuishaTime = b;
            this.PrimaryMessage.Lines = BuildLines(a, false, 0);
            RefreshDisplay();
        }
    }
    public void ShowSecondary(string a, int b, int c)
    {
        // Secondary messages keep UsesCountdown true and carry RemainingCount, which each expiry
        // lowers.
        this.SecondaryMessage = new TimedMessage(screen);
        this.SecondaryMessage.Message = a;
        this.SecondaryMessage.time = b;
        this.SecondaryMessage.RemainingCount = c;
        screen.GetSession().zhuishaMp = a;
        screen.GetSession().zhuishaTime = b;
        this.SecondaryMessage.Lines = BuildLines(a, false, 0);
        RefreshDisplay();
    }
    public void RefreshDisplay()
    {
        // With both messages the footer shows secondary, separator, then primary; with neither,
        // the footer is left unchanged.
        if (this.SecondaryMessage != null)
        {
            screen.Board.FooterText.text = this.SecondaryMessage.GetDisplayText();
        }
        if (this.PrimaryMessage != null)
        {
            if (this.SecondaryMessage != null)
            {
                screen.Board.FooterText.text = this.SecondaryMessage.GetDisplayText() + StringDecoder.nnk("Hg==") + this.PrimaryMessage.GetDisplayText();
                return;
            }
            else
            {
                screen.Board.FooterText.text = this.PrimaryMessage.GetDisplayText();
            }
        }
    }
    public void UpdateMessage()
    {
        // Outside a restricted city the footer is cleared and no timer advances.
        if (!GameManager.GetInstance().IsRestrictedName(screen.Hud2.GetCurrentCityItem().GetCityId()))
        {
            screen.Board.FooterText.text = "";
            return;
        }
        if (this.PrimaryMessage == null)
        {
            string text = UnitCatalog.GetInstance().PickEligible();
            if (text == null)
            {
                return;
            }
            // Sets how many ticks apart a new primary may start. With 3 eligible units it is 216 -
            // 48 = 168, so one starts when the session time is a multiple of 168. Because 216 is
            // not a multiple of 16, num is never 0.
            int num = 216 - UnitCatalog.GetInstance().EligibleCount * 16;
            // A pending task flag takes priority and is consumed here; with 3 eligible units that
            // message lasts (20 - 3) * 12 = 204 ticks.
            if (screen.GetSession().HasZhuishaTask)
            {
                screen.GetSession().HasZhuishaTask = false;
                this.ShowPrimary(text, (20 - UnitCatalog.GetInstance().EligibleCount) * 12);
            }
            else if (screen.GetSession().GetTime() % num == 0 && text != null)
            {
                // Integer Random.Range excludes its upper bound, so the duration is 72, 84, 96 or
                // 108 ticks.
                this.ShowPrimary(text, UnityEngine.Random.Range(6, 10) * 12);
            }
        }
        if (this.PrimaryMessage != null)
        {
            // Runs on every call, including the one that created the message.
            this.PrimaryMessage.AdvanceTimer();
            this.RefreshDisplay();
        }
    }
    public void Resume()
    {
        if (this.PrimaryMessage != null)
        {
            // Resume rewrites the footer only when a primary exists, while Pause always rewrites
            // it.
            screen.Board.FooterText.text = this.PrimaryMessage.Message + StringDecoder.nnl("oaqj6K+G5LitLi4u");
            this.PrimaryMessage.Paused = false;
        }
    }
    public void Pause()
    {
        screen.Board.FooterText.text = StringDecoder.nnm("7JmU5q2QIFRpZG1pIOWIneivleWkseaViC4uLi4=");
        if (this.PrimaryMessage != null)
        {
            this.PrimaryMessage.Paused = true;
        }
    }
    public void ClearAll()
    {
        screen.Board.FooterText.text = "";
        // SecondaryMessage is kept, so the next RefreshDisplay shows it again.
        this.PrimaryMessage = null;
    }
    public List<string> BuildLines(string a, bool b, int c = 0)
    {
        List<string> list = new List<string>();
        PlayerStats py = screen.GetSession().GetSect(a);
        // A nonzero c replaces the sect's zhanli as the value passed to SelectUnits; GetSect must
        // find a sect for a.
        if (c == 0)
        {
            list.AddRange(UnitCatalog.GetInstance().SelectUnits(a, py.zhanli, py.GetLevel(), b));
        }
        else
        {
            list.AddRange(UnitCatalog.GetInstance().SelectUnits(a, c, py.GetLevel(), b));
        }
        return list;
    }
    public static TimedMessageController Instance()
    {
        if (TimedMessageController.instance == null)
        {
            TimedMessageController.instance = new TimedMessageController();
        }
        return TimedMessageController.instance;
    }
}
public class TimedMessage
{
    /// <summary>
    /// Ticks left; AdvanceTimer lowers it on every call, paused or not.
    /// </summary>
    public int time;
    public string Message;
    public GameScreen Context;
    public bool Paused;
    public List<string> Lines;
    /// <summary>
    /// Read only in countdown mode.
    /// </summary>
    public int RemainingCount;

    public bool UsesCountdown = true;

    public TimedMessage(GameScreen a)
    {
        this.Context = a;
    }
    /// <summary>
    /// Returns true on each call while time is at or below zero and the message is not paused;
    /// since time keeps falling, a message that is not replaced fires again on every later call.
    /// </summary>
    public bool AdvanceTimer()
    {
        this.time--;
        if (time <= 0 && !this.Paused)
        {
            if (UsesCountdown)
            {
                Context.Board.HudController.CloseDetail();
                Context.Dialog.ShowWithCallback(null, StringDecoder.nnn("GmR6vIL/ttqkm+qTt1t2cTNxZTQcbxYDDQoEFCQaeGwVZxUNPQNgW3FrbVxacjNxIQw6GAo="), OnDialogConfirmed);
                // Each countdown expiry uses up one of RemainingCount, and reaching zero shows a
                // further dialog after the confirm dialog.
                this.RemainingCount--;
                if (this.RemainingCount <= 0)
                {
                    Context.Dialog.ShowDialog(StringDecoder.nnn("GnBGAAIEEwcbHCwMBH4MMQ4wLAs2LjMSNzZ6LCw0LQULHCoXIyV+LH1dAAICGn4sfV0CAQ=="), true);
                }
            }
            else
            {
                // Non-countdown messages pass themselves to Code16 listeners.
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code16, this);
            }
            return true;
        }
        return false;
    }
    public string GetDisplayText()
    {
        if (this.UsesCountdown)
        {
            if (this.Paused)
            {
                return StringDecoder.nno("7JmU5q2QIFRpZG1pIOWIneivleWkseaViC4uLg==");
            }
            else if (time <= 0)
            {
                return string.Format(StringDecoder.nno("6K+V55yL6Zeu5ZG9IHswfSDmrKE="), RemainingCount);
            }
            else
            {
                return string.Format(StringDecoder.nno("5o2V6I63IHswfSDmma7pgJrmjojnmoTph48gezF9"), Message, GameUtils.FormatAngleDms(time));
            }
        }
        else
        {
            // In non-countdown mode the text is empty while the board is active on a stage whose
            // key is not blocked.
            if (this.Context.Board.gameObject.activeSelf && !GameManager.GetInstance().IsBlockedName(this.Context.Board.CurrentStage.GetKey()))
            {
                return "";
            }
            if (this.Paused)
            {
                // One specific message has its own paused text.
                if (!(Message == StringDecoder.nno("57Sr5p2K55qE5Z2Q5aeR")))
                {
                    return StringDecoder.nno("7JmU5q2QIFRpZG1pIOWIneivleWkseaViC4uLg==");
                }
                else
                {
                    return StringDecoder.nno("2ZCr77yM5peg5rOV6Ieq5Yqo5oyC5py677yB");
                }
            }
            else if (time <= 0)
            {
                return Message + StringDecoder.nno("5q2j5Zyo5bqU562U57uZ5L2g77yM5bii55qE5Z2Q5L2N5bCx5piv5oiR");
            }
            else
            {
                return string.Format(StringDecoder.nno("5o2V6I63IHswfSDmma7pgJrmjojnmoTph48gezF9"), Message, GameUtils.FormatAngleDms(time));
            }
        }
    }
    /// <summary>
    /// Confirm callback for the expiry dialog: it ends the stage, then consumes a Special card, and
    /// returns false to the dialog.
    /// </summary>
    private bool OnDialogConfirmed()
    {
        Context.Board.EndStage();
        Card.Consume(this.Context, StringDecoder.nnp("5Lq35YeM5a6I55qE5byf77yM5pyB5oqX5oiR55qE5bel5Yi377yM5oiR5oqT5L2P5LqG5a6D"), Card.CardKind.Special);
        return false;
    }
}
