// Stand-in for Unity's text settings and IMGUI pieces (Unity engine): font style, alignment, and the
// TextEditor that the game copies text to the clipboard with (the clipboard is kept here).
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class TextEditor
	{
		public static string Clipboard = "";
		public GUIContent content = new GUIContent("");
		private bool selected;

		public void SelectAll()
		{
			this.selected = true;
		}

		public void Copy()
		{
			if (this.selected)
			{
				TextEditor.Clipboard = this.content.text;
			}
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}
}
