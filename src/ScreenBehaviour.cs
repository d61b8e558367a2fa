/*
 * Base MonoBehaviour that registers its HandleEvent with the EventBus in Awake and removes the
 * same stored handle in OnDestroy; subclasses override HandleEvent to react to events.
 */
using UnityEngine;

public class ScreenBehaviour : MonoBehaviour
{
	protected void Awake()
	{
		EventBus.GetInstance().AddListener(this.registrationHandle = new EventListener(this.HandleEvent));
	}

	public virtual void HandleEvent(EventBus.EventKind kind, object data)
	{
	}

	protected void Update()
	{
	}

	protected void OnDestroy()
	{
		EventBus.GetInstance().RemoveListener(this.registrationHandle);
	}

	protected EventListener registrationHandle;

	public MainScreen Hud;

	public GameScreen Profile;
}
