/*
 * Keeps one shared list of listener delegates and calls each one with an event kind and an
 * optional payload when Dispatch runs. Before any listener is called, Dispatch stores kinds Code1
 * through Code3 in AppConfig.CurrentSession. AddListener and RemoveListener add and remove
 * listeners by delegate equality.
 */
using System.Collections.Generic;

public class EventBus
{
	private EventBus()
	{
		this.listeners = new List<EventListener>();
	}

	public static EventBus GetInstance()
	{
		if (EventBus.instance == null)
		{
			EventBus.instance = new EventBus();
		}
		return EventBus.instance;
	}

	public void Dispatch(EventBus.EventKind a, object b = null)
	{
		// The inclusive range test depends on the enum's declaration order, so reordering
		// EventKind changes which kinds update the session.
		if (a >= EventBus.EventKind.Code1 && a <= EventBus.EventKind.Code3)
		{
			AppConfig.CurrentSession = a;
		}
		// The loop runs from the end, so a listener can remove itself during dispatch without the
		// loop skipping the next entry. A listener added during dispatch goes to the end of the
		// list and is not called in that pass.
		for (int i = this.listeners.Count - 1; i >= 0; i--)
		{
			this.listeners[i](a, b);
		}
	}

	public void AddListener(EventListener a)
	{
		// Duplicates are not checked, so a listener added twice is called twice per dispatch, and
		// each RemoveListener call drops only one occurrence.
		this.listeners.Add(a);
	}

	public void RemoveListener(EventListener a)
	{
		if (a != null)
		{
			this.listeners.Remove(a);
		}
	}

	private List<EventListener> listeners;

	private static EventBus instance;

	public enum EventKind
	{
		Code0,
		Code1,
		Code2,
		Code3,
		Code4,
		Code5,
		Code6,
		Code7,
		Code8,
		Code9,
		Code10,
		Code11,
		Code12,
		Code13,
		Code14,
		Code15,
		Code16,
		Code17,
		Code18,
		Code19,
		Code20,
		Code21,
		Code22,
		Code23,
		Code24,
		Code25,
		Code26,
		Code27,
		Code28,
		Code29,
		Code30,
		Code31,
		Code32,
		Code33,
		Code34,
		Code35,
		Code36,
		Code37,
		Code38,
		Code39,
		Code40,
		Code41,
		Code42,
		Code43,
		Code44,
		Code45,
		Code46,
		Code47,
		Code48,
		Code49,
		Code50,
		Code51,
		Code52,
		Code53,
		Code54,
		Code55,
		Code56,
		Code57,
		Code58,
		Code59,
		Code60,
		Code61,
		Code62,
		Code63,
		Code64,
		Code65,
		Code66,
		Code67,
		Code68,
		Code69,
		Code70,
		Code71,
		Code72,
		Code73,
		Code74,
		Code75,
		Code76,
		Code77,
		Code78,
		Code79,
		Code80,
		Code81
	}
}
