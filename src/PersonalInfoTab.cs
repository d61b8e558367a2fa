// A tab of the personal-info panel (PersonalInfoPanel.FirstPanel, SecondPanel): its tab button shows it.
public class PersonalInfoTab : PanelBase
{
	public void Show()
	{
		base.gameObject.SetActive(true);
	}
}
