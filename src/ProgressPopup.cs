/*
 * Shows a timed progress popup that counts up in fixed steps and then runs a callback.
 * ShowProgress stores the callback, loads the city sprite once, resets the counters and activates
 * the object. FixedUpdate then takes one step each time enough fixed time has built up. On the
 * last step it hides the popup before calling the callback. A Code16 event hides the popup without
 * calling the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressPopup : PanelBase
{

    public Text progressText;

    public Image progressImage;

    private float deltaTime;

    private int increaseNum;

    private int lastNumber;

    private ShopItemButton props;

    private int tickTimes;

    private bool spriteLoaded;

    private ProgressStepCallback action;

    void Start()
    {

    }

    public override void OnPanelEvent(EventBus.EventKind action, object extra)
    {
        if (action == EventBus.EventKind.Code16)
        {
            if (gameObject.activeSelf) gameObject.SetActive(false);
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, context.Hud2.GetCurrentCityItem());
        }
    }

    public void ShowProgress(int ticks, ProgressStepCallback action)
    {
        this.action = action;
        if (!spriteLoaded)
        {
            progressImage.sprite = ResourceCache.GetInstance().GetSprite(context.GetCurrentCity().imgName);
            spriteLoaded = true;
        }
        gameObject.SetActive(true);
        progressText.text = StringDecoder.pbc("2ah0");
        deltaTime = 0f;
        increaseNum = 0;
        lastNumber = 0;
        // Zero or negative ticks become one, so the step interval stays finite and the callback
        // still runs once.
        if (ticks <= 0) ticks = 1;
        tickTimes = ticks;
    }

    void FixedUpdate()
    {
        // With ticks 4, a step comes every 0.025 s. The text shows 1, 2 and 3 at 25, 50 and 75
        // percent, and the fourth step hides the popup and calls action, so 100 never shows.
        // Before ShowProgress, tickTimes is 0, so the float limit is infinite and no step fires.
        if (deltaTime > 0.1f / tickTimes)
        {
            deltaTime = 0f;
            if (lastNumber - increaseNum == 1)
            {
                increaseNum = lastNumber;
                progressText.text = string.Format(StringDecoder.pbd("xbahVg=="), increaseNum, (int)(((float)increaseNum) / tickTimes * 100));
                context.RefreshAll(true);
            }
            lastNumber++;
            if (lastNumber >= tickTimes)
            {
                lastNumber = 0;
                gameObject.SetActive(false);
                action();
            }
        }
        else
        {
            deltaTime += Time.fixedDeltaTime;
        }
    }

}
