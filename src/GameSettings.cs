/*
 * Holds a lazily created single settings object. Its constructor runs Initialize, which forwards
 * to the empty InitializeCore. A callback can be registered to receive a Mode of Initial, Running
 * or Finished.
 */
using UnityEngine;
using LitJson;

public class GameSettings
{
    public enum Mode
    {
        Initial,
        Running,
        Finished
    }
    public delegate void ModeHandler(Mode mode);

    /// <summary>
    /// This is a single delegate slot: SetCallback replaces any earlier handler rather than adding
    /// to it.
    /// </summary>
    public ModeHandler Callback;
    private static GameSettings instance;
    private readonly string url = StringDecoder.nfu("Q/B8NBfbHs4T9iaWnh8KG8NzfGjnF0Y=");


    private GameSettings()
    {
        Initialize();
    }

    public static GameSettings GetInstance()
    {
        if (instance == null)
        {
            instance = new GameSettings();
        }
        return instance;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
        InitializeCore();
    }

	public void InitializeCore()
	{
	}

    public void SetCallback(ModeHandler handler)
    {
        Callback = handler;
    }

    public void OnApplicationPause(bool pause)
    {
    }
}
