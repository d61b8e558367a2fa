// A tab of the personal-info panel (UpgradePanel2.FirstPanel, SecondPanel): its tab button shows it.
public class ShopPanel3 : PanelBase
{
	public void Show()
	{
		base.gameObject.SetActive(true);
	}
}
