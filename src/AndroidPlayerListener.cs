/*
 * Receives Android callbacks through Unity's AndroidJavaProxy and turns them into dialog changes
 * on the owning GameScreen. A player message shows the dialog, and close, stop, cancel and error
 * each hide it.
 */
using UnityEngine;

public class AndroidPlayerListener : AndroidJavaProxy
{
	public long StartTime;

	private ActionCallback callback;

	private GameScreen screen;

	public AndroidPlayerListener(GameScreen owner, ActionCallback onFinished)
		: base(StringDecoder.pij("8W9tLnVuaXR5M2QucGxheWVyLkFB"))
	{
		callback = onFinished;
		screen = owner;
		StartTime = screen.GetServerTime();
	}

	public void OnPlayerClosed()
	{
		screen.Dialog.HideDialog(false);
	}

	public void OnPlayerStopped()
	{
		screen.Dialog.HideDialog(false);
	}

	public void OnPlayerMessage(string message)
	{
		screen.Dialog.ShowDialog(message, true);
	}

	public void OnPlayerCancelled()
	{
		screen.Dialog.HideDialog(false);
	}

	public void OnPlayerError()
	{
		screen.Dialog.HideDialog(false);
	}

	/// <summary>
	/// Hides the dialog on every call. It runs the finish callback only when the server time
	/// elapsed since construction exceeds the parsed limit.
	/// </summary>
	public void CheckTimeout()
	{
		screen.Dialog.HideDialog(false);
		if (screen.GetServerTime() - StartTime > GameUtils.ParseLongOrDefault(StringDecoder.pik("STAwMDA=")))
		{
			callback();
		}
	}
}
