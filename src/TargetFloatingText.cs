/*
 * A floating label that follows a target RectTransform each fixed step, rising faster over time
 * and fading out, and removing itself from its spawner's activeTexts list when its two-second
 * lifetime ends or it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetFloatingText : MonoBehaviour
{
    public Text label;
    public Color color;
    public FloatingTextSpawner owner;
    private RectTransform selfRect;
    public float yOffset;
    private float lifetime = 2f;
    /// <summary>
    /// Starts at 50 and grows 50 per second, so after the full 2 seconds the label sits about 150
    /// units plus yOffset above the target.
    /// </summary>
    private float rise = 50;
    private RectTransform target;
    private void Awake()
    {
        selfRect = GetComponent<RectTransform>();
    }
    private void FixedUpdate()
    {
        lifetime -= Time.fixedDeltaTime;
        // With no target, e.g. before SetTarget is called, the object is destroyed on the next
        // fixed step.
        if (target != null)
        {
            rise += 50 * Time.fixedDeltaTime;
            selfRect.anchoredPosition3D = new Vector3(target.anchoredPosition3D.x, target.anchoredPosition3D.y + rise + yOffset, 0);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }
        // Alpha falls 0.6 per second, so a fully opaque label reaches 0 after about 1.67 seconds,
        // before lifetime runs out.
        color.a -= Time.fixedDeltaTime * 0.6f;
        if (color.a < 0)
        {
            color.a = 0f;
        }
        label.color = color;
        if (lifetime < 0)
        {
            owner.activeTexts.Remove(this);
            target = null;
            Destroy(this.gameObject);
        }
    }
    public void SetTarget(RectTransform rect)
    {
        target = rect;
    }
    /// <summary>
    /// Also runs when Destroy disables the object, so the owner's list is cleared on every exit
    /// path.
    /// </summary>
    private void OnDisable()
    {
        owner.activeTexts.Remove(this);
        Destroy(this.gameObject);
    }
}
