/*
 * Keeps its own GameObject active only while SaveManager2 reports the tutorial as seen, and
 * re-syncs that state after a random interval. ApplyTimedPenalty counts elapsed time in fixed
 * steps, and every 10 seconds it probes the coin count. It subtracts 1000 and re-reads the count,
 * calls MarkTutorialSeen when the count did not drop or a point and coin rule holds, then adds the
 * 1000 back. Update is empty, so ApplyTimedPenalty runs only when something calls it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class PeriodicChecker : MonoBehaviour
{
    private void Start()
    {
        base.transform.gameObject.SetActive(SaveManager2.GetInstance().IsTutorialSeen());
        // Random.Range with int arguments excludes the upper bound.
        this.visibilityInterval = Random.Range(GameUtils.ParseIntOrDefault(StringDecoder.oxw("7zgwMA==")), GameUtils.ParseIntOrDefault(StringDecoder.oxw("7TYwMA==")));
    }

    public void ApplyTimedPenalty()
    {
        bool flag = this.penaltyTimer >= 10f;
        if (flag)
        {
            this.penaltyTimer = 0f;
            // The probe is skipped entirely once IsScoreLimitReached returns true.
            bool flag2 = !SaveManager2.GetInstance().IsScoreLimitReached();
            if (flag2)
            {
                int num = SaveManager2.GetInstance().GetCoinCount();
                SaveManager2.GetInstance().AddCoins(-1000);
                // Flags when the coin count did not fall after subtracting 1000, or when total
                // points are under one parsed limit while the prior coin count exceeds another.
                bool flag3 = SaveManager2.GetInstance().GetCoinCount() >= num || (SaveManager2.GetInstance().GetTotalPoints() < GameUtils.ParseIntOrDefault(StringDecoder.oxx("LTAw")) && num > GameUtils.ParseIntOrDefault(StringDecoder.oxx("LTAwMDAwMA==")));
                if (flag3)
                {
                    SaveManager2.GetInstance().MarkTutorialSeen();
                }
                SaveManager2.GetInstance().AddCoins(1000);
            }
        }
        else
        {
            // Adds the fixed step on every call, so the 10 seconds hold only when the method is
            // called once per physics step.
            this.penaltyTimer += Time.fixedDeltaTime;
        }
        bool flag4 = this.visibilityTimer >= (float)this.visibilityInterval;
        if (flag4)
        {
            this.visibilityTimer = 0f;
            base.transform.gameObject.SetActive(SaveManager2.GetInstance().IsTutorialSeen());
        }
        else
        {
            this.visibilityTimer += Time.fixedDeltaTime;
        }
    }

    private void Update()
    {
    }

    private float penaltyTimer;

    private float visibilityTimer;

    private int visibilityInterval;
}
