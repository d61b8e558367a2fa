/*
 * Redeems typed codes and copies either a version label or the device identifier to the clipboard.
 * One hard-coded literal code grants, once, a randomly named gear item placed in the current
 * team's backpack. Any other input is decrypted, trying TextCipher first and then the RsaCipher.
 * The text after the first underscore then selects a path. A fixed suffix marks a shared code
 * tracked in the owned-item list. Otherwise the suffix must equal this device's identifier and the
 * code goes through the seen-item or unlocked-item lists. Plain device-bound amounts also pass
 * through GrantMilestoneReward, which records one milestone item id for the first threshold the
 * amount reaches and dispatches Code46.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class RedeemCodePanel : PanelBase
{
    public UnityEngine.UI.Button copyHintButton;
    public UnityEngine.UI.Button copyDeviceIdButton;
    public UnityEngine.UI.Button redeemButton;
    public UnityEngine.UI.Button closeButton;
    public UnityEngine.UI.Button firstOptionButton;
    public UnityEngine.UI.Button secondOptionButton;
    public UnityEngine.UI.InputField codeInput;
    public UnityEngine.UI.Text deviceIdText;
    private UnityEngine.TextEditor textEditor;
    private string deviceId;
    private RsaCipher cipher;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private List<string> cachedCodes;

    private void Start()
    {
        this.textEditor = new UnityEngine.TextEditor();
        // Created only in Start from the game's name hash sum, so Redeem relies on Start having
        // run.
        this.cipher = new RsaCipher(game.GetNameHashSum());
        this.deviceId = SystemInfo.deviceUniqueIdentifier;
        this.deviceIdText.text = "" + this.deviceId;
        this.copyHintButton.onClick.AddListener(new UnityAction(this.CopyVersion));
        this.copyDeviceIdButton.onClick.AddListener(new UnityAction(this.CopyDeviceId));
        // The two option buttons only play audio cues; they change no state.
        this.firstOptionButton.onClick.AddListener(delegate()
        {
            NativeAudio.GetInstance().PlayCue("age", null);
        });
        this.secondOptionButton.onClick.AddListener(delegate()
        {
            NativeAudio.GetInstance().PlayCue("button", null);
        });
        this.redeemButton.onClick.AddListener(new UnityAction(this.Redeem));
    }

    /// <summary>
    /// Calls the base tap handling, then dispatches Code47.
    /// </summary>
    public override void OnTap(TouchPointInfo t)
    {
        base.OnTap(t);
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code47, null);
    }

    public static void GrantMilestoneReward(MainScreen a, int b, bool c = false)
    {
        // The thresholds are checked in a single else-if chain, so only the first one b reaches
        // records its item id, from 7 down to 0. An amount below every threshold records nothing
        // and dispatches nothing.
        bool flag = b >= int.Parse(StringDecoder.oxs("yDAwMDAwMA=="));
        if (flag)
        {
            // Each id is added only if absent, so repeated grants do not duplicate it in ItemIds,
            // and SaveItemIds runs only when the list changed.
            bool flag2 = !SaveManager2.GetInstance().ItemIds.Contains(7);
            if (flag2)
            {
                SaveManager2.GetInstance().ItemIds.Add(7);
                SaveManager2.GetInstance().SaveItemIds();
            }
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
            // Only this first tier calls GrantBonusUnit, passing c through.
            SaveManager2.GetInstance().GrantBonusUnit(c);
        }
        else
        {
            bool flag3 = b >= int.Parse(StringDecoder.oxs("zTAwMDAw"));
            if (flag3)
            {
                bool flag4 = !SaveManager2.GetInstance().ItemIds.Contains(6);
                if (flag4)
                {
                    SaveManager2.GetInstance().ItemIds.Add(6);
                    SaveManager2.GetInstance().SaveItemIds();
                }
                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
            }
            else
            {
                bool flag5 = b >= int.Parse(StringDecoder.oxs("yDUwMDAw"));
                if (flag5)
                {
                    bool flag6 = !SaveManager2.GetInstance().ItemIds.Contains(5);
                    if (flag6)
                    {
                        SaveManager2.GetInstance().ItemIds.Add(5);
                        SaveManager2.GetInstance().SaveItemIds();
                    }
                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                }
                else
                {
                    bool flag7 = b >= int.Parse(StringDecoder.oxs("zDAwMDA="));
                    if (flag7)
                    {
                        bool flag8 = !SaveManager2.GetInstance().ItemIds.Contains(4);
                        if (flag8)
                        {
                            SaveManager2.GetInstance().ItemIds.Add(4);
                            SaveManager2.GetInstance().SaveItemIds();
                        }
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                    }
                    else
                    {
                        bool flag9 = b >= int.Parse(StringDecoder.oxs("yjAwMDA="));
                        if (flag9)
                        {
                            bool flag10 = !SaveManager2.GetInstance().ItemIds.Contains(3);
                            if (flag10)
                            {
                                SaveManager2.GetInstance().ItemIds.Add(3);
                                SaveManager2.GetInstance().SaveItemIds();
                            }
                            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                        }
                        else
                        {
                            bool flag11 = b >= int.Parse(StringDecoder.oxs("yDYwMDA="));
                            if (flag11)
                            {
                                bool flag12 = !SaveManager2.GetInstance().ItemIds.Contains(2);
                                if (flag12)
                                {
                                    SaveManager2.GetInstance().ItemIds.Add(2);
                                    SaveManager2.GetInstance().SaveItemIds();
                                }
                                EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                            }
                            else
                            {
                                bool flag13 = b >= int.Parse(StringDecoder.oxs("zjAwMA=="));
                                if (flag13)
                                {
                                    bool flag14 = !SaveManager2.GetInstance().ItemIds.Contains(1);
                                    if (flag14)
                                    {
                                        SaveManager2.GetInstance().ItemIds.Add(1);
                                        SaveManager2.GetInstance().SaveItemIds();
                                    }
                                    EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                                }
                                else
                                {
                                    bool flag15 = b >= int.Parse(StringDecoder.oxs("yzAwMA=="));
                                    if (flag15)
                                    {
                                        bool flag16 = !SaveManager2.GetInstance().ItemIds.Contains(0);
                                        if (flag16)
                                        {
                                            SaveManager2.GetInstance().ItemIds.Add(0);
                                            SaveManager2.GetInstance().SaveItemIds();
                                        }
                                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void CopyVersion()
    {
        // Copies the fixed version label through the same clipboard mechanism as CopyDeviceId.
        this.textEditor.content = new GUIContent("版本号：1-1780-1");
        this.textEditor.SelectAll();
        this.textEditor.Copy();
        this.game.DialogPanel.ShowDialog("复制成功!",  true);
    }

    private void CopyDeviceId()
    {
        this.textEditor.content = new GUIContent(this.deviceId);
        this.textEditor.SelectAll();
        this.textEditor.Copy();
        this.game.DialogPanel.ShowDialog("复制成功!",  true);
    }

    private void Redeem()
    {
        bool flag = this.codeInput.text == null || this.codeInput.text.Length == 0;
        if (flag)
        {
            this.game.DialogPanel.ShowDialog("输入密钥!",  true);
        }
        else
        {
            // An exact, case-sensitive match with the literal code skips decryption entirely.
            bool flag2 = this.codeInput.text == "yazyaa";
            if (flag2)
            {
                // The raw input equals the literal here, so this check and AddOwnedItem use the
                // same key and the grant happens only once per save.
                bool flag3 = !SaveManager2.GetInstance().HasOwnedItem(this.codeInput.text);
                if (flag3)
                {
                    SaveManager2.GetInstance().AddOwnedItem("yazyaa");
                    // The random label is used both to resolve the item and as its custom name.
                    string currrentUserName = LabelProvider.GetInstance().PickRandomLabel(true);
                    // The resolved item is cast to GearItem, which throws if it is another type,
                    // and OnDeath runs before the name is set and the item is registered.
                    ItemBase item = ResourceResolver.GetInstance().ResolveByTypes(currrentUserName, new ResourceResolver.SourceKind[0]);
                    ((GearItem)item).OnDeath();
                    item.CustomName = currrentUserName;
                    SaveManager2.GetInstance().RegisterItem(item);
                    // Stores one copy in the current team's backpack, then SaveAll persists the
                    // owned-item list and the new item together.
                    this.game.GetCurrentTeam().GetBackpack().Store(item, 1);
                    this.game.DialogPanel.ShowPrompt(null, StringDecoder.oxv("RI635b6X") + currrentUserName + StringDecoder.oxv("puW5tumaj+acuuino+mUgeaVsOmhueWxnuaApw=="), true);
                    SaveManager2.GetInstance().SaveAll();
                }
                else
                {
                    this.game.DialogPanel.ShowDialog("已解锁此功能!",  true);
                }
            }
            else
            {
                string text = null;
                // The flag separates a successful TextCipher result from a failure, since text is
                // null in both cases before this point.
                bool decrypted = false;
                try
                {
                    text = TextCipher.Decrypt(this.codeInput.text);
                    decrypted = true;
                }
                catch (Exception)
                {
                }
                if (!decrypted)
                {
                    try
                    {
                        // Unlike the legacy panel, the input goes to the RsaCipher without first
                        // being unwrapped by SaveManager.Decrypt.
                        text = this.cipher.Decrypt(this.codeInput.text);
                    }
                    catch (Exception)
                    {
                        this.game.DialogPanel.ShowDialog("密钥错误!",  true);
                        return;
                    }
                }
                bool flag5 = !text.Contains(StringDecoder.oxv("8w=="));
                if (flag5)
                {
                    this.game.DialogPanel.ShowDialog("密钥错误!",  true);
                }
                else
                {
                    // Codes whose suffix equals this fixed literal are not bound to a device and
                    // share the owned-item list with the literal code, keyed by the raw input.
                    bool flag6 = text.Substring(text.IndexOf('_') + 1) == StringDecoder.oxv("mDM5OQ==");
                    if (flag6)
                    {
                        bool flag7 = SaveManager2.GetInstance().HasOwnedItem(this.codeInput.text);
                        if (flag7)
                        {
                            this.game.DialogPanel.ShowDialog("该血量密钥已经使用过!",  true);
                        }
                        else
                        {
                            // The amount is the text between index 5 and the first underscore;
                            // non-digits or an underscore before index 5 throw, and neither case
                            // is caught.
                            int num = int.Parse(text.Substring(5, text.IndexOf('_') - 5));
                            SaveManager2.GetInstance().AddCoins(num);
                            this.game.DialogPanel.ShowDialog(string.Concat(new object[]
                            {
                                StringDecoder.oxv("RI635b6X"),
                                num,
                                StringDecoder.oxv("Sa6d55+z")
                            }),  true);
                            SaveManager2.GetInstance().AddOwnedItem(this.codeInput.text);
                        }
                    }
                    else
                    {
                        // If no underscore exists, IndexOf is -1 and the whole text must match the
                        // device identifier.
                        bool flag8 = text.Substring(text.IndexOf('_') + 1) != this.deviceId;
                        if (flag8)
                        {
                            this.game.DialogPanel.ShowDialog("密钥错误!",  true);
                        }
                        else
                        {
                            bool flag9 = SaveManager2.GetInstance().HasSeenItem(this.codeInput.text);
                            if (flag9)
                            {
                                this.game.DialogPanel.ShowDialog("你已经使用过该密钥!!",  true);
                            }
                            else
                            {
                                // Sets this PlayerPrefs flag to 1 on the first device-bound code
                                // that passes; later codes leave it unchanged.
                                bool flag10 = PlayerPrefs.GetInt(StringDecoder.oxv("3Go="), 0) == 0;
                                if (flag10)
                                {
                                    PlayerPrefs.SetInt(StringDecoder.oxv("3Go="), 1);
                                }
                                string text2 = text.Substring(5, text.IndexOf('_') - 5);
                                bool flag11 = text2.StartsWith(StringDecoder.oxv("lTk2"));
                                if (flag11)
                                {
                                    // Prefixed codes are tracked only through the unlocked-item
                                    // list, separate from the seen-item check above.
                                    bool flag12 = SaveManager2.GetInstance().HasUnlockedItem(this.codeInput.text);
                                    if (flag12)
                                    {
                                        this.game.DialogPanel.ShowDialog("已经添加过该VIP天数!",  true);
                                    }
                                    else
                                    {
                                        int num2 = int.Parse(text2.Substring(3));
                                        SaveManager2.GetInstance().AddCoins(num2);
                                        this.game.DialogPanel.ShowDialog(string.Concat(new object[]
                                        {
                                            StringDecoder.oxv("RI635b6X"),
                                            num2,
                                            StringDecoder.oxv("Sa6d55+z")
                                        }),  true);
                                        SaveManager2.GetInstance().AddUnlockedItem(this.codeInput.text);
                                    }
                                }
                                else
                                {
                                    // Coins are added and GrantMilestoneReward runs before the
                                    // code is stored as seen.
                                    int num3 = int.Parse(text2);
                                    SaveManager2.GetInstance().AddCoins(num3);
                                    this.game.DialogPanel.ShowDialog(string.Concat(new object[]
                                    {
                                        StringDecoder.oxv("RI635b6X"),
                                        num3,
                                        StringDecoder.oxv("Sa6d55+z")
                                    }),  true);
                                    RedeemCodePanel.GrantMilestoneReward(this.game, num3);
                                    SaveManager2.GetInstance().AddSeenItem(this.codeInput.text);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
