/*
 * Yes/no dialog: Show activates it, sets the title, message and button labels, and stores two
 * callbacks that the button listeners added in Awake invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
	public delegate void ConfirmCallback();

	public Text TitleText;

	public Text MessageText;

	public Button ConfirmButton;

	public Button CancelButton;

	private ConfirmCallback onConfirm;

	private ConfirmCallback onCancel;

	private void Awake()
	{
		ConfirmButton.onClick.AddListener(OnConfirmClicked);
		CancelButton.onClick.AddListener(OnCancelClicked);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetTitle(string title)
	{
		TitleText.text = title;
	}

	public void SetMessage(string message)
	{
		MessageText.text = message;
	}

	/// <summary>
	/// Each call replaces the stored callbacks, and the labels go to the first Text found under
	/// each button.
	/// </summary>
	public void Show(string title, string message, string confirmLabel, string cancelLabel, ConfirmCallback confirm, ConfirmCallback cancel)
	{
		base.gameObject.SetActive(value: true);
		SetTitle(title);
		SetMessage(message);
		ConfirmButton.GetComponentInChildren<Text>().text = confirmLabel;
		CancelButton.GetComponentInChildren<Text>().text = cancelLabel;
		onConfirm = confirm;
		onCancel = cancel;
	}

	public void Hide()
	{
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Closes without invoking either callback.
	/// </summary>
	public void OnTap(TouchPointInfo info)
	{
		Hide();
	}

	/// <summary>
	/// Plays a cue, then runs the callback; it does not hide the dialog itself.
	/// </summary>
	private void OnConfirmClicked()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.ote(""), null);
		onConfirm();
	}

	private void OnCancelClicked()
	{
		NativeAudio.GetInstance().PlayCue(StringDecoder.otf("wXV0dG9u"), null);
		onCancel();
	}
}
