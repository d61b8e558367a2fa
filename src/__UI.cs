/*
 * Shows a modal dialog with an optional title, a message and a button per non-empty option, sizing
 * padding and alignment from the message length. A pending counter rises on every ShowDialog and
 * falls when a choice closes the panel, so nested calls keep it visible until the outer one is
 * answered. The canClose flag lets a callback keep the panel open for one choice.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
public delegate void DialogCallback(int choice);
public class DialogPanel : PanelBase
{
    public Transform optionContainer;
    public Text messageLabel;
    public Text titleLabel;
    private DialogAnswer tapCallback;
    /// <summary>
    /// Reset to true on each ShowDialog and after each choice, so setting it to false inside a
    /// callback only affects that one press.
    /// </summary>
    public bool canClose = true;
    /// <summary>
    /// Never goes below zero; the panel hides on a choice only when this falls to zero.
    /// </summary>
    private int pendingCount = 0;

    public VerticalLayoutGroup layout;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Message and options must not be null, as their Length is read directly.
    /// </summary>
    public void ShowDialog(string title, string message, string[] options, DialogCallback callback = null)
    {
        this.canClose = true;
        pendingCount++;
        this.gameObject.SetActive(true);
        if (title != null)
        {
            titleLabel.gameObject.SetActive(true);
            titleLabel.text = title;
        }
        else
        {
            titleLabel.gameObject.SetActive(false);
        }

        if (layout == null)
        {
            layout = GetComponentInChildren<UnityEngine.UI.VerticalLayoutGroup>();
        }
        // Padding steps by length: over 100 characters gives 80, 41 to 100 gives 60, else 40, each
        // for top and bottom.
        if (message.Length > 100)
        {
            this.layout.padding.top = 80;
            this.layout.padding.bottom = 80;
        }
        else if (message.Length > 40)
        {
            this.layout.padding.top = 60;
            this.layout.padding.bottom = 60;
        }
        else
        {
            this.layout.padding.top = 40;
            this.layout.padding.bottom = 40;
        }
        messageLabel.text = message;
        // Messages over 11 characters are left-aligned, shorter ones centered.
        if (messageLabel.text.Length > 11)
        {
            messageLabel.alignment = TextAnchor.MiddleLeft;
        }
        else
        {
            messageLabel.alignment = TextAnchor.MiddleCenter;
        }
        GameUtils.DestroyAllChildren(optionContainer);
        for (int i = 0; i < options.Length; i++)
        {
            // Empty options get no button but keep their slot, so the callback always receives the
            // option's original index.
            if (options[i].Length > 0)
            {
                int index = i;
                GameObject optionObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.orl(""));
                optionObject.transform.SetParent(optionContainer);
                optionObject.transform.localScale = Vector3.one;
                Button button = optionObject.transform.Find(StringDecoder.orl("")).GetComponent<Button>();
                button.GetComponentInChildren<Text>().text = options[i];
                button.onClick.AddListener(delegate
                {
                    NativeAudio.GetInstance().PlayCue(StringDecoder.ork(""), null);
                    // With no callback a press only plays the cue and the panel stays open.
                    if (callback != null)
                    {
                        callback.Invoke(index);
                        // A callback that calls ShowDialog again raises the count from 1 to 2; the
                        // decrement here brings it back to 1, so the panel stays up with the new
                        // content.
                        if (this.canClose)
                        {
                            DecrementPending();
                            if (pendingCount <= 0)
                            {
                                this.gameObject.SetActive(false);
                            }
                        }
                        this.canClose = true;
                    }
                }
                );
            }
        }
    }
    private void DecrementPending()
    {
        pendingCount--;
        if (pendingCount < 0)
        {
            pendingCount = 0;
        }
    }
    /// <summary>
    /// Hides the panel whatever the pending count, lowering it by one.
    /// </summary>
    public void Close()
    {
        this.DecrementPending();
        this.gameObject.SetActive(false);
        this.canClose = true;
    }

    public void OnTap(TouchPointInfo point)
    {
        // The callback runs at most once per assignment, as it is cleared after the call.
        if (tapCallback != null)
        {
            tapCallback.Invoke();
            tapCallback = null;
        }
    }
}
