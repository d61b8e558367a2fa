/*
 * Base for UI panels. Enabling dispatches Code76 and disabling dispatches Code77 on the EventBus,
 * and the default tap plays a cue then hides the panel.
 */
using UnityEngine;

public class PanelBase : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The default ignores events. MapPanel and MapOverlay override it.
	/// </summary>
	public virtual void OnPanelEvent(EventBus.EventKind eventKind, object payload)
	{
	}

	protected virtual void OnDisable()
	{
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code77, null);
	}

	protected virtual void OnEnable()
	{
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code76, null);
	}

	public virtual void OnTap(TouchPointInfo touch)
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.oom("agTX"), null);
		base.gameObject.SetActive(false);
	}

	public MainScreen game;

	public GameScreen context;

	protected EventBus.EventKind currentEvent;
}
