/*
 * While the "Value" child text is active, FixedUpdate adds fixed-step time and shows the truncated
 * count with a suffix. When the count reaches 100, it resets to 0, sets isReady and hides the
 * label, which stops the counting. Restart clears isReady and shows the label again.
 */
using UnityEngine;

public class CooldownTimer : ButtonBase {
    protected float elapsed;
    protected UnityEngine.UI.Text timerLabel;
    protected ShopItemButton slot;
    protected bool isReady = true;
    protected void Start() {
        base.Start();
        Transform valueTransform = base.transform.Find("Value");
        if (valueTransform != null) {
            timerLabel = valueTransform.GetComponent<UnityEngine.UI.Text>();
        }
    }
    public void SetSlot(ShopItemButton button) {
        slot = button;
    }
    public ShopItemButton GetSlot() {
        return slot;
    }
    protected void FixedUpdate() {
        base.FixedUpdate();
        if (timerLabel != null && timerLabel.gameObject.activeSelf) {
            if (elapsed < 100) {
                elapsed += Time.fixedDeltaTime;
                timerLabel.text = ((int) elapsed).ToString() + StringDecoder.DecodeSuffix("0w==");
            } else {
                elapsed = 0;
                isReady = true;
                timerLabel.gameObject.SetActive(false);
            }
        }
    }
    public void Restart() {
        ResetBusy();
        isReady = false;
        // Relies on Start having found a "Value" child; otherwise timerLabel is null here.
        timerLabel.gameObject.SetActive(true);
    }
}
