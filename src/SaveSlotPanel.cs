// The save-slot panel that LoginScreen shows after a login: each slot is one save file of the account
// (SaveManager names it by GameScreen.Version); choosing a slot loads it and starts the session.
using UnityEngine;
using UnityEngine.UI;

public class SaveSlotPanel : PanelBase
{
	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.SlotRoot == null)
		{
			return;
		}
		for (int i = 0; i < this.SlotRoot.childCount && i < SaveSlotPanel.SlotCount; i++)
		{
			var button = this.SlotRoot.GetChild(i).GetComponent<Button>();
			if (button != null)
			{
				int index = i;
				button.onClick.RemoveAllListeners();
				button.onClick.AddListener(delegate ()
				{
					this.ChooseSlot(index);
				});
			}
		}
	}

	public void ChooseSlot(int index)
	{
		if (index < 0 || index >= SaveSlotPanel.SlotCount)
		{
			return;
		}
		base.gameObject.SetActive(false);
		this.context.Version = index;
		this.context.Initialize();
	}

	// The six save files of an account (LoginScreen clears them all when the server asks for a fresh start).
	public const int SlotCount = 6;

	// The slot buttons, one child per save slot.
	public Transform SlotRoot;
}
