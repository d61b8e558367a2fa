/*
 * Renders a tab label as a decoded prefix plus a 1-based number, and swaps background and text
 * colors for the selected state.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberedTab : MonoBehaviour
{
	public void ResetVisual()
	{
	}

	/// <summary>
	/// Index 0 is shown as 1. The selected state uses a dark background with white text.
	/// </summary>
	public void ShowIndex(int index, int count, bool selected)
	{
		this.label.text = StringDecoder.ooi("GHY=") + (index + 1);
		if (selected)
		{
			this.background.color = GameUtils.ColorFromBytes(166, 68, 0, 1f);
			this.label.color = Color.white;
			return;
		}
		this.background.color = GameUtils.ColorFromBytes(250, 229, 199, 1f);
		this.label.color = Color.black;
	}

	public Text label;

	public GameObject root;

	public Button button;

	public Image background;
}
