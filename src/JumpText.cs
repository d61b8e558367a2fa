/*
 * Floating text that starts above an anchor, rises and fades, then destroys itself after two
 * seconds. Jump spawns the prefab from ResourceCache under the anchor's parent and calls Setup. If
 * the new text lands almost on the previous one, that one is pushed up. The static lastSpawned
 * holds the most recent text for this overlap check and is cleared when that text goes away.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpText : MonoBehaviour
{

    public Text Label;
    private Transform target;
    private Vector3 offset;
    private Color color;
    private static Transform lastSpawned;
    private float lifetime = 2f;
    public void Show(Transform anchor, Palette palette, string text)
    {
        target = anchor;
        transform.position = target.position;
        Label.text = text;
    }
    public void Setup(Transform anchor, Color textColor, float scale, string text)
    {

        target = anchor;
        // The start height of 60 is multiplied by GameTuning.SpeedScale, so the text begins above
        // the anchor at any scale.
        offset = new Vector3(0, 60 * GameTuning.SpeedScale, 0);
        transform.position = target.position + offset;
        Label.text = text;
        Label.color = textColor;
        color = textColor;
        // Scale multiplies the prefab's font size; a size of 20 at scale 1.5 becomes 30 and, being
        // 1.3 or more, bold.
        Label.fontSize = (int)(Label.fontSize * scale);
        if (scale >= 1.3f)
        {
            Label.fontStyle = FontStyle.Bold;
        }
    }
    // Update is called once per frame
    void Update()
    {
        lifetime -= Time.deltaTime;
        // X follows the anchor while it exists and keeps its own value once the anchor is gone; y
        // rises 50 SpeedScale units per second.
        transform.position = new Vector3(target != null ? target.position.x : transform.position.x, transform.position.y + 50f * GameTuning.SpeedScale * Time.deltaTime, 0);
        // Alpha falls by one per second, so the text is invisible after about one second of its
        // two-second lifetime; the clamp keeps it at zero.
        color.a -= Time.deltaTime;
        if (color.a < 0)
        {
            color.a = 0f;
        }
        Label.color = color;
        if (lifetime < 0)
        {
            // Clearing lastSpawned keeps a later Jump from measuring against a destroyed object.
            if (lastSpawned != null && lastSpawned.gameObject == this.gameObject)
            {
                lastSpawned = null;
            }
            Destroy(this.gameObject);
        }
    }
    private void OnDisable()
    {
        if (lastSpawned != null && lastSpawned.gameObject == this.gameObject)
        {
            lastSpawned = null;
        }
        Destroy(this.gameObject);
    }
    public static void Jump(Transform anchor, Color textColor, float scale, string text)
    {
        GameObject jumpText = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.oqv("Y3VtcFRleHQ="));
        jumpText.transform.SetParent(anchor.parent);
        jumpText.transform.localScale = Vector3.one;
        jumpText.GetComponent<JumpText>().Setup(anchor, textColor, scale, text);
        // A new text within 2 horizontally and 10 vertically (both times SpeedScale) of the last
        // one moves that last one up by 30, so the two don't overlap; older texts are left where
        // they are.
        if (lastSpawned != null && Mathf.Abs(jumpText.transform.position.x - lastSpawned.position.x) < 2f * GameTuning.SpeedScale && Mathf.Abs(jumpText.transform.position.y - lastSpawned.position.y) < 10f * GameTuning.SpeedScale)
        {
            lastSpawned.position = new Vector2(lastSpawned.position.x, lastSpawned.position.y + 30f * GameTuning.SpeedScale);
        }
        lastSpawned = jumpText.transform;
    }
}
