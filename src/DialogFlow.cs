/*
 * Builds a queue of dialog nodes (messages and choices) in a linked list and feeds it random
 * choice rows drawn from option sets. A flow created with a parent takes the parent's list and
 * forwards AddText, AddMessage and AddChoice to it, so every write lands in the root flow's queue
 * and view. QueueRandomChoices draws three labels from the set at sequenceIndex and wires the row
 * to OnChoiceClicked, which either calls the OnTextChosen hook or moves sequenceIndex on. Team
 * methods only dispatch EventBus events, and subclasses fill in the empty virtual hooks.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DialogFlow
{
    /// <summary>
    /// Leaves parent and stats unset, and resets the static DoublingGamble flags to ready and not
    /// playing.
    /// </summary>
    public DialogFlow(bool unused, MainScreen screen, ShopItemButton button)
    {
        this.host = screen;
        this.speaker = button;
        this.view = screen.NavigationBar;
        // When the region is null or equals this decoded value, pendingNode stays null, and
        // OnChoiceClicked then always calls OnTextChosen.
        if (NativeAudio.GetInstance().region != null && NativeAudio.GetInstance().region != StringDecoder.oio(""))
        {
            this.pendingNode = new FlagHolder();
        }

        DoublingGamble.isReady = true;

        DoublingGamble.IsPlaying = false;

    }
    public DialogFlow(MainScreen screen, ShopItemButton button, DialogFlow parentFlow = null)
    {
        this.host = screen;
        this.speaker = button;
        this.parent = parentFlow;
        this.view = screen.NavigationBar;
        // Sharing one list object means nodes appended through the parent and anything this flow
        // peeks or removes refer to the same queue.
        if (this.parent != null)
        {
            this.nodes = this.parent.GetNodes();
        }
        this.stats = screen.GetCurrentTeam().GetBackpack();
        if (NativeAudio.GetInstance().region != null && NativeAudio.GetInstance().region != StringDecoder.oip(""))
        {
            this.pendingNode = new FlagHolder();
        }
    }
    public ShopItemButton GetSpeaker()
    {
        return this.speaker;
    }
    public virtual void QueueRandomChoices()
    {
        List<string> list = new List<string>();
        // Clamps to the last set once sequenceIndex runs past the end: with 3 sets and
        // sequenceIndex 5, set 2 is used. With no sets the index is -1 and the lookup throws.
        list = this.optionSets[(this.sequenceIndex < this.optionSets.Count) ? this.sequenceIndex : (this.optionSets.Count - 1)];
        // The int overload of Random.Range excludes its upper bound, so each pick is a valid
        // index; the three picks are independent and may repeat.
        string val1 = list[UnityEngine.Random.Range(0, list.Count)];
        string val2 = list[UnityEngine.Random.Range(0, list.Count)];
        string val3 = list[UnityEngine.Random.Range(0, list.Count)];
        this.AddChoice(new string[] { val1, val2, val3 }).OptionSelected += this.OnChoiceClicked;
    }
    protected virtual string Localize(string text)
    {
        return text;
    }
    /// <summary>
    /// flag holds when a speaker exists, the tracker's current line matches its city id and the
    /// save's flag B is set. With eventCount 0 the given message is queued only when flag is false;
    /// any other eventCount queues a fixed decoded message instead. When flag is true, IsDebugMode
    /// is set before the scene is created.
    /// </summary>
    public void HandleAction(string soundId, string content)
    {
        bool flag = this.speaker != null && this.host.ProgressTracker.CurrentLine() == this.speaker.GetCityId() && SaveManager2.GetInstance().IsFlagB();
        if (this.host.GetCurrentTeam().eventCount == 0)
        {
            if (!flag)
            {
                this.AddMessage(soundId, content, null);
            }
        }
        else
        {
            this.AddMessage(StringDecoder.oiq(""), StringDecoder.oiq(""), null);
        }
        if (flag)
        {
            AppConfig.IsDebugMode = true;
            this.host.ProgressTracker.CreateScene(this.host, this.speaker, this);
        }
    }
    /// <summary>
    /// Each call appends one set, and its position in optionSets is the sequenceIndex at which
    /// QueueRandomChoices will draw from it.
    /// </summary>
    public virtual void AddOptionSet(params string[] names)
    {
        List<string> list = new List<string>();
        foreach (string name in names)
        {
            list.Add(this.Localize(name));
        }
        // Range(0, 10) gives 0..9: the two event types add the extra entry on 0..2, 3 times in 10,
        // and CityVisit on 5..9, half the time. All three types then always get the fixed final
        // entry.
        if (this is RandomEventHandler)
        {
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                list.Add(this.Localize(StringDecoder.oir("")));
            }
        }
        else if (this is RandomEventPanel)
        {
            if (UnityEngine.Random.Range(0, 10) < 3)
            {
                list.Add(this.Localize(StringDecoder.oir("")));
            }
        }
        else if (this is CityVisit && UnityEngine.Random.Range(0, 10) > 4)
        {
            list.Add(this.Localize(StringDecoder.oir("")));
        }
        if (this is RandomEventHandler || this is CityVisit || this is RandomEventPanel)
        {
            list.Add(this.Localize(StringDecoder.oir("JLSi5Li7")));
        }
        this.optionSets.Add(list);
    }
    public virtual void OnStep(int step)
    {
    }
    /// <summary>
    /// Visits each index 0..count-1 exactly once in a partly random order, because only positions
    /// 0..count/2 are swapped, each with any position. For count 4, positions 0, 1 and 2 are
    /// swapped, and OnShuffled then receives all four values.
    /// </summary>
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
            int index = UnityEngine.Random.Range(0, list.Count);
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
    /// <summary>
    /// The base version always queues a new random choice row and reports false.
    /// </summary>
    public virtual bool TryAdvance()
    {
        this.QueueRandomChoices();
        return false;
    }
    /// <summary>
    /// Unlike AddMessage, the entry is shown on the view at once and not queued; with a parent, the
    /// root flow's view is used.
    /// </summary>
    public DialogEntry AddText(string soundId, string content)
    {
        if (this.parent != null)
        {
            return this.parent.AddText(soundId, content);
        }
        DialogEntry entry = new DialogEntry
        {
            SoundId = soundId,
            content = content
        };
        this.view.ShowEntry(entry);
        return entry;
    }
    /// <summary>
    /// Inserts after currentNode rather than at the tail. After RemoveFirstNode moves currentNode
    /// to the head, [A, B, C] becomes [B, C], and appending D then gives [B, D, C].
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
        if (this.parent != null)
        {
            return this.parent.AddMessage(soundId, content, callback);
        }
        DialogEntry entry = new DialogEntry();
        entry.SoundId = soundId;
        entry.content = content;
        entry.Speaker = callback;
        this.AppendNode(entry);
        return entry;
    }
    public ChoiceNode AddChoice(params string[] strs)
    {
        if (this.parent != null)
        {
            return this.parent.AddChoice(strs);
        }
        ChoiceNode choice = new ChoiceNode();
        choice.options = strs;
        // A choice whose first label equals this decoded value starts disabled.
        if (strs[0] == StringDecoder.ois("2Ka75byA"))
        {
            choice.IsEnabled = false;
        }
        this.AppendNode(choice);
        return choice;
    }
    /// <summary>
    /// Always disabled, whatever the first label; with a parent, the root's node is the one
    /// disabled.
    /// </summary>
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
    /// <summary>
    /// LinkedList.RemoveFirst throws on an empty list, so callers need a non-empty queue.
    /// currentNode becomes the new head, or null once the queue is emptied.
    /// </summary>
    public void RemoveFirstNode()
    {
        this.nodes.RemoveFirst();
        this.currentNode = this.nodes.First;
    }
    /// <summary>
    /// Resetting currentNode makes the next AppendNode start with AddFirst. When the list is shared
    /// with a parent, this empties that queue too.
    /// </summary>
    public void ClearNodes()
    {
        while (this.nodes.First != null)
        {
            this.nodes.RemoveFirst();
        }
        this.currentNode = null;
    }
    public void ShowTeamPanel(int level, params string[] names)
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code1, NameGenerator2.GetInstance().CreateTeam(level, names));
    }
    public void ShowTeam(Core.Utils.Team team)
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code1, team);
    }
    /// <summary>
    /// Dispatches Code59 with no data first, then Code2 with the new team, and returns that team.
    /// </summary>
    public Core.Utils.Team ShowAndRecordTeam(int level, params string[] names)
    {
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code59, null);
        Core.Utils.Team team;
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code2, team = NameGenerator2.GetInstance().CreateTeam(level, names));
        return team;
    }
    public void ReplaceTeam(int level, params string[] names)
    {
        // Code3 is dispatched twice: first with null, then with the new team.
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code3, null);
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code3, NameGenerator2.GetInstance().CreateTeam(level, names));
    }
    protected void NoteLabel(string label)
    {
    }
    public virtual void OnTextChosen(string text, int count = 1)
    {
    }
    /// <summary>
    /// The cast runs only for Code7, where data must be a boxed bool; the body does nothing in the
    /// base flow.
    /// </summary>
    public virtual void OnPhaseChanged(EventBus.EventKind kind, object data)
    {
        if (kind == EventBus.EventKind.Code7 && (bool)data)
        {
        }
    }
    /// <summary>
    /// Levels 1 to 6 show the overlay with a number n and 2n labels, where n is 1, 1, 2, 3, 3, 4
    /// for levels 1 to 6. Any other level shows nothing.
    /// </summary>
    protected void PlayLevelSound(int level)
    {
        switch (level)
        {
            case 1:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 1 + StringDecoder.oit(""), 1, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            case 2:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 1 + StringDecoder.oit(""), 1, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            case 3:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 2 + StringDecoder.oit(""), 2, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            case 4:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 3 + StringDecoder.oit(""), 3, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            case 5:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 3 + StringDecoder.oit(""), 3, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            case 6:
                this.host.LoadingOverlay.Show(StringDecoder.oit("") + 4 + StringDecoder.oit(""), 4, new string[]
                {
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit(""),
                    StringDecoder.oit("")
                }, null);
                return;
            default:
                return;
        }
    }
    private void OnChoiceClicked(int index, List<UnityEngine.UI.Button> buttons)
    {
        int num = 1;
        // Reads the clicked button's child Text, so each button needs a Text component beneath it.
        string text = buttons[index].GetComponentInChildren<UnityEngine.UI.Text>().text;
        string result = text;
        // A separator marks a count: for "label<sep>3", num is 3 and result is "label". Only the
        // single character after the separator is parsed, so "label<sep>12" gives 1, and a
        // non-digit there makes int.Parse throw.
        if (text.Contains(StringDecoder.oiu("CA==")))
        {
            num = int.Parse(text.Substring(result.IndexOf(StringDecoder.oiu("CA==")) + 1, 1));
            result = text.Substring(0, text.IndexOf(StringDecoder.oiu("CA==")));
        }
        // When pendingNode is null or eventCount is 1, the choice goes to OnTextChosen. Otherwise
        // sequenceIndex moves on, so the next QueueRandomChoices draws from the following set.
        if (this.pendingNode == null || this.host.GetCurrentTeam().eventCount == 1)
        {
            this.OnTextChosen(result, num);
            return;
        }
        this.sequenceIndex++;
    }
    /// <summary>
    /// Insertion point for AppendNode; it is null when the queue is empty or cleared.
    /// </summary>
    protected LinkedListNode<FlagHolder> currentNode;
    protected DialogView view;
    protected MainScreen host;
    protected Backpack stats;
    protected DialogFlow parent;
    protected ShopItemButton speaker;
    protected LinkedList<FlagHolder> nodes = new LinkedList<FlagHolder>();
    protected List<string> pendingTexts = new List<string>();
    protected FlagHolder pendingNode;
    public int retryLimit = 2;
    public List<List<string>> optionSets = new List<List<string>>();
    protected double delay;
    public int sequenceIndex;
}
