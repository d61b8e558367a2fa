/*
 * Per-GameObject pointer component that passes Unity EventSystem clicks, double clicks, presses
 * and releases to optional handlers. Each handler receives the GameObject the component sits on,
 * and the component tracks whether the pointer is currently held.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickListener : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
	private Action<GameObject> clickHandler;

	private Action<GameObject> doubleClickHandler;

	private Action<GameObject> pointerDownHandler;

	private Action<GameObject> pointerUpHandler;

	private bool pointerDown;

	/// <summary>
	/// Returns the existing listener when one is present, so repeated calls never stack a second
	/// component on the same object.
	/// </summary>
	public static ClickListener GetOrAddListener(GameObject target)
	{
		ClickListener listener = target.GetComponent<ClickListener>();
		if (listener == null)
		{
			listener = target.AddComponent<ClickListener>();
		}
		return listener;
	}

	public bool IsPointerDown()
	{
		return pointerDown;
	}

	/// <summary>
	/// A click count of exactly 2 goes only to the double-click handler, while 1, 3 or more go to
	/// the single-click handler. A missing handler makes the event a no-op.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.clickCount == 2)
		{
			if (doubleClickHandler != null)
			{
				doubleClickHandler(base.gameObject);
			}
		}
		else if (clickHandler != null)
		{
			clickHandler(base.gameObject);
		}
	}

	public void SetClickHandler(Action<GameObject> handler)
	{
		clickHandler = handler;
	}

	public void SetDoubleClickHandler(Action<GameObject> handler)
	{
		doubleClickHandler = handler;
	}

	public void SetPointerDownHandler(Action<GameObject> handler)
	{
		pointerDownHandler = handler;
	}

	public void SetPointerUpHandler(Action<GameObject> handler)
	{
		pointerUpHandler = handler;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		pointerDown = true;
		if (pointerDownHandler != null)
		{
			pointerDownHandler(base.gameObject);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		pointerDown = false;
		if (pointerUpHandler != null)
		{
			pointerUpHandler(base.gameObject);
		}
	}
}
