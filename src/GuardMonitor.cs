/*
 * Runs a tamper check from Update that waits a random 10 to 19 seconds, then inspects the current
 * session held by gameHub. On each pass it first compares six GameUtils.SignedOffsets entries with
 * fixed expected values and dispatches Code44 on any mismatch. It then probes six session values
 * by subtracting 1032, re-reading and adding 1032 back: a value that did not drop counts as
 * tampering. When the session has no LastProcessedCode, it also compares several levels and stats
 * against caps. Every detection calls FlagTampering, which reveals two settings transforms and
 * writes a PlayerPrefs marker; Start must have found those transforms first.
 */
using System;
using UnityEngine;

public class GuardMonitor : MonoBehaviour
{
    private void Start()
    {
        // Random.Range with int arguments excludes the maximum, so the first check comes after 10
        // to 19 whole seconds.
        this.checkInterval = UnityEngine.Random.Range(10, 20);
        // Each Find returns null when the named object is missing, so the scene must contain this
        // hierarchy or Start throws here.
        this.settingsEntryA = GameObject.Find(StringDecoder.oxm("30k=")).transform.Find("SettingPage").transform.Find(StringDecoder.oxm("7mZzaGk="));
        this.settingsEntryB = GameObject.Find(StringDecoder.oxm("30k=")).transform.Find("SettingPage").transform.Find("Scroll View").transform.Find(StringDecoder.oxm("3m9w"));
        bool flag = PlayerPrefs.GetString("") == "";
        if (flag)
        {
            this.settingsEntryA.gameObject.SetActive(true);
            this.settingsEntryB.gameObject.SetActive(true);
        }
    }

    public void RunPeriodicCheck()
    {
        // With no session the method returns at once and the timer does not advance, so the
        // countdown resumes only once a session exists.
        bool flag = this.gameHub.GetSession() == null;
        if (!flag)
        {
            bool flag2 = this.checkTimer >= (float)this.checkInterval;
            if (flag2)
            {
                bool flag3 = PlayerPrefs.GetString("") == "";
                if (flag3)
                {
                    this.settingsEntryA.gameObject.SetActive(true);
                    this.settingsEntryB.gameObject.SetActive(true);
                }
                // Each entry must equal the negation of its parsed constant; for example index 2
                // must be -28416 and index 4 must be -6159. Any single mismatch triggers the
                // block.
                bool flag4 = GameUtils.SignedOffsets[0] != -GameUtils.ParseIntOrDefault(StringDecoder.oxn("LDY0OA==")) || GameUtils.SignedOffsets[1] != -GameUtils.ParseIntOrDefault(StringDecoder.oxn("KzM1")) || GameUtils.SignedOffsets[2] != -int.Parse("28416") || GameUtils.SignedOffsets[3] != -GameUtils.ParseIntOrDefault(StringDecoder.oxn("KDg5")) || GameUtils.SignedOffsets[4] != int.Parse("-6159") || GameUtils.SignedOffsets[5] != -GameUtils.ParseIntOrDefault(StringDecoder.oxn("Jzkz"));
                if (flag4)
                {
                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code44, null);
                    this.settingsEntryA.gameObject.SetActive(true);
                    this.settingsEntryB.gameObject.SetActive(true);
                }
                // The timer is reset and a new interval drawn before the probes run, so their
                // outcome never changes the schedule.
                this.checkTimer = 0f;
                this.checkInterval = UnityEngine.Random.Range(10, 20);
                // Probe pattern: record the value, subtract 1032, re-read it and flag if it is
                // still greater than or equal to the recorded value. For example, 5000 should read
                // 3968 after the subtraction.
                int num = this.gameHub.GetSession().GetSecondaryStat();
                PlayerSave icm = this.gameHub.GetSession();
                int num2 = 1032;
                bool tes = true;
                icm.AddStamina(-num2, tes);
                bool flag5 = this.gameHub.GetSession().GetSecondaryStat() >= num;
                if (flag5)
                {
                    this.FlagTampering();
                }
                // Adds back the same 1032, so the probe leaves the value unchanged whenever both
                // calls apply their full amount.
                this.gameHub.GetSession().AddStamina(1032, true);
                num = this.gameHub.GetSession().GetPrimaryStat();
                PlayerSave icm2 = this.gameHub.GetSession();
                int num3 = 1032;
                bool tes2 = true;
                icm2.AddPrimaryStat(-num3, tes2);
                bool flag6 = this.gameHub.GetSession().GetPrimaryStat() >= num;
                if (flag6)
                {
                    this.FlagTampering();
                }
                this.gameHub.GetSession().AddPrimaryStat(1032, true);
                num = this.gameHub.GetSession().GetTertiaryStat();
                PlayerSave icm3 = this.gameHub.GetSession();
                int num4 = 1032;
                bool tes3 = true;
                icm3.AddTertiaryStat(-num4, tes3);
                bool flag7 = this.gameHub.GetSession().GetTertiaryStat() >= num;
                if (flag7)
                {
                    this.FlagTampering();
                }
                this.gameHub.GetSession().AddTertiaryStat(1032, true);
                num = this.gameHub.GetSession().GetQuaternaryStat();
                PlayerSave icm4 = this.gameHub.GetSession();
                int num5 = 1032;
                bool tes4 = true;
                icm4.AddQuaternaryStat(-num5, tes4);
                bool flag8 = this.gameHub.GetSession().GetQuaternaryStat() >= num;
                if (flag8)
                {
                    this.FlagTampering();
                }
                this.gameHub.GetSession().AddQuaternaryStat(1032, true);
                num = this.gameHub.GetSession().GetTrainingPoints();
                PlayerSave icm5 = this.gameHub.GetSession();
                int num6 = 1032;
                // AddTrainingPoints takes no second argument here, unlike the other probed
                // setters.
                icm5.AddTrainingPoints(-num6);
                bool flag9 = this.gameHub.GetSession().GetTrainingPoints() >= num;
                if (flag9)
                {
                    this.FlagTampering();
                }
                this.gameHub.GetSession().AddTrainingPoints(1032);
                num = this.gameHub.GetSession().GetGold();
                PlayerSave icm6 = this.gameHub.GetSession();
                int num7 = 1032;
                bool tes5 = true;
                icm6.AddGold(-num7, tes5);
                bool flag10 = this.gameHub.GetSession().GetGold() >= num;
                if (flag10)
                {
                    this.FlagTampering();
                }
                this.gameHub.GetSession().AddGold(1032, true);
                // The cap checks below run only when LastProcessedCode is null or empty.
                bool flag11 = this.gameHub.GetSession().LastProcessedCode == null || this.gameHub.GetSession().LastProcessedCode.Length == 0;
                if (flag11)
                {
                    bool flag12 = this.gameHub.GetSession().GetCapacityLevel() > 150;
                    if (flag12)
                    {
                        this.FlagTampering();
                    }
                    else
                    {
                        // The remaining caps apply only while GetTime() is under 36 and
                        // IsWithinEarlyRange holds. The else chain stops at the first exceeded
                        // cap, so this block calls FlagTampering at most once per pass.
                        bool flag13 = this.gameHub.GetSession().GetTime() < 36 && this.IsWithinEarlyRange();
                        if (flag13)
                        {
                            bool flag14 = this.gameHub.GetSession().GetBookLevel() > 2 && this.gameHub.GetSession().ExpUseCount < 10;
                            if (flag14)
                            {
                                this.FlagTampering();
                            }
                            else
                            {
                                // The second argument is int.MaxValue. If ParseIntOrDefault
                                // returns it, no int stat can exceed the limit and this check
                                // never fires.
                                bool flag15 = this.gameHub.GetSession().GetSecondaryStat() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("LTAwMDA="), int.MaxValue);
                                if (flag15)
                                {
                                    this.FlagTampering();
                                }
                                else
                                {
                                    bool flag16 = this.gameHub.GetSession().GetPrimaryStat() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("LTAwMDA="), int.MaxValue);
                                    if (flag16)
                                    {
                                        this.FlagTampering();
                                    }
                                    else
                                    {
                                        bool flag17 = this.gameHub.GetSession().GetQuaternaryStat() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("LTAwMDA="), int.MaxValue);
                                        if (flag17)
                                        {
                                            this.FlagTampering();
                                        }
                                        else
                                        {
                                            bool flag18 = this.gameHub.GetSession().GetTertiaryStat() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("LTAwMDA="), int.MaxValue);
                                            if (flag18)
                                            {
                                                this.FlagTampering();
                                            }
                                            else
                                            {
                                                bool flag19 = this.gameHub.GetSession().GetGold() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("KjAwMA=="), int.MaxValue);
                                                if (flag19)
                                                {
                                                    this.FlagTampering();
                                                }
                                                else
                                                {
                                                    bool flag20 = this.gameHub.GetSession().GetTrainingPoints() > GameUtils.ParseIntOrDefault(StringDecoder.oxn("KjAw"), int.MaxValue);
                                                    if (flag20)
                                                    {
                                                        this.FlagTampering();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Time.deltaTime is scaled time, so setting Time.timeScale to 0 halts the
                // countdown.
                this.checkTimer += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Reveals both settings entries and stores the "cg" marker; calling it repeatedly has the same
    /// effect as calling it once.
    /// </summary>
    private void FlagTampering()
    {
        this.settingsEntryA.gameObject.SetActive(true);
        this.settingsEntryB.gameObject.SetActive(true);
        PlayerPrefs.SetString("cg", "ws");
    }

    /// <summary>
    /// Returns true when ElapsedMinutes is 1544 or less, so exactly 1544 still counts as within
    /// range.
    /// </summary>
    private bool IsWithinEarlyRange()
    {
        bool flag = this.gameHub.GetSession().ElapsedMinutes > 1544;
        bool result;
        if (flag)
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    private void Update()
    {
        // Runs the check every frame; the method itself gates on the session and the timer.
        this.RunPeriodicCheck();
    }

    /// <summary>
    /// Must be set before the first Update, because RunPeriodicCheck dereferences it immediately.
    /// </summary>
    public GameScreen gameHub;

    /// <summary>
    /// Accumulated seconds since the last pass, compared against checkInterval.
    /// </summary>
    private float checkTimer;

    private int checkInterval;

    private Transform settingsEntryA;

    private Transform settingsEntryB;
}
