/*
 * Tracks a progress position through a fixed table of 76 lines and turns that position into one of
 * 75 dialog flows. EnsureLinesLoaded builds the table lazily and, on that first call only, seeds
 * lineIndex from SaveManager2's stored progress level. CurrentLine reads the entry at lineIndex,
 * AdvanceLine moves forward and saves, and CreateScene picks a flow class from the same index. The
 * index and the list are independent: CreateScene never looks at the list, so removing a line
 * changes what CurrentLine returns but not which flow is built.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueTracker
{
    /// <summary>
    /// Null until EnsureLinesLoaded runs, so RemoveLine called before that dereferences null. Once
    /// loaded it holds entries 0..75 in the order they were added.
    /// </summary>
    private List<string> lines;

    /// <summary>
    /// Zero-based position shared by CurrentLine and CreateScene. AdvanceLine persists it and
    /// SetLineIndex does not.
    /// </summary>
    private int lineIndex;

    /// <summary>
    /// List.Remove drops only the first equal entry and does nothing if none matches. Every later
    /// entry moves down one index, so the same lineIndex then reads a different line.
    /// </summary>
    public void RemoveLine(string line)
    {
        this.lines.Remove(line);
    }

    /// <summary>
    /// Returns the raw field without loading, so before EnsureLinesLoaded it can differ from the
    /// saved progress.
    /// </summary>
    public int GetLineIndex()
    {
        return this.lineIndex;
    }

    /// <summary>
    /// Changes memory only, and the stored progress level stays as it was. If the list has not been
    /// loaded yet, the next EnsureLinesLoaded overwrites this value with the saved one.
    /// </summary>
    public void SetLineIndex(int index)
    {
        this.lineIndex = index;
    }

    /// <summary>
    /// Maps lineIndex to a flow by adding one and switching on the result. Index 0 builds
    /// WarningDialog, index 9 builds ShowDialogueHandler and index 74 builds ScorePanel. Index 75
    /// (the last table entry), any negative index and any larger index fall to default and return
    /// null, so callers must handle a null flow. Each call constructs a new object and passes
    /// screen, button and parent through unchanged.
    /// </summary>
    public DialogFlow CreateScene(MainScreen screen, ShopItemButton button, DialogFlow parent)
    {
        // The offset lets the case labels start at 1 while lineIndex starts at 0. For example,
        // lineIndex 4 gives case 5, ShopClosePanel.
        switch (this.lineIndex + 1)
        {
            case 1:
                return new WarningDialog(screen, button, parent);
            case 2:
                return new SettingsSavePanel(screen, button, parent);
            case 3:
                return new ImportPanel(screen, button, parent);
            case 4:
                return new DelayPanel(screen, button, parent);
            case 5:
                return new ShopClosePanel(screen, button, parent);
            case 6:
                return new VersionPanel(screen, button, parent);
            case 7:
                return new LeaderboardPanel(screen, button, parent);
            case 8:
                return new CreditsPanel(screen, button, parent);
            case 9:
                return new ShopPanel4(screen, button, parent);
            case 10:
                return new ShowDialogueHandler(screen, button, parent);
            case 11:
                return new ShowNoticeHandler(screen, button, parent);
            case 12:
                return new ShowTipHandler(screen, button, parent);
            case 13:
                return new ShowTripleHandler(screen, button, parent);
            case 14:
                return new ShowSingleHandler(screen, button, parent);
            case 15:
                return new EndOnlyHandler(screen, button, parent);
            case 16:
                return new ShowRewardHandler(screen, button, parent);
            case 17:
                return new GrantStatHandler(screen, button, parent);
            case 18:
                return new ShowMultiHandler(screen, button, parent);
            case 19:
                return new RewardClaimDialog(screen, button, parent);
            case 20:
                return new NoticeDialog(screen, button, parent);
            case 21:
                return new BatchRequestPanel(screen, button, parent);
            case 22:
                return new SimpleClosePanel(screen, button, parent);
            case 23:
                return new ListRequestPanel(screen, button, parent);
            case 24:
                return new EmptyClosePanel(screen, button, parent);
            case 25:
                return new PlainClosePanel(screen, button, parent);
            case 26:
                return new DetailRequestPanel(screen, button, parent);
            case 27:
                return new StatusClosePanel(screen, button, parent);
            case 28:
                return new ItemQueryPanel(screen, button, parent);
            case 29:
                return new ConfirmDeletePanel(screen, button, parent);
            case 30:
                return new HelpClosePanel(screen, button, parent);
            case 31:
                return new AccountPanel(screen, button, parent);
            case 32:
                return new ProfilePanel(screen, button, parent);
            case 33:
                return new PromptClosePanel(screen, button, parent);
            case 34:
                return new TipClosePanel(screen, button, parent);
            case 35:
                return new InfoClosePanel(screen, button, parent);
            case 36:
                return new MessageClosePanel(screen, button, parent);
            case 37:
                return new SearchPanel(screen, button, parent);
            case 38:
                return new ExportPanel(screen, button, parent);
            case 39:
                return new ReportClosePanel(screen, button, parent);
            case 40:
                return new LevelRequestPanel(screen, button, parent);
            case 41:
                return new CodeRequestPanel(screen, button, parent);
            case 42:
                return new RetryClosePanel(screen, button, parent);
            case 43:
                return new ErrorClosePanel(screen, button, parent);
            case 44:
                return new LinkPanel(screen, button, parent);
            case 45:
                return new LogClosePanel(screen, button, parent);
            case 46:
                return new ServerSelectPanel(screen, button, parent);
            case 47:
                return new HistoryPanel(screen, button, parent);
            case 48:
                return new RankPanel2(screen, button, parent);
            case 49:
                return new FriendPanel(screen, button, parent);
            case 50:
                return new GuildPanel(screen, button, parent);
            case 51:
                return new GiftClosePanel(screen, button, parent);
            case 52:
                return new MailClosePanel(screen, button, parent);
            case 53:
                return new TaskClosePanel(screen, button, parent);
            case 54:
                return new EventClosePanel(screen, button, parent);
            case 55:
                return new BannerPanel(screen, button, parent);
            case 56:
                return new TrophyClosePanel(screen, button, parent);
            case 57:
                return new ItemCreatePanel(screen, button, parent);
            case 58:
                return new MarketPanel(screen, button, parent);
            case 59:
                return new ChatPanel(screen, button, parent);
            case 60:
                return new CreditClosePanel(screen, button, parent);
            case 61:
                return new OptionsPanel2(screen, button, parent);
            case 62:
                return new ArchiveClosePanel(screen, button, parent);
            case 63:
                return new CouponPanel(screen, button, parent);
            case 64:
                return new ProgressClosePanel(screen, button, parent);
            case 65:
                return new SaveRecordPanel(screen, button, parent);
            case 66:
                return new UpdateRecordPanel(screen, button, parent);
            case 67:
                return new DeleteRecordPanel(screen, button, parent);
            case 68:
                return new LoadingClosePanel(screen, button, parent);
            case 69:
                return new WaitClosePanel(screen, button, parent);
            case 70:
                return new PlayPanel(screen, button, parent);
            case 71:
                return new SettingsPanel(screen, button, parent);
            case 72:
                return new ProfilePanel2(screen, button, parent);
            case 73:
                return new HelpPanel(screen, button, parent);
            case 74:
                return new RewardPanel2(screen, button, parent);
            case 75:
                return new ScorePanel(screen, button, parent);
            default:
                return null;
        }
    }

    /// <summary>
    /// The body runs only once: the null check on lines makes later calls do nothing, so the saved
    /// progress is read only on first load. The order of the Add calls defines the indexes
    /// CurrentLine uses. Inserting or removing an Add shifts every later line relative to lineIndex
    /// and to the flows CreateScene picks.
    /// </summary>
    public void EnsureLinesLoaded()
    {
        if (this.lines == null)
        {
            // Seeded before the list exists. A saved value outside 0..75 is not clamped and makes
            // CurrentLine index out of range.
            this.lineIndex = SaveManager2.GetInstance().GetProgressLevelValue();
            // Assigned inside the block so the null check above stops the table from being built,
            // or progress re-read, a second time.
            this.lines = new List<string>();
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("brSb5bee"));
            this.lines.Add(StringDecoder.nmx("bYeJ5bee"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("bpiG5bGx"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("bYW05bee"));
            this.lines.Add(StringDecoder.nmx("bYW05bee"));
            this.lines.Add(StringDecoder.nmx("bYW05bee"));
            this.lines.Add(StringDecoder.nmx("YKW/5bmz5Z+O"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx("briF6aOO5rS+"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("bben5qKw6Zeo"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("bpiG5bGx"));
            this.lines.Add(StringDecoder.nmx("bYeJ5bee"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("bLic5rih5Y+j"));
            this.lines.Add(StringDecoder.nmx("YJyA6YGT5YmR6Zeo"));
            this.lines.Add(StringDecoder.nmx("YJyA6YGT5YmR6Zeo"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx("YJyA6YGT5YmR6Zeo"));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            this.lines.Add(StringDecoder.nmx(""));
            // Index 75, the final entry, which has no matching case in CreateScene.
            this.lines.Add(StringDecoder.nmx("bYWo5Ymn57uI"));
        }
    }

    /// <summary>
    /// Loads on demand, so this may be the call that first seeds lineIndex from the save. List
    /// indexing throws ArgumentOutOfRangeException when lineIndex is negative or not below the list
    /// count.
    /// </summary>
    public string CurrentLine()
    {
        this.EnsureLinesLoaded();
        return this.lines[this.lineIndex];
    }

    /// <summary>
    /// Increments with no upper bound and writes the new value through SaveManager2 straight away,
    /// so progress survives a restart. From index 75 this moves to 76, past the end of the table.
    /// </summary>
    public void AdvanceLine()
    {
        this.lineIndex++;
        SaveManager2.GetInstance().SetProgressLevel(this.lineIndex);
        return;
    }
}
