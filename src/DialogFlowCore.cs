/*
 * Keeps a list of DialogLine cards shown on a CardListView, plus a queue of messages and choices
 * built the same way as DialogFlow's but with no parent forwarding. Show makes this view the
 * host's active RankPanel and tops the cards up to three through ShowRandomLine and the ShowLine
 * hook. Option texts added with AddOptions feed ShowRandomLine.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogFlowCore
{
	public DialogFlowCore(GameScreen screen)
	{
		this.host = screen;
		if (NativeAudio.GetInstance().region != null && NativeAudio.GetInstance().region != StringDecoder.ojd(""))
		{
			this.pendingNode = new FlagHolder();
		}
	}
	public virtual void ShowRandomLine()
	{
		// Needs at least one option text; with an empty list, index 0 is out of range.
		this.ShowLine(this.optionTexts[Random.Range(0, this.optionTexts.Count)], 1);
	}
	public virtual void Show()
	{
		// Hides whatever panel was recorded before this view takes its place.
		if (this.host.RankPanel != null)
		{
			this.host.RankPanel.gameObject.SetActive(false);
		}
		this.host.RankPanel = this.view;
		this.view.gameObject.SetActive(true);
		bool flag = false;
		if (this.lines.Count == 0)
		{
			flag = true;
		}
		// The loop ends only once ShowLine has added to lines; ShowRandomLine adds nothing itself,
		// and the base ShowLine is empty.
		while (this.lines.Count < 3)
		{
			this.ShowRandomLine();
		}
		// The spacer is added only when the list started empty, not on a top-up.
		if (flag)
		{
			this.view.AddSpacer();
		}
	}
	protected virtual string Localize(string text)
	{
		return text;
	}
	public virtual void AddOptions(params string[] names)
	{
		string[] array = names;
		for (int i = 0; i < array.Length; i++)
		{
			string item = array[i];
			this.optionTexts.Add(item);
		}
	}
	public virtual void OnStep(int step)
	{
	}
	public void ShuffleIndices(int start, int count)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < count; i++)
		{
			list.Add(i);
		}
		for (int i = 0; i < count / 2 + 1; i++)
		{
			int val = list[i];
			int index = Random.Range(0, list.Count);
			list[i] = list[index];
			list[index] = val;
		}
		foreach (int index in list)
		{
			this.OnShuffled(index);
		}
	}
	public virtual void OnShuffled(int index)
	{
	}
	public void AddEmptyOptions(int level, params string[] ems)
	{
	}
	public DialogLine AddLine(LineOwner owner, int level, string speaker, string content, params string[] strs)
	{
		DialogLine line = new DialogLine();
		line.speaker = speaker;
		line.content = content;
		// Copies the given labels and appends one fixed decoded label at the end, so two options
		// become three.
		string[] array = new string[strs.Length + 1];
		for (int i = 0; i < strs.Length; i++)
		{
			array[i] = strs[i];
		}
		array[strs.Length] = StringDecoder.oje("Eaa75byA");
		line.options = array;
		line.level = level;
		line.owner = owner;
		this.lines.Add(line);
		this.view.AddCard(line, null);
		return line;
	}
	public DialogLine AddLineFromSource(LineOwner owner, SaveData source, params string[] strs)
	{
		DialogLine line = new DialogLine();
		line.speaker = source.Id;
		// Speaker and text come from the source, the three labels are fixed, and the source is
		// passed to AddCard along with the line.
		line.content = source.GetDialogue();
		string[] options = new string[]
		{
			StringDecoder.ojf(""),
			StringDecoder.ojf("74uS57ud"),
			StringDecoder.ojf("")
		};
		line.options = options;
		line.owner = owner;
		this.lines.Add(line);
		this.view.AddCard(line, source);
		return line;
	}
	public List<DialogLine> GetLines()
	{
		return this.lines;
	}
	public void ClearLines()
	{
		this.lines.Clear();
	}
	public virtual bool TryAdvance()
	{
		return false;
	}
	public DialogEntry AddText(string soundId, string content)
	{
		DialogEntry entry = new DialogEntry
		{
			SoundId = soundId,
			content = content
		};
		this.messageLog.ShowEntry(entry);
		return entry;
	}
	/// <summary>
	/// Inserts after currentNode, as in DialogFlow, so after RemoveFirstNode new nodes follow the
	/// head.
	/// </summary>
	private void AppendNode(FlagHolder node)
	{
		if (this.currentNode == null)
		{
			this.currentNode = this.nodes.AddFirst(node);
			return;
		}
		this.currentNode = this.nodes.AddAfter(this.currentNode, node);
	}
	public DialogEntry AddMessage(string soundId, string content, DialogueCallback callback = null)
	{
		DialogEntry entry = new DialogEntry();
		entry.SoundId = soundId;
		entry.content = content;
		entry.Speaker = callback;
		this.AppendNode(entry);
		return entry;
	}
	public ChoiceNode AddChoice(params string[] strs)
	{
		ChoiceNode choice = new ChoiceNode();
		choice.options = strs;
		if (strs[0] == StringDecoder.ojg("Y6a75byA"))
		{
			choice.IsEnabled = false;
		}
		this.AppendNode(choice);
		return choice;
	}
	public ChoiceNode AddFixedChoice(params string[] strs)
	{
		ChoiceNode choice = this.AddChoice(strs);
		choice.IsEnabled = false;
		return choice;
	}
	public LinkedList<FlagHolder> GetNodes()
	{
		return this.nodes;
	}
	public FlagHolder PeekNode()
	{
		if (this.nodes.First == null)
		{
			return null;
		}
		return this.nodes.First.Value;
	}
	public void RemoveFirstNode()
	{
		// Throws on an empty queue; currentNode moves to the new head, or null once emptied.
		this.nodes.RemoveFirst();
		this.currentNode = this.nodes.First;
	}
	public void ClearNodes()
	{
		while (this.nodes.First != null)
		{
			this.nodes.RemoveFirst();
		}
		// The next AppendNode then starts over with AddFirst.
		this.currentNode = null;
	}
	public void ShowPanel()
	{
		// Queues a fixed message, then shows the stats panel.
		this.AddMessage(StringDecoder.ojh(""), StringDecoder.ojh(""), null);
		this.host.StatsPanel.gameObject.SetActive(true);
	}
	public virtual void ShowLine(string text, int count = 1)
	{
	}
	public virtual void OnPhaseChanged(EventBus.EventKind kind, object data)
	{
		if (kind == EventBus.EventKind.Code7 && (bool)data)
		{
		}
	}
	protected LinkedListNode<FlagHolder> currentNode;
	protected CardListView view;
	protected DialogView messageLog;
	protected GameScreen host;
	/// <summary>
	/// Cards added by AddLine and AddLineFromSource; Show tops this up to three.
	/// </summary>
	protected List<DialogLine> lines = new List<DialogLine>();
	protected LinkedList<FlagHolder> nodes = new LinkedList<FlagHolder>();
	protected FlagHolder pendingNode;
	public int retryLimit = 2;
	public List<string> optionTexts = new List<string>();
	public int sequenceIndex;
}
