/*
 * Shows the device identifier, copies it to the clipboard and redeems typed keys for coins. Redeem
 * first tries TextCipher.Decrypt and, if that throws, unwraps the input twice with
 * SaveManager.Decrypt before passing it to the RsaCipher. The decrypted text must contain a
 * marker, and everything after its first underscore must equal this device's identifier. The raw
 * input must also not have been used before. The amount is read from character 5 up to that
 * underscore. Amounts with a three-character prefix are tracked through SaveManager2's
 * unlocked-item list; plain amounts go through ValidateLevel and the seen-item list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LegacyRedeemPanel : PanelBase
{
    public UnityEngine.UI.Button copyDeviceIdButton;
    public UnityEngine.UI.Button redeemButton;
    public UnityEngine.UI.Button closeButton;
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
        // The cipher is created only in Start, so Redeem relies on Start having run.
        this.cipher = new RsaCipher(context.BuildNameList());
        this.deviceId = SystemInfo.deviceUniqueIdentifier;
        this.deviceIdText.text = "版本号:" + this.deviceId;
        this.copyDeviceIdButton.onClick.AddListener(new UnityAction(this.CopyDeviceId));
        this.closeButton.onClick.AddListener(new UnityAction(this.Close));
        this.redeemButton.onClick.AddListener(new UnityAction(this.Redeem));
    }

    /// <summary>
    /// Calls the base handling first, then dispatches Code47 for every tap on the panel.
    /// </summary>
    public override void OnTap(TouchPointInfo t)
    {
        base.OnTap(t);
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code47, null);
    }

    public static void ValidateLevel(GameScreen a, int b, bool c = false)
    {
        // The && chain short-circuits, so each later string is decoded and parsed only while the
        // earlier comparisons hold.
        bool flag = b < int.Parse(StringDecoder.oxz("vTQ4")) && b < int.Parse(StringDecoder.oxz("uDI4")) && b < int.Parse(StringDecoder.oxz("uTAw")) && b < int.Parse(StringDecoder.oxz("ujAw")) && b < int.Parse(StringDecoder.oxz("vjA="));
        if (flag)
        {
            int.Parse(StringDecoder.oxz("ujA="));
        }
    }

    private void CopyDeviceId()
    {
        // TextEditor.SelectAll and Copy place the content on the system clipboard.
        this.textEditor.content = new GUIContent(this.deviceId);
        this.textEditor.SelectAll();
        this.textEditor.Copy();
        this.context.Dialog.ShowDialog("复制成功！",  true);
    }

    private void Close()
    {
        // Deactivates the panel instead of destroying it, so Start does not run again on reopen
        // and the listeners stay attached.
        base.gameObject.SetActive(false);
    }

    private void Redeem()
    {
        bool flag = this.codeInput.text == null || this.codeInput.text.Length == 0;
        if (flag)
        {
            this.context.Dialog.ShowDialog("请输入密钥!",  true);
        }
        else
        {
            string text = null;
            // A separate flag is needed because text is null both before the first attempt and
            // after a failed one.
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
                    // This fallback runs only after TextCipher fails. Any exception from the three
                    // decryptions shows the invalid-key dialog and stops the redemption.
                    text = this.cipher.Decrypt(SaveManager.Decrypt(SaveManager.Decrypt(this.codeInput.text)));
                }
                catch (Exception)
                {
                    this.context.Dialog.ShowDialog("无效密钥!",  true);
                    return;
                }
            }
            bool flag3 = !text.Contains(StringDecoder.oyb("5g=="));
            if (flag3)
            {
                this.context.Dialog.ShowDialog("无效密钥!",  true);
            }
            else
            {
                // If the text has no underscore, IndexOf returns -1, so Substring(0) compares the
                // whole text with the device identifier.
                bool flag4 = text.Substring(text.IndexOf('_') + 1) != this.deviceId;
                if (flag4)
                {
                    this.context.Dialog.ShowDialog("无效密钥!",  true);
                }
                else
                {
                    // Used keys are recorded and looked up by the raw input text, not by the
                    // decrypted text.
                    bool flag5 = SaveManager2.GetInstance().HasSeenItem(this.codeInput.text);
                    if (flag5)
                    {
                        this.context.Dialog.ShowDialog("你已经使用过该密钥!!",  true);
                    }
                    else
                    {
                        // Sets this PlayerPrefs flag to 1 the first time any key passes the checks
                        // above; later passes leave it unchanged.
                        bool flag6 = PlayerPrefs.GetInt(StringDecoder.oyb("yWo="), 0) == 0;
                        if (flag6)
                        {
                            PlayerPrefs.SetInt(StringDecoder.oyb("yWo="), 1);
                        }
                        // Takes the characters between index 5 and the first underscore; with an
                        // underscore at index 8, this is the three characters at indices 5 to 7.
                        // An underscore before index 5 makes the length negative and Substring
                        // throws, which is not caught here.
                        string text2 = text.Substring(5, text.IndexOf('_') - 5);
                        bool flag7 = text2.StartsWith(StringDecoder.oyb("gDk2"));
                        if (flag7)
                        {
                            // This branch records the key only through AddUnlockedItem, so
                            // HasUnlockedItem is what stops a repeat, not HasSeenItem.
                            bool flag8 = SaveManager2.GetInstance().HasUnlockedItem(this.codeInput.text);
                            if (flag8)
                            {
                                this.context.Dialog.ShowDialog("已经添加过该VIP天数!",  true);
                            }
                            else
                            {
                                // Drops the three prefix characters; any non-digit in the rest
                                // makes int.Parse throw.
                                int num = int.Parse(text2.Substring(3));
                                SaveManager2.GetInstance().AddCoins(num);
                                this.context.Dialog.ShowDialog(string.Concat(new object[]
                                {
                                    StringDecoder.oyb("UY635b6X"),
                                    num,
                                    StringDecoder.oyb("XIWD5a6d")
                                }),  true);
                                SaveManager2.GetInstance().AddUnlockedItem(this.codeInput.text);
                            }
                        }
                        else
                        {
                            // The whole payload must parse as an int. Coins are added and
                            // ValidateLevel runs before the key is stored as seen.
                            int num2 = int.Parse(text2);
                            SaveManager2.GetInstance().AddCoins(num2);
                            this.context.Dialog.ShowDialog(string.Concat(new object[]
                            {
                                StringDecoder.oyb("UY635b6X"),
                                num2,
                                StringDecoder.oyb("XIWD5a6d")
                            }),  true);
                            LegacyRedeemPanel.ValidateLevel(this.context, num2);
                            SaveManager2.GetInstance().AddSeenItem(this.codeInput.text);
                        }
                    }
                }
            }
        }
    }
}
