using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The count picker (MainScreen.RankingPanel, GameScreen.MailPanel): the player picks how many, from 1 to a
// maximum, of an offer priced "kind_price" each (the form ActionCostChecker.TryPayCost reads). On confirm the
// game screen's picker pays an offer (credits a sale) through TryPayCost, the main screen's has no cost
// function for its kinds in the code; a bought item goes to the bag of the screen that owns the picker, and
// the caller's callback gets the count.
public class QuantityDialog : PanelBase
{
	private void Awake()
	{
		this.MinusButton.onClick.AddListener(new UnityAction(this.OnMinusClicked));
		this.PlusButton.onClick.AddListener(new UnityAction(this.OnPlusClicked));
		this.MaxButton.onClick.AddListener(new UnityAction(this.OnMaxClicked));
		this.ConfirmButton.onClick.AddListener(new UnityAction(this.OnConfirmClicked));
		this.CancelButton.onClick.AddListener(new UnityAction(this.OnCancelClicked));
	}

	public void OpenOffer(int maxCount, string itemName, string priceText, AmountPickedHandler callback)
	{
		this.Open(maxCount, itemName, priceText, callback, false);
	}

	public void ShowCountPicker(int maxCount, string priceText, AmountPickedHandler callback)
	{
		this.Open(maxCount, null, priceText, callback, true);
	}

	private void Open(int maxCount, string itemName, string priceText, AmountPickedHandler callback, bool selling)
	{
		this.maxCount = maxCount;
		this.itemName = itemName;
		this.callback = callback;
		this.selling = selling;
		this.currency = null;
		this.unitPrice = 0;
		if (priceText != null)
		{
			string[] parts = priceText.Split(new char[]
			{
				'_'
			});
			if (parts.Length == 2)
			{
				this.currency = parts[0];
				this.unitPrice = GameUtils.ParseIntOrDefault(parts[1], 0);
			}
		}
		this.TitleText.text = ((itemName != null) ? itemName : "");
		this.CurrencyText.text = ((this.currency != null) ? this.currency : "");
		this.count = ((maxCount > 0) ? 1 : 0);
		this.RefreshCount();
		base.gameObject.SetActive(true);
	}

	private void RefreshCount()
	{
		this.CountText.text = string.Concat(this.count);
		this.TotalText.text = ((this.currency != null) ? string.Concat(this.unitPrice * this.count) : "");
		this.ConfirmButton.interactable = this.count > 0;
	}

	private void OnMinusClicked()
	{
		if (this.count > 1)
		{
			this.count--;
			this.RefreshCount();
		}
	}

	private void OnPlusClicked()
	{
		if (this.count < this.maxCount)
		{
			this.count++;
			this.RefreshCount();
		}
	}

	private void OnMaxClicked()
	{
		this.count = this.maxCount;
		this.RefreshCount();
	}

	private void OnConfirmClicked()
	{
		if (this.count <= 0)
		{
			return;
		}
		bool mainScreen = this.game != null && this.game.RankingPanel == this;
		if (!mainScreen && this.currency != null && this.unitPrice != 0)
		{
			int total = this.unitPrice * this.count;
			if (!ActionCostChecker.Instance().TryPayCost(this.context, this.currency + "_" + (this.selling ? -total : total)))
			{
				return;
			}
		}
		if (this.itemName != null)
		{
			if (mainScreen)
			{
				this.game.GetCurrentTeam().GetBackpack().AddItem(this.itemName, this.count);
			}
			else
			{
				this.context.GetResources().AddItemWithNotice(this.context, this.itemName, this.count);
			}
		}
		base.gameObject.SetActive(false);
		if (this.callback != null)
		{
			this.callback(this.count);
		}
	}

	private void OnCancelClicked()
	{
		base.gameObject.SetActive(false);
	}

	public Text TitleText;

	public Text CountText;

	public Text CurrencyText;

	public Text TotalText;

	public Button MinusButton;

	public Button PlusButton;

	public Button MaxButton;

	public Button ConfirmButton;

	public Button CancelButton;

	private int maxCount;

	private int count;

	private string itemName;

	private string currency;

	private int unitPrice;

	private bool selling;

	private AmountPickedHandler callback;
}
