/*
 * Tests the event bus singleton: listeners added and removed around dispatches, a listener
 * removing itself during a dispatch, and a battle-start code recording the session in AppConfig.
 */
using System.Collections.Generic;
using Xunit;

public class EventBusTests
{
	[Fact]
	public void DispatchReachesListenersUntilRemoved()
	{
		Start.Fresh();
		List<string> heard = new List<string>();
		EventListener first = (kind, payload) => heard.Add("first " + kind + " " + payload);
		EventListener second = (kind, payload) => heard.Add("second " + kind);
		EventBus.GetInstance().AddListener(first);
		EventBus.GetInstance().AddListener(second);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, 7);
		EventBus.GetInstance().RemoveListener(second);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code21);
		EventBus.GetInstance().RemoveListener(first);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code22);
		// The listener added later is heard first, so dispatch runs the newest listener first
		// here. A dispatch with no payload adds an empty string to the text, hence the trailing
		// space after Code21.
		Assert.Equal(new[] { "second Code20", "first Code20 7", "first Code21 " }, heard);
	}

	[Fact]
	public void ListenerMayRemoveItselfWhileBeingCalled()
	{
		int calls = 0;
		EventListener once = null;
		once = (kind, payload) =>
		{
			calls++;
			EventBus.GetInstance().RemoveListener(once);
		};
		EventListener other = (kind, payload) => calls += 10;
		EventBus.GetInstance().AddListener(other);
		EventBus.GetInstance().AddListener(once);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code5);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code5);
		EventBus.GetInstance().RemoveListener(other);
		// 21 is two calls of other (10 each) plus one of once: removing itself inside the first
		// dispatch keeps it out of the second without skipping other.
		Assert.Equal(21, calls);
	}

	[Fact]
	public void BattleStartCodesSetTheSession()
	{
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code2);
		Assert.Equal(EventBus.EventKind.Code2, AppConfig.CurrentSession);
		EventBus.GetInstance().Dispatch(EventBus.EventKind.Code4);
		Assert.Equal(EventBus.EventKind.Code2, AppConfig.CurrentSession);
	}
}
