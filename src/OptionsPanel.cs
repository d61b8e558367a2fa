/*
 * Options panel with buttons for a sound toggle, background music, a contact link and game speed.
 * Each setting lives in PlayerPrefs behind static getters and setters, so other code can read it
 * without an instance. Each click handler saves the flipped or cycled value first, then refreshes
 * its label or applies the effect. Start wires the handlers and applies the stored state once,
 * including Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsPanel : PanelBase
{
    public Button ToggleButton;
    public Button MusicButton;
    public Button ContactButton;
    public Button SpeedButton;
    public Text NoticeText;

    void Start()
    {
        ToggleButton.onClick.AddListener(() => {
            NativeAudio.GetInstance().PlayCue(StringDecoder.oyn("gXV0dG9u"), null);
            // The new state is saved before the refresh, because RefreshToggleLabel reads it back
            // from PlayerPrefs.
            SetToggleState(!GetToggleState());
            RefreshToggleLabel();
        });
        MusicButton.onClick.AddListener(delegate ()
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.oyo("sHV0dG9u"), null);
            SetMusicState(!GetMusicState());
            // Playback follows the value just saved: off stops the context speaker and on plays
            // it.
            if (!GetMusicState())
            {
                context.Speaker.Stop();
            }
            else
            {
                context.Speaker.Play();
            }
            RefreshMusicLabel();
        });
        SpeedButton.onClick.AddListener(delegate ()
        {
            NativeAudio.GetInstance().PlayCue(StringDecoder.oyp("cgb"), null);
            CycleSpeed();
            ApplySpeed();
        });
        ContactButton.onClick.AddListener(() => {
            NativeAudio.GetInstance().PlayCue(StringDecoder.oyc("bya"), null);
            NativeAudio.GetInstance().goToQQ(StringDecoder.oyc("vDM3ODk5MzUw"));
        });
        RefreshToggleLabel();
        RefreshMusicLabel();
        ApplySpeed();

        // NoticeText is hidden when the reported image URL equals a fixed string.
        if (NativeAudio.GetInstance().getImageUrl() == StringDecoder.oyd("JWI0MzA0ODc2ZWFiZWI3ZDI4YjAwMWEzN2YzMWU3MDY="))
        {
            NoticeText.gameObject.SetActive(false);
        }
    }
    void Update()
    {

    }

    public void RefreshToggleLabel()
    {
        ToggleButton.GetComponentInChildren<Text>().text = GetToggleState() ? StringDecoder.oye("") : StringDecoder.oye("");
    }

    /// <summary>
    /// Maps the stored index to a time scale of 1, 1.6 or 2.4 and sets the button label. Any other
    /// index leaves both unchanged.
    /// </summary>
    public void ApplySpeed()
    {
        switch (GetSpeedIndex())
        {
            case 0:
                SpeedButton.GetComponentInChildren<Text>().text = StringDecoder.oyf("");
                Time.timeScale = 1f;
                break;
            case 1:
                SpeedButton.GetComponentInChildren<Text>().text = StringDecoder.oyf("");
                Time.timeScale = 1.6f;
                break;
            case 2:
                SpeedButton.GetComponentInChildren<Text>().text = StringDecoder.oyf("");
                Time.timeScale = 2.4f;
                break;
        }
    }

    public void RefreshMusicLabel()
    {
        // 背景音乐
        MusicButton.GetComponentInChildren<Text>().text = GetMusicState() ? StringDecoder.oyg("") : StringDecoder.oyg("");
    }

    /// <summary>
    /// Also copies the value into NativeAudio.soundEnabled, while GetToggleState reads only
    /// PlayerPrefs.
    /// </summary>
    public static void SetToggleState(bool isCan)
    {
        NativeAudio.GetInstance().soundEnabled = isCan;
        PlayerPrefs.SetString(StringDecoder.oyh("nnRodHI="), isCan ? StringDecoder.oyh("") : StringDecoder.oyh("") + isCan);
    }

    /// <summary>
    /// Compares the stored string to a fixed value. When the key is missing, the given default is
    /// compared instead.
    /// </summary>
    public static bool GetToggleState()
    {
        return PlayerPrefs.GetString(StringDecoder.oyh("nnRodHI="), StringDecoder.oyi("")) == StringDecoder.oyi("");
    }

    /// <summary>
    /// Cycles 0, 1, 2, then back to 0: index 2 becomes 3 and wraps to 0. It only saves the index,
    /// so callers must call ApplySpeed for it to take effect.
    /// </summary>
    public static void CycleSpeed()
    {
        var index = GetSpeedIndex();
        index++;
        if (index > 2)
        {
            index = 0;
        }
        PlayerPrefs.SetInt(StringDecoder.nex("V1ItbWU="), index);
    }

    //游戏加速度
    public static int GetSpeedIndex()
    {
        // Defaults to 1 when nothing is saved, so a first run uses 1.6x speed.
        return PlayerPrefs.GetInt(StringDecoder.nex("V1ItbWU="), 1);
    }

    //设置背景音乐
    public static void SetMusicState(bool isCan)
    {
        PlayerPrefs.SetString(StringDecoder.oyl(""), isCan ? StringDecoder.oyl("") : StringDecoder.oyl("") + isCan);
    }

    //背景音乐
    public static bool GetMusicState()
    {
        return PlayerPrefs.GetString(StringDecoder.oym(""), StringDecoder.oym("")) == StringDecoder.oym("");
    }
}
