/*
 * Lets the player redeem a typed code bound to this device for coins. Start shows the device's
 * unique identifier and wires the two buttons. The copy button puts that identifier on the
 * clipboard. The confirm button decrypts the input with TextCipher, falling back to the RsaCipher
 * built from game.GetNameHashSum(), and checks the plaintext against a marker and the device
 * identifier. Each accepted code is recorded in SaveManager2 by its raw input text, and that
 * record is checked before any payout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeviceCodePanel : PanelBase
{
    public Button CopyButton, ConfirmButton;
    public InputField CodeInput;
    public Text IdLabel;
    /// <summary>
    /// This TextEditor is never shown; it only serves as a clipboard helper (set its content,
    /// select all, copy).
    /// </summary>
    private TextEditor teTemp;
    private string idTips;

    private RsaCipher tools;
    private List<string> cardys = null;

    void Start()
    {
        teTemp = new TextEditor();
        tools = new RsaCipher(game.GetNameHashSum());
        idTips = SystemInfo.deviceUniqueIdentifier;
        IdLabel.text = StringDecoder.owp(string.Empty) + idTips;
        ConfirmButton.onClick.AddListener(OnClickOk);
        CopyButton.onClick.AddListener(OnClickCopy);
    }

    private void OnClickCopy()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.owq("SHV0dG9u"), null);

        teTemp.content = new GUIContent(idTips);
        teTemp.SelectAll();
        teTemp.Copy();
        game.DialogPanel.ShowDialog(StringDecoder.owq(""), true);
    }

    private void OnClickOk()
    {
        if (CodeInput.text == null || CodeInput.text.Length == 0)
        {
            game.DialogPanel.ShowDialog(StringDecoder.owr(""), true);
            return;
        }

        string str = null;
        // success only records whether the first decryptor returned. An exception from TextCipher
        // leaves it false and passes the input to the RSA path, and only a failure there ends with
        // an error dialog.
        bool success = false;
        try
        {
            str = TextCipher.Decrypt(CodeInput.text);
            success = true;
        }
        catch (System.Exception e)
        {
        }
        if (!success)
        {
            try
            {
                str = tools.Decrypt(CodeInput.text);
            }
            catch (System.Exception e)
            {
                game.DialogPanel.ShowDialog(StringDecoder.owr(""), true);
                return;
            }
        }

        if (!str.Contains(StringDecoder.owr("GQ==")))
        {
            game.DialogPanel.ShowDialog(StringDecoder.owr(""), true);
            return;
        }
        else
        {
            // The text after the first underscore must equal this device's identifier, so a code
            // made for one device is rejected on another.
            if(str.Substring(str.IndexOf('_')+1) != idTips)
            {
                game.DialogPanel.ShowDialog(StringDecoder.owr(""), true);
                return;
            }
            // This check runs on the raw input before the payout branch, so a code already
            // recorded as seen is refused whichever kind it is.
            if (SaveManager2.GetInstance().HasSeenItem(CodeInput.text))
            { //使用过
                game.DialogPanel.ShowDialog(StringDecoder.owr("rqej5Yaz56CB5bey55So"), true);
                return;
            }
            else
            {
                if (PlayerPrefs.GetInt(StringDecoder.owr("Nmo="), 0) == 0)
                {
                    PlayerPrefs.SetInt(StringDecoder.owr("Nmo="), 1);
                }
                // The amount field runs from index 5 up to the first underscore; for a plaintext
                // shaped like ABCDE500_id, kj is 500.
                string kj = str.Substring(5, str.IndexOf('_') - 5);
                if (kj.StartsWith(StringDecoder.owr("fzk2")))
                {
                    if (SaveManager2.GetInstance().HasUnlockedItem(CodeInput.text))
                    { //使用过
                        game.DialogPanel.ShowDialog(StringDecoder.owr("rqej5Yaz56CB5bey55So"), true);
                        return;
                    }
                    // For prefixed codes, the first three characters of kj are the prefix and the
                    // rest is the coin count. These codes are recorded in the unlocked list rather
                    // than the seen list.
                    int num = int.Parse(kj.Substring(3));
                    SaveManager2.GetInstance().AddCoins(num);
                    game.DialogPanel.ShowDialog(StringDecoder.owr("ro635b6X")+ num + StringDecoder.owr("o66d55+z"), true);
                    SaveManager2.GetInstance().AddUnlockedItem(CodeInput.text);
                    return;
                }else
                {
                    // Unprefixed codes use the whole field as the amount, also pass it to
                    // RedeemCodePanel.GrantMilestoneReward, and are recorded as seen.
                    int num = int.Parse(kj);
                    SaveManager2.GetInstance().AddCoins(num);
                    game.DialogPanel.ShowDialog(StringDecoder.owr("ro635b6X") + num + StringDecoder.owr("o66d55+z"), true);
                    RedeemCodePanel.GrantMilestoneReward(game, num, false);
                    SaveManager2.GetInstance().AddSeenItem(CodeInput.text);
                }
            }
        }
    }
}
