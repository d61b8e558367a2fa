// A listener on the EventBus: the event's kind and its payload.
public delegate void EventListener(EventBus.EventKind kind, object payload);
