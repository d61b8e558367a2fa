/*
 * Runs the sign-in screen. After a three-second delay it either signs in automatically with a
 * device-derived account or, when AppConfig.IsNotificationsEnabled is set, restores saved
 * credentials and sends them. The Login and Register buttons and the notice panel buttons fill
 * account and password and start a request. Every request runs through the JsonData coroutine,
 * which sends failures back to one of three Submit methods. Each Submit method resends once and
 * then shows the error; its flag (isRemind, isLogin or isReset) is cleared by the matching Retry
 * method. A 200 reply either closes the registration panel and signs in, or checks the build
 * version, stores session data and opens UpdatePanel.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LoginScreen : MonoBehaviour
{

    public Button RegisterButton;

    public Button OpenPanelButton;

    public Button LoginButton;

    public Button ClosePanelButton;

    public InputField UsernameInput, RegisterUsernameInput, PasswordInput, RegisterPasswordInput, ConfirmPasswordInput;

    public GameObject NoticePanel;

    public GameScreen MainUi;

    public SaveSlotPanel UpdatePanel;

    public GameObject LoadingOverlay;

    /// <summary>
    /// True when password already holds the MD5 value restored from SavedCredentials, so requests
    /// and saving use it as is instead of hashing it again.
    /// </summary>
    bool passwordHashed = false;

    string account;

    string password;

    TextEditor te;

    /// <summary>
    /// Set after an error-triggered resend in SubmitRegister, so a second failure shows the error
    /// instead of resending; RetryRegister clears it.
    /// </summary>
    bool isLogin = false;

    /// <summary>
    /// Same one-resend guard as isLogin, for SubmitLogin and RetryLogin.
    /// </summary>
    bool isRemind = false;

    /// <summary>
    /// Same one-resend guard, for SubmitPasswordReset and RetryPasswordReset.
    /// </summary>
    bool isReset = false;

    void Start()
    {
        string xxx = NativeAudio.GetInstance().getImageUrl();
        // The flag is true only when the native value equals one of three decoded strings. It
        // chooses saved-credential sign-in over device sign-in here, in JsonData's error routing
        // and in credential saving.
        AppConfig.IsNotificationsEnabled = xxx == StringDecoder.pan("X3VzZERhdGE=") || xxx == StringDecoder.pan("X3VzZURhdGE=") || xxx == StringDecoder.pan("GW9uZQ==");
        te = new TextEditor();

        RegisterButton.onClick.AddListener(this.Register);
        OpenPanelButton.onClick.AddListener(this.NoticeRegister);
        LoginButton.onClick.AddListener(this.Login);
        ClosePanelButton.onClick.AddListener(this.CloseNotice);

        StartCoroutine(CheckIPDelay());
    }

    IEnumerator CheckIPDelay()
    {
        // Nothing is sent until three seconds after Start.
        yield return new WaitForSeconds(3f);
        if (AppConfig.IsNotificationsEnabled)
        {
            // In the flag path the overlay is hidden so the inputs can be used. If no credentials
            // are saved, nothing is sent and the screen waits for Login.
            LoadingOverlay.SetActive(false);
            if (SavedCredentials.LoadPassword() != null && SavedCredentials.LoadPassword().Length > 0)
            {
                MainUi.Dialog.ShowSilent("化_危_讷_货_会");
                // JsonData stores the account through SavePassword and the hashed password through
                // SaveAccount, so the loads read them back in the same crossed order.
                account = SavedCredentials.LoadPassword();
                password = SavedCredentials.LoadAccount();
                UsernameInput.text = account;
                // The stored password is already an MD5 hash; setting this stops RetryRegister
                // from hashing it a second time.
                passwordHashed = true;
                RetryRegister();
            }
        }
        else
        {
            // Device path: the account is the MD5 hex of the device identifier joined to a native
            // string, so one device gives the same account on each run. The password argument is a
            // hash of a fixed decoded value, not user input.
            account = GameUtils.Md5Hex(SystemInfo.deviceUniqueIdentifier + NativeAudio.GetInstance().GetNativeText2());
            RetryLogin();
        }
    }

    public void SubmitLogin(string name)
    {
        // Error handler for the device path. The first failure resends once and sets isRemind;
        // later failures only show the error text until RetryLogin clears the flag.
        if (isRemind == false)
        {
            StartCoroutine(JsonData(string.Format(StringDecoder.pao("NHwzeA4FSAI6PVw0VgtqAnF0AXIEIAI7MD8NCFkFc3sJNg80Gy08ey48aREPKCQkOnw/bkZ/VUp7ECI1AXQZBzVsDVg1ezIVLCA/eQ94UH4kEn5YUW8dXzRfTC8Ycz0YWiERay8AKjV9JDVDXwkvMEc5I1RA"),
              account,
              GameUtils.Md5Hash(StringDecoder.pao("LTVjdjI2OQ==")),
              GameUtils.Md5Hash(account + StringDecoder.pao("OyT9AR95N3r4Ena+ERQ8HV==")),
              StringDecoder.pao("ZC4wLjAuMQ=="),
              PlayerPrefs.GetString(StringDecoder.pao("OyQ1OX47W308PgE4GzUjfzk9UiIaPjIyPWAJHAgcYjkBZzdVJn4yEQ=="), ""), NativeAudio.GetInstance().getImageUrl())));
            isRemind = true;
        }
        else
        {
            MainUi.Dialog.ShowSilent(name);
        }
    }

    public void RetryLogin()
    {
        // Clearing the flag lets the next failure get one automatic resend again.
        isRemind = false;
        StartCoroutine(JsonData(string.Format(StringDecoder.pap("FjRgfjMgMiQ2fxZ0VUBmdwk/IBQ4djMVSQ=="),
            account, GameUtils.Md5Hash(StringDecoder.pap("HTVjdjI2OQ==")), GameUtils.Md5Hash(account + StringDecoder.pap("OyT9AR95N3r4Ena+ERQ8HV==")), StringDecoder.pap("VC4wLjAuMQ=="),
            PlayerPrefs.GetString(StringDecoder.pap("OyQ1OX47W308PgE4GzUjfzk9UiIaPjIyPWAJHAgcYjkBZzdVJn4yEQ=="), ""), NativeAudio.GetInstance().getImageUrl())));
    }

    public void SubmitRegister(string name)
    {
        // For one specific account value, a stored preference is removed before sending.
        if (account == StringDecoder.paq("Z3Vlc3Q="))
        {
            PlayerPrefs.DeleteKey(StringDecoder.paq("tFDptugvAXQJUT48Gis7WjQ0Tj0BOzEhfTA+cktPTCQjOmcFLT17IT95NE9SICdVUj95NyEPfQRDACEtbSY2VTlTS3oBFQ=="));
        }
        // Error handler for the saved-credential path, with the same one-resend rule. The password
        // argument is the MD5 of the typed password, or the stored value as is when passwordHashed
        // is set.
        if (isLogin == false)
        {
            StartCoroutine(JsonData(string.Format(StringDecoder.paq("NHwzeA4FSAI6PVw0VgtqAnF0AXIEIAI7MD8NCFkFc3sJNg80Gy08ey48aREPKCQkOnw/bkZ/VUp7ECI1AXQZBzVsDVg1ezIVLCA/eQ94UH4kEn5YUW8dXzRfTC8Ycz0YWiERazQULCd9NAkkcWkyATcjQmkjIBAONzEEfypVdqSX8o2UxIqN/oyXr/OQnoXqw6fHoqfp0KDYifrpgqrXqZzlp6ezm7qlr6LXlqrRlas8XyRPaRcJGV8YQwItKgQ3"),
            account, passwordHashed ? password : GameUtils.Md5Hash(password), GameUtils.Md5Hash(account + StringDecoder.paq("OyT9AR95N3r4Ena+ERQ8HV==")),
            StringDecoder.paq("ZG9vclVzZXI="), PlayerPrefs.GetString(StringDecoder.paq("OyQ1OX47W308PgE4GzUjfzk9UiIaPjIyPWAJHAgcYjkBZzdVJn4yEQ=="), ""), NativeAudio.GetInstance().getImageUrl())));
            isLogin = true;
        }
        else
        {
            MainUi.Dialog.ShowSilent(name);
        }
    }

    public void RetryRegister()
    {
        if (account == StringDecoder.par("Z3Vlc3Q="))
        {
            PlayerPrefs.DeleteKey(StringDecoder.par("tFDptugvAXQJUT48Gis7WjQ0Tj0BOzEhfTA+cktPTCQjOmcFLT17IT95NE9SICdVUj95NyEPfQRDACEtbSY2VTlTS3oBFQ=="));
        }
        // Every login from Login, CheckIPDelay and a successful registration goes through here.
        // Resetting isLogin gives the next failure one resend.
        isLogin = false;
        StartCoroutine(JsonData(string.Format(StringDecoder.par("NHwzeA4FSAI6PVw0VgtqAnF0AXIEIAI7MD8NCFkFc3sJNg80Gy08ey48aREPKCQkOnw/bkZ/VUp7ECI1AXQZBzVsDVg1ezIVLCA/eQ94UH4kEn5YUW8dXzRfTC8Ycz0YWiERazQULCd9NAkkcWkyATcjQmkjIBAONzEEfypVdqSX8o2UxIqN/oyXr/OQnoXqw6fHoqfp0KDYifrpgqrXqZzlp6ezm7qlr6LXlqrRlas8XyRPaRcJGV8YQwItKgQ3"),
            account, passwordHashed ? password : GameUtils.Md5Hash(password), GameUtils.Md5Hash(account + StringDecoder.par("OyT9AR95N3r4Ena+ERQ8HV==")),
            StringDecoder.par("ZG9vclVzZXI="), PlayerPrefs.GetString(StringDecoder.par("OyQ1OX47W308PgE4GzUjfzk9UiIaPjIyPWAJHAgcYjkBZzdVJn4yEQ=="), ""), NativeAudio.GetInstance().getImageUrl())));
    }

    public void SubmitPasswordReset(string name)
    {
        // Error handler used while NoticePanel is open, with the same one-resend rule through
        // isReset. The error is shown with ShowDialog rather than ShowSilent.
        if (isReset == false)
        {
            StartCoroutine(JsonData(string.Format(StringDecoder.pas("NHwzeA4FSAI6PVw0VgtqAnF0AXIEIAI7MD8NCFkFc3sJNg80Gy08ey48aREPKCQkOnw/bkZ/VUp7ECI1AXQZBzVsDVg1ezIVLCA/eQ94UH4kEn5YUW8dXzRfTC8Ycz0YWiERay8AKjV9JDVDXwkvMEc5I1RA=="),
            account, GameUtils.Md5Hash(password), GameUtils.Md5Hash(account + StringDecoder.pas("")), NativeAudio.GetInstance().GetNativeText1())));
            isReset = true;
        }
        else
        {
            MainUi.Dialog.ShowDialog(name, true);
        }
    }

    public void RetryPasswordReset()
    {
        // Called by Register after its checks pass. The password is always hashed here, since
        // registration input is never stored hashed.
        isReset = false;
        StartCoroutine(JsonData(string.Format(StringDecoder.pat("NHwzeA4FSAI6PVw0VgtqAnF0AXIEIAI7MD8NCFkFc3sJNg80Gy08ey48aREPKCQkOnw/bkZ/VUp7ECI1AXQZBzVsDVg1ezIVLCA/eQ94UH4kEn5YUW8dXzRfTC8Ycz0YWiERazQULCd9NAkkcWkyATcjQmkjIBAONzEEfypVdqSX8o2UxIqN/oyXr/OQnoXqw6fHoqfp0KDYifrpgqrXqZzlp6ezm7qlr6LXlqrRlas8XyRPaRcJGV8YQwItKgQ3"),
            account, GameUtils.Md5Hash(password), GameUtils.Md5Hash(account + StringDecoder.pat("")), NativeAudio.GetInstance().GetNativeText1())));
    }

    IEnumerator JsonData(string url)
    {
        // A silent dialog covers the request and is hidden on both outcomes before the reply is
        // handled.
        MainUi.Dialog.ShowSilent(StringDecoder.pam("1mUWgqqMLr"));
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            MainUi.Dialog.HideDialog(false);
            // Routing order matters: an open NoticePanel means a registration was sent, so it is
            // checked before the flag. A handler that resends starts this coroutine again.
            if (NoticePanel.activeSelf)
            {
                SubmitPasswordReset(www.error);
            }
            else if (AppConfig.IsNotificationsEnabled)
            {
                SubmitRegister(www.error);
            }
            else
            {
                SubmitLogin(www.error);
            }
        }
        else
        {
            MainUi.Dialog.HideDialog(false);
            JsonData jsonData = JsonMapper.ToObject(www.text);
            // The reply must hold a numeric status field. Any value other than 200 shows the
            // server's message field.
            if (int.Parse(jsonData[StringDecoder.pam("429kZQ==")].ToString()) == 200)
            {
                if (NoticePanel.activeSelf)
                {
                    // A registration succeeded, so the panel closes. The same account and
                    // password, still plain text, are then sent as a login through RetryRegister.
                    MainUi.Dialog.ShowDialog(StringDecoder.pam("ZrOo5YaM5oiQ5Yqf"), true);
                    NoticePanel.SetActive(false);
                    passwordHashed = false;
                    RetryRegister();
                }
                else
                {
                    // The server version and the local AppConfig.BuildTag must both contain an '_'
                    // and start with a whole number, or the indexing and int.Parse below throw.
                    string androidVersion = jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("3YbkqqqMLr")][StringDecoder.pam("3Iv8qqqMLr")].ToString();
                    string[] lastVersion = AppConfig.BuildTag.Split('_');
                    string[] currentVersion = androidVersion.Split('_');
                    if (currentVersion[1] == StringDecoder.pam("5g=="))
                    {
                        // When part 1 matches, up to six save files are removed from the save
                        // directory. Each name is the MD5 hex of the reply's name field, a fixed
                        // suffix and a slot number from 1 to 6; files that do not exist are
                        // skipped.
                        for (int i = 0; i < 6; i++)
                        {
                            FileInfo file = new FileInfo(string.Concat(SaveManager.GetInstance().GetSaveDirectory(), StringDecoder.pam("ry8="), GameUtils.Md5Hex(jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("7mFtZQ==")].ToString() + StringDecoder.pam("r1hYREhf") + (i + 1))));
                            if (file.Exists)
                            {
                                file.Delete();
                            }
                        }
                    }

                    // A newer leading number on the server blocks entry. For server "3_x" and
                    // local "2_y", 3 > 2, so only a notice shows and the login screen stays; an
                    // equal or lower number continues.
                    if (int.Parse(currentVersion[0]) > int.Parse(lastVersion[0]))
                    {
                        MainUi.Dialog.ShowSilent(StringDecoder.pam("2I3gqqqMLr"));
                    }
                    else
                    {
                        gameObject.SetActive(false);
                        MainUi.Locale = jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("7mFtZQ==")].ToString();
                        MainUi.AuthToken = jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("3Iv8qqqMLr")].ToString();
                        // The extra field is read only when present, so a reply without it leaves
                        // MainUi.Channel unchanged.
                        if (jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("8GxheWVySW5mbw==")] != null)
                        {
                            MainUi.Channel = jsonData[StringDecoder.pam("1N3kqqqMLr")][StringDecoder.pam("8GxheWVySW5mbw==")].ToString();
                        }

                        if (AppConfig.IsNotificationsEnabled)
                        {
                            // Credentials are saved only in the flag path, with the password
                            // already hashed, so the next automatic sign-in can send it without
                            // hashing again.
                            SavedCredentials.SavePassword(account);
                            SavedCredentials.SaveAccount(passwordHashed ? password : GameUtils.Md5Hash(password));
                        }
                        // This fixed child path under LoadingIndicator must exist exactly as named
                        // for the label to be found.
                        GameObject obj = MainUi.LoadingIndicator.transform.Find("Panel").Find("btn_home").Find("home").Find(StringDecoder.pam("w29udGVudA==")).Find(StringDecoder.pam("1GV4dA==")).gameObject;
                        obj.GetComponent<Text>().text = StringDecoder.pam("72piaw==");
                        UpdatePanel.gameObject.SetActive(true);
                    }
                }

            }
            else
            {
                MainUi.Dialog.ShowDialog(jsonData[StringDecoder.pam("7XNn")].ToString(), true);
            }
        }
    }

    void Update()
    {

    }

    void Login()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.pau("wXV0dG9u"), null);
        // Both fields must be non-empty. passwordHashed is cleared so the typed password is hashed
        // before it is sent.
        if (UsernameInput.text == null || UsernameInput.text.Length == 0)
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pau("ZbGc5qGf6LiR5Yqo55m75b2V"), true);
        }
        else if (PasswordInput.text == null || PasswordInput.text.Length == 0)
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pau(""), true);
        }
        else
        {
            passwordHashed = false;
            account = UsernameInput.text;
            password = PasswordInput.text;
            RetryRegister();
        }
    }

    void Register()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.pav("a1x0dG9u"), null);
        // Checks run in order and stop at the first failure: username of at least six characters,
        // password of at least six, matching confirmation, and a confirmation that differs from
        // one disallowed decoded value.
        if (RegisterUsernameInput.text == null || RegisterUsernameInput.text.Length < 6)
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pav("NpSo5oi35ZCN6Iez5bCRNuS4quWtl+espg=="), true);
        }
        else if (RegisterPasswordInput.text == null || RegisterPasswordInput.text.Length < 6)
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pav("NK+G56CB6Iez5bCRNuS4quWtl+espg=="), true);
        }
        else if (ConfirmPasswordInput.text != RegisterPasswordInput.text)
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pav("M/6p5oiX56CB5LiN6LaK78Ow"), true);
        }
        else if (ConfirmPasswordInput.text == StringDecoder.pav("4DIzNDU2"))
        {
            MainUi.Dialog.ShowDialog(StringDecoder.pav("f7ae5O2S5LiN6IO96YKA6K+3"), true);
        }
        else
        {
            // account and password stay set in plain text, so the login after a successful
            // registration reuses them.
            account = RegisterUsernameInput.text;
            password = RegisterPasswordInput.text;
            RetryPasswordReset();
        }
    }

    void NoticeRegister()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.paw("vHV0dG9u"), null);
        // Opening the panel also changes how JsonData handles replies, since JsonData routes by
        // NoticePanel.activeSelf.
        NoticePanel.SetActive(true);
    }

    void CloseNotice()
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.pax("F690dG9u"), null);
        NoticePanel.SetActive(false);
    }

}
