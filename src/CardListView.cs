/*
 * Builds a scrolling list of dialog cards and turns each card's options into buttons that can
 * accept or drop a task tied to a SaveData, then shrink the card away. BeginShow stores the
 * DialogFlowCore and empties the list on a coroutine. HandleEvent passes each event to that core
 * when one is set, then toggles _canAdd for two event kinds. AddCard spawns one card per
 * DialogLine, colors the title by owner and fills its texts, and BindOption wires each option.
 * Once any card finishes closing, _addToTop becomes true, so cards added later go to the top of
 * the list.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardListView : MonoBehaviour
{
    public delegate void CloseCallback();

    /// <summary>
    /// Cached by GetContentRoot on first use. Any code that needs the list parent should go through
    /// GetContentRoot rather than read this field.
    /// </summary>
    Transform content;

    /// <summary>
    /// _addToTop starts false and is set to true only when a card's close tween completes. _canAdd
    /// is set by HandleEvent and cleared by the clearing coroutine.
    /// </summary>
    bool isRunning = false, _canAdd, _addToTop;
    CloseCallback _backCall;

    public GameScreen Game;
    DialogFlowCore _mail;

    /// <summary>
    /// Counts frame time while isRunning is true. Update resets it to zero once it passes 0.3
    /// seconds, which is the same length as the close tween in BindOption.
    /// </summary>
    float curT;

    /// <summary>
    /// Finds the content child under "MidShow" on the first call and returns the cached transform
    /// after that. If "MidShow" is missing, the first Find returns null and the chained Find
    /// throws.
    /// </summary>
    public Transform GetContentRoot()
    {
        if (content == null)
        {
            content = transform.Find("MidShow").Find(StringDecoder.osr("Om9udGVudA=="));
        }
        return content;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            curT += Time.deltaTime;
            // Ends the running state after 0.3 seconds. At 60 fps that takes about 19 frames of
            // roughly 0.0167 s each.
            if (curT > 0.3f)
            {
                curT = 0;
                isRunning = false;
            }
        }

    }

    /// <summary>
    /// Call this before events arrive if the core should receive them, because HandleEvent forwards
    /// only while _mail is non-null.
    /// </summary>
    public void BeginShow(DialogFlowCore m)
    {
        _mail = m;
        StartCoroutine(AddChatItemOnChatViewCor());
    }

    /// <summary>
    /// Destroys every existing card at once. WaitForSeconds(0) still yields until the next frame,
    /// so _canAdd is cleared a frame later and overrides a Code76 that arrived in between.
    /// </summary>
    IEnumerator AddChatItemOnChatViewCor()
    {
        GameUtils.DestroyAllChildren(GetContentRoot());
        yield return new WaitForSeconds(0);
        _canAdd = false;
    }

    public void OnHide()
    {

    }

    /// <summary>
    /// The core is notified before _canAdd changes. Event kinds other than Code76 and Code77 only
    /// reach the core.
    /// </summary>
    public void HandleEvent(EventBus.EventKind noticeType, object obj)
    {
        if (_mail != null)
            _mail.OnPhaseChanged(noticeType, obj);
        switch (noticeType)
        {
            case EventBus.EventKind.Code76:
                _canAdd = true;
                break;

            case EventBus.EventKind.Code77:
                _canAdd = false;
                break;
        }

    }

    public void AddSpacer()
    {
        GameObject obj = ResourceCache.GetInstance().SpawnPrefab("prefabs/mail/chat_Txt");
        obj.transform.SetParent(GetContentRoot());
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// data is optional. When it is null, every option click just plays a sound and closes the
    /// card, with no task handling.
    /// </summary>
    public void AddCard(DialogLine line, SaveData data = null)
    {
        GameObject obj = ResourceCache.GetInstance().SpawnPrefab("prefabs/mail/info");
        Text txtTitle = obj.transform.Find("InfoTxt").GetComponent<Text>();
        Text txtContentDesc = obj.transform.Find("InfoContent").GetComponent<Text>();
        Text txt_More = obj.transform.Find(StringDecoder.ost("TmV4dFhkeg==")).GetComponent<Text>();
        LineOwner type = line.owner;

        // The title color depends on the owner, and owners not listed keep the prefab's color.
        // Each channel is a byte value divided by 255, so 118/255 is about 0.463.
        switch (type)
        {
            case LineOwner.Player:
                {
                    txtTitle.color = new Color(118f / 255, 208f / 255, 248f / 255);

                }
                break;
            case LineOwner.System:
                {
                    txtTitle.color = new Color(106f / 255, 255f / 255, 187f / 255);
                }
                break;
            case LineOwner.Test:
                {
                    txtTitle.color = new Color(255f / 255, 211f / 255, 105f / 255);
                }
                break;
            case LineOwner.Guild:
                {
                    txtTitle.color = new Color(248f / 255, 137f / 255, 119f / 255);
                }
                break;
            case LineOwner.Whisper:
                {
                    txtTitle.color = new Color(211f / 255, 0f / 255, 48f / 255);
                }
                break;
            case LineOwner.IncomingWhisper:
                {
                    txtTitle.color = new Color(211f / 255, 0f / 255, 154f / 255);
                }
                break;
        }
        txtTitle.text = line.speaker;
        txtContentDesc.text =(line.content);

        // Shows line.level between two fixed decoded strings.
        txt_More.text = StringDecoder.ost("/LaI6ICX") + line.level + StringDecoder.ost("/6Sp");
        obj.transform.SetParent(GetContentRoot());
        // This runs after SetParent, so SetAsFirstSibling moves the new card to index 0, ahead of
        // the existing cards.
        if (_addToTop)
        {
            obj.transform.SetAsFirstSibling();
        }
        obj.transform.localScale = Vector3.one;

        // Exactly three options use the prebuilt row "bg_up", whose first three children must
        // carry Button components. Any other count, including zero, activates "bg_below" and
        // spawns one button per option.
        if (line.options.Length == 3)
        {
            Transform choiceRow = obj.transform.Find("bg_up");
            choiceRow.gameObject.SetActive(true);
            List<Button> buttons = new List<Button>();
            for (int i = 0; i < 3; i++)
            {
                Button btn = choiceRow.GetChild(i).GetComponent<Button>();
                buttons.Add(btn);
                int index = i;
                BindOption(obj, index, line, buttons, data);
            }
            return;
        }

        Transform optionRoot = obj.transform.Find("bg_below");
        optionRoot.gameObject.SetActive(true);
        List<Button> optionButtons = new List<Button>();
        for (int i = 0; i < line.options.Length; i++)
        {
            GameObject obj3 = ResourceCache.GetInstance().SpawnPrefab("prefabs/mail/mail_button1");
            int index = i;
            obj3.transform.SetParent(optionRoot);
            obj3.transform.localScale = Vector3.one;
            Button btn = obj3.GetComponent<Button>();
            optionButtons.Add(btn);
            // The list grows by one on each pass, so buttons[index] in BindOption is the button
            // just added.
            BindOption(obj, index, line, optionButtons, data);
        }
    }

    /// <summary>
    /// Labels and wires the button at buttons[index] for option index. The return value is the
    /// empty string on every path.
    /// </summary>
    string BindOption(GameObject cardObj, int index, DialogLine line, List<Button> buttons, SaveData data = null)
    {
        Button btn = buttons[index];
        Text txt_label = btn.GetComponentInChildren<Text>();
        string option = line.options[index];
        // Options that contain the marker must include at least one '_', because strList[1] is
        // read. The text before the first '_' picks red, orange or the default color, and the
        // second part becomes the label.
        if (option.Contains(StringDecoder.osu("Zg==")))
        {
            string[] strList = option.Split('_');
            txt_label.text = strList[1];
            string kind = strList[0];
            if (kind == StringDecoder.osu("WHRr"))
            {
                txt_label.color = Color.red;
            }
            else if (kind == StringDecoder.osu("V3Rs"))
            {
                txt_label.color = new Color(1f, 0.4f, 0f, 1f);
            }
        }
        else
        {
            txt_label.text = option;
        }

        // The accept branch checks three things in order: five active tasks, a task already held
        // with the same Id, and a task at the same location name. Each failed check shows a dialog
        // and returns, leaving the card open.
        btn.onClick.AddListener(delegate
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.osq("wXV0dG9u"), null);
            if (data != null)
            {
                string choice = line.options[index];
                if (choice == StringDecoder.osq("RY6l5Lu75Yqh"))
                {
                    // This is an equality test, so it blocks only at exactly five active tasks.
                    if (TaskManager.Instance().ActiveTasks().Count == 5)
                    {
                        Game.Dialog.ShowDialog("任務數量已達上限", true);
                        return;
                    }
                    if (TaskManager.Instance().HasTaskOrAuto(data.Id))
                    {
                        Game.Dialog.ShowDialog("已經接受過這個任務", true);
                        return;
                    }
                    if (TaskManager.Instance().HasTaskNamed(data.LocationName))
                    {
                        Game.Dialog.ShowDialog("該地點已有任務", true);
                        return;
                    }
                    TaskManager.Instance().AddTask(data);
                    Game.Dialog.ShowDialog("已接受任務：" + data.Id, true);
                    // The accepted line is removed from its effect's item list before the close
                    // tween starts, just as in the other removing branch.
                    line.effect.GetItems().Remove(line);
                }
                else if (choice == StringDecoder.osq("RYuS57ud"))
                {
                    line.effect.GetItems().Remove(line);
                }
                else if (choice == "查看")
                {
                    Game.Dialog.ShowDialog(data.JoinFlags(), true);
                    return;
                }
            }
            // Each path that gets this far shrinks the card to zero over 0.3 s. Only on completion
            // is the card destroyed, _addToTop set and the effect told that the line has closed.
            cardObj.transform.DOScale(Vector3.zero, 0.3f).onComplete = delegate
            {
                Destroy(cardObj);
                _addToTop = true;
                line.effect.OnLineClosed();
            };
        });
        return "";
    }

    /// <summary>
    /// Replaces any earlier callback stored in _backCall.
    /// </summary>
    public void SetCloseCallback(CloseCallback callback)
    {
        _backCall = callback;
    }
}
