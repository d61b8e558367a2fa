// Stand-in for UnityEngine.UI (Unity UI): the widgets keep their state; a click reaches Button.onClick when
// the button is interactable, else the pointer handlers (see EventSystem). Text and InputField show
// their text in the printed hierarchy.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return (RectTransform)this.transform; }
		}
	}

	public class Text : Graphic, IDisplayedText
	{
		public string text = "";
		public int fontSize = 14;
		public FontStyle fontStyle;
		public TextAnchor alignment;

		public string Shown()
		{
			return this.enabled ? this.text : null;
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		public Image image
		{
			get { return this.GetComponent<Image>(); }
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			if (this.isActiveAndEnabled && this.interactable)
			{
				this.onClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public Toggle.ToggleEvent onValueChanged = new Toggle.ToggleEvent();
		private bool on = true;

		public bool isOn
		{
			get { return this.on; }
			set
			{
				if (this.on != value)
				{
					this.on = value;
					this.onValueChanged.Invoke(value);
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (this.isActiveAndEnabled && this.interactable)
			{
				this.isOn = !this.isOn;
			}
		}
	}

	public class Slider : Selectable
	{
		public float minValue;
		public float maxValue = 1f;
		private float current;

		public float value
		{
			get { return this.current; }
			// Setting the value fires no event here, unlike Unity's Slider, which invokes
			// onValueChanged when the value changes.
			set { this.current = Mathf.Clamp(value, this.minValue, this.maxValue); }
		}
	}

	public class Scrollbar : Selectable
	{
		private float current;

		public float value
		{
			get { return this.current; }
			set { this.current = Mathf.Clamp(value, 0f, 1f); }
		}
	}

	public class InputField : Selectable, IDisplayedText
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public class SubmitEvent : UnityEvent<string>
		{
		}

		/// <summary>
		/// A plain field here, so setting text fires nothing, unlike Unity's InputField, whose text
		/// setter invokes onValueChanged.
		/// </summary>
		public string text = "";
		public InputField.OnChangeEvent onValueChanged = new InputField.OnChangeEvent();
		public InputField.SubmitEvent onEndEdit = new InputField.SubmitEvent();

		public string Shown()
		{
			return this.enabled ? "[" + this.text + "]" : null;
		}
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class VerticalLayoutGroup : MonoBehaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}
}
