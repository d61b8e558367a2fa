/*
 * A modal dialog with two modes: a prompt (PromptRoot) closed by a tap, and a choice (ContentRoot)
 * with confirm and cancel buttons. While the dialog is open, a new prompt is appended to the shown
 * message rather than replacing it, and QueueDialog holds text back until the next tap. OnTap
 * closes overlays first, then a held message, and only then hides the prompt and runs the queued
 * DialogAnswer callbacks. The flags isShowNext and isTapEnable, which HideDialog resets, freeze
 * the text and block taps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 对话框
/// </summary>
public class MessageDialog : MonoBehaviour
{
    public Text TitleText;
    public Text MessageText;
    public Button ConfirmButton;
    public Button CancelButton;
    public Transform PromptRoot;
    public Transform ContentRoot;
    public UnityEngine.UI.Image LoadingImage;
    public UnityEngine.UI.Text NoticeText;
    public Button ActionButton;
    public Text ActionLabel;
    public GameObject InfoPanel;
    public GameObject ResultPanel;
    /// <summary>
    /// When set, a tap also closes the choice mode.
    /// </summary>
    private bool isShowDialogOption;
    /// <summary>
    /// Text that the next tap shows in place of the current message, before any close.
    /// </summary>
    private string showMessageCache;
    /// <summary>
    /// The current button handlers are kept so the next choice can remove them; otherwise one click
    /// would also run every earlier callback.
    /// </summary>
    private UnityAction onClickDialogOKEvent;
    private UnityAction onClickDialogCancelEvent;
    public VerticalLayoutGroup messageLayout;
    public VerticalLayoutGroup textLayout;
    /// <summary>
    /// A null title hides the title text and leaves its old text in place.
    /// </summary>
    public void SetTitle(string title)
    {
        if (title != null)
            TitleText.text = title;

        TitleText.gameObject.SetActive(title != null);
    }
    public void SetMessageText(string content, bool append = false)
    {
        // With isShowNext false (after ShowDialogOnce) the text stays frozen and only alignment
        // and padding are recomputed.
        if (isShowNext)
        {
            if (append)
            {
                MessageText.text += StringDecoder.@out("oQo=") + content;
            }
            else
            {
                MessageText.text = content;
            }
        }

        // Messages over 11 characters are left-aligned; a 12-character message goes left, an
        // 11-character one is centred.
        if (MessageText.text.Length > 11)
        {
            MessageText.alignment = TextAnchor.MiddleLeft;
        }
        else
        {
            MessageText.alignment = TextAnchor.MiddleCenter;
        }


        // Padding grows with length: 61 to 100 characters get 60, over 100 get 80, shorter get 40.
        if (MessageText.text.Length > 100)
        {
            textLayout.padding.top = 80;
            textLayout.padding.bottom = 80;
        }
        else if (MessageText.text.Length > 60)
        {
            textLayout.padding.top = 60;
            textLayout.padding.bottom = 60;
        }
        else
        {
            textLayout.padding.top = 40;
            textLayout.padding.bottom = 40;
        }

    }
    public void ShowDialog(string content, bool hideNext = true)
    {
        ShowPrompt(null, content, hideNext);
    }
    public void ShowSilent(string content)
    {
        // Tap closing stays off until HideDialog turns it back on.
        isTapEnable = false;
        ShowPrompt(null, content, false);
    }
    public void ShowDialogOnce(string content, bool hideNext = true)
    {
        ShowPrompt(null, content, hideNext);
        // Set after showing, so this text appears and any later prompt leaves it unchanged until
        // the dialog hides.
        isShowNext = false;
    }
    public void ShowPrompt(string title, string content, bool hideNext = true)
    {
        // Content with this ending loses its last five characters and shows the action button.
        if (content.EndsWith(StringDecoder.ouu("WOWcsOW9ouWinuebig==")))
        {
            content = content.Substring(0, content.Length - 5);
            ActionButton.gameObject.SetActive(true);
            ActionLabel.text = StringDecoder.ouu("");
        }
        else if (content.Contains(StringDecoder.ouu("")))
        {
            ActionButton.gameObject.SetActive(true);
            ActionLabel.text = StringDecoder.ouu("");
        }
        else
        {
            ActionButton.gameObject.SetActive(false);
        }

        // Already open: the content is appended and the title and root states stay as they are.
        if (this.gameObject.activeSelf)
        {
            SetMessageText(content, true);
        }
        else
        {
            // hideNext decides whether a sound cue plays when the dialog opens.
            if (hideNext)
                NativeAudio.GetInstance().PlayCue(StringDecoder.ouu("c2lw"), null);
            ContentRoot.gameObject.SetActive(false);
            PromptRoot.gameObject.SetActive(true);
            this.gameObject.SetActive(true);
            SetTitle(title);
            SetMessageText(content, false);
        }
    }
    public void ShowWithCallback(string title, string content, DialogAnswer callback)
    {
        // The callback runs on the tap that closes the prompt.
        if (callback != null)
            callbacks.Add(callback);
        ShowPrompt(title, content);
    }
    public void ShowNotice(string content)
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.ouv("x2lw"), null);
        NoticeText.gameObject.SetActive(true);
        NoticeText.text = content;
    }
    public void ShowDelayed(string title, string content, float time)
    {
        this.gameObject.SetActive(true);
        LoadingImage.enabled = false;
        // After the delay the coroutine force-hides the dialog, so ShowPrompt reopens it fresh
        // with the real title and content.
        StartCoroutine(showMessageNow(title, content, time));
    }
    /// <summary>
    /// 对话完毕执行事件
    /// </summary>
    /// <param name="callback"></param>
    public void QueueDialog(string titlez, DialogAnswer callback = null)
    {
        if (callback != null)
            callbacks.Add(callback);
        // While open, the text waits in showMessageCache for the next tap; otherwise it is shown
        // at once.
        if (this.gameObject.activeSelf)
        {
            showMessageCache = titlez;
        }
        else
        {
            ShowDialog(titlez);
        }
    }
    IEnumerator showMessageNow(string title, string content, float time)
    {
        yield return new WaitForSeconds(time);
        LoadingImage.enabled = true;
        HideDialog(true);
        ShowPrompt(title, content);
    }


    /// <summary>
    /// 选择对话框。可选择目标1、2。
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="titleOk">按鈕1文本</param>
    /// <param name="titleCancel">按鈕2文本</param>
    /// <param name="callbackOk">回调1</param>
    /// <param name="callbackCancel">回调2</param>
    public void ShowChoice(string title, string titleOk, string titleCancel, DialogAnswer callbackOk, DialogAnswer callbackCancel, bool isShowDialogOption = false)
    {
        // Custom button texts are written after this call because ShowChoiceWithHandlers sets the
        // default texts.
        ShowChoiceWithHandlers(title, callbackOk, callbackCancel, isShowDialogOption);
        ConfirmButton.GetComponentInChildren<Text>().text = titleOk;
        CancelButton.GetComponentInChildren<Text>().text = titleCancel;
    }
    public void ShowChoiceWithHandlers(string title, DialogAnswer callbackOk, DialogAnswer callbackCancel, bool isShowDialogOption = false)
    {
        this.isShowDialogOption = isShowDialogOption;

        this.gameObject.SetActive(true);
        PromptRoot.gameObject.SetActive(false);
        ContentRoot.gameObject.SetActive(true);
        ConfirmButton.GetComponentInChildren<Text>().text = StringDecoder.ouw("GJiv");
        CancelButton.GetComponentInChildren<Text>().text = StringDecoder.ouw("G5Cm");

        // Same length thresholds as SetMessageText, applied to messageLayout.
        if (title.Length > 100)
        {
            messageLayout.padding.top = 80;
            messageLayout.padding.bottom = 80;
        }
        else if (title.Length > 60)
        {
            messageLayout.padding.top = 60;
            messageLayout.padding.bottom = 60;
        }
        else
        {
            messageLayout.padding.top = 40;
            messageLayout.padding.bottom = 40;
        }


        // The message text is found by a child name under ContentRoot.
        Text txt_dialog_message = ContentRoot.Find(StringDecoder.ouw("")).GetComponent<Text>();
        txt_dialog_message.text = title;

        if (txt_dialog_message.text.Length > 11)
        {
            txt_dialog_message.alignment = TextAnchor.MiddleLeft;
        }
        else
        {
            txt_dialog_message.alignment = TextAnchor.MiddleCenter;
        }


        // Earlier handlers are removed before new ones are added, so each button runs only the
        // latest callback.
        if (onClickDialogOKEvent != null)
        {
            this.ConfirmButton.onClick.RemoveListener(onClickDialogOKEvent);
        }
        if (onClickDialogCancelEvent != null)
        {
            this.CancelButton.onClick.RemoveListener(onClickDialogCancelEvent);
        }
        this.ConfirmButton.onClick.AddListener(onClickDialogOKEvent = () =>
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.our("unV0dG9u"), null);
            HideDialog(true);
            // The dialog is force-hidden first; a callback returning true makes the dialog object
            // active again.
            if (callbackOk != null && callbackOk.Invoke())
            {
                this.gameObject.SetActive(true);
            }
        });
        this.CancelButton.onClick.AddListener(onClickDialogCancelEvent = () =>
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.ous("DXV0dG9u"), null);
            HideDialog(true);
            if (callbackCancel != null && callbackCancel.Invoke())
            {
                this.gameObject.SetActive(true);
            }
        });
    }
    public void HideDialog(bool forceHide = false)
    {
        isShowNext = true;
        isTapEnable = true;
        // An unforced hide with both roots active hides only the prompt, leaving the choice
        // showing; any other case hides everything, including the notice.
        if (!forceHide && PromptRoot.gameObject.activeSelf && ContentRoot.gameObject.activeSelf)
        {
            PromptRoot.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(false);
            PromptRoot.gameObject.SetActive(false);
            ContentRoot.gameObject.SetActive(false);
            NoticeText.gameObject.SetActive(false);
        }
    }
    private bool isTapEnable = true;
    private bool isShowNext = true;
    private List<DialogAnswer> callbacks = new List<DialogAnswer>();
    void Start()
    {
        this.ActionButton.onClick.AddListener(onClickOk);
    }
    void onClickOk()
    {
        // The action label set in ShowPrompt decides which overlay panel the action button opens.
        string str = ActionLabel.text;
        if (str == StringDecoder.oux(""))
        {
            InfoPanel.gameObject.SetActive(true);
        }
        else if (str == StringDecoder.oux(""))
        {
            ResultPanel.gameObject.SetActive(true);
        }
    }
    public void OnTap(TouchPointInfo a)
    {
        // Each tap takes one step: the info panel, then the result panel, then a held message,
        // then closing. With a held message, the first tap shows it and the second closes.
        if (InfoPanel.activeSelf)
        {
            InfoPanel.SetActive(false);
            return;
        }
        if (ResultPanel.activeSelf)
        {
            ResultPanel.SetActive(false);
            return;
        }
        if (showMessageCache != null)
        {
            MessageText.text = showMessageCache;
            showMessageCache = null;
            return;
        }


        // A silent dialog ignores the close step and keeps its callbacks queued.
        if (!isTapEnable) return;
        if (PromptRoot.gameObject.activeSelf || isShowDialogOption)
        {
            HideDialog();
        }
        if (callbacks.Count > 0)
        {
            // The list is copied and cleared before the calls, so a callback that queues another
            // one keeps it for a later tap; return values are ignored here.
            DialogAnswer[] pending = callbacks.ToArray();
            callbacks.Clear();
            foreach (DialogAnswer item in pending)
            {
                item.Invoke();
            }
        }
    }
}
