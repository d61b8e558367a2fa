/*
 * Plays rewarded videos through the Android Unity player. Bind stores the game screen and fetches
 * a static Java object. ShowRewardVideo then opens a dialog and calls a Java method on that
 * object, passing a listener that carries the screen and the callback. Bind must run first,
 * because ShowRewardVideo uses both fields it sets without checking them.
 */
using UnityEngine;
using UnityEngine.UI;
using AdUnion;

public class RewardedAdManager
{
    private static RewardedAdManager instance;

    public static RewardedAdManager GetInstance()
    {
        if (instance == null)
        {
            instance = new RewardedAdManager();
        }

        return instance;
    }

    private AndroidJavaClass m_unity;
    private AndroidJavaObject m_unityObj;
    private AdUnionRewardVideo rv;
    private AdUnionContext m_context;
    private GameScreen gameScreen;

    public void Bind(GameScreen gameUI)
    {
        gameScreen = gameUI;
        m_unity = new AndroidJavaClass(StringDecoder.nfz("tW9tLnVuaXR5M2QucGxheWVyLlVuaXR5UGxheWVy"));
        m_unityObj = m_unity.GetStatic<AndroidJavaObject>(StringDecoder.nfz("fTUYGVI/LjUSQylkaip/ERQw"));
    }

    public void ShowRewardVideo(ActionCallback bkCsTmp) // 播放请求激励视频
    {
		gameScreen.Dialog.ShowDialog(StringDecoder.nga("T5RQ0LZIm4WF"), true);
        m_unityObj.Call(StringDecoder.nga("ImxheQ=="), new AndroidPlayerListener(gameScreen, bkCsTmp));
    }
}
