// The kinds of label set that LabelProvider.SetLabels and StageSelector.SetConfig pick by (with a stage or
// level); the obfuscated names are all that is known of them.
public enum UpgradeKind
{
	Uc,
	Ud,
	Ue,
	Uf,
	Ug,
	Uh,
	Ui
}
