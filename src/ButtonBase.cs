using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The base of the main screen's city buttons and timed buttons: the screen that owns it, the city id (the
// object's name, which Team.currPosFileName and MainScreen.FindSlotByName use), the click listener, and a
// cooldown in seconds during which the button is busy and ignores clicks. Without a listener a click calls
// OnClick; a pointer release calls OnRelease.
public class ButtonBase : MonoBehaviour, IPointerUpHandler
{
	protected void Start()
	{
		this.button = base.GetComponent<Button>();
		if (this.button != null)
		{
			this.button.onClick.AddListener(new UnityAction(this.HandleClick));
		}
	}

	protected void FixedUpdate()
	{
		if (!this.busy)
		{
			return;
		}
		this.busyTime += Time.fixedDeltaTime;
		if (this.busyTime >= (float)this.cooldown)
		{
			this.ResetBusy();
		}
	}

	public void SetOwner(MainScreen screen)
	{
		this.owner = screen;
	}

	public string GetCityId()
	{
		return base.gameObject.name;
	}

	public void SetClickListener(UnityAction action)
	{
		this.clickListener = action;
	}

	public virtual void OnRelease()
	{
	}

	public virtual void OnClick()
	{
	}

	public void ResetBusy()
	{
		this.busy = false;
		this.busyTime = 0f;
		this.cooldown = 0;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		this.OnRelease();
	}

	private void HandleClick()
	{
		if (this.busy)
		{
			return;
		}
		if (this.clickListener != null)
		{
			this.clickListener();
		}
		else
		{
			this.OnClick();
		}
		if (this.cooldown > 0)
		{
			this.busy = true;
			this.busyTime = 0f;
		}
	}

	protected MainScreen owner;

	protected int cooldown;

	private bool busy;

	private float busyTime;

	private Button button;

	private UnityAction clickListener;
}
