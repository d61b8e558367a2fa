/// <summary>
/// Builds one dialogue-flow step per DialogFlow subclass. Each constructor hands the screen, the
/// button and an optional parent to the base, and a private nested actions class holds that step's
/// callbacks. The callbacks reach the game through a MainScreen held in Context, or through the
/// owning flow's host. Through it they show dialog text, fill and show the current team's active
/// members, change a combatant's stats or the team's gold, and queue combatants on SaveManager2's
/// pendingSaveItems. Most close callbacks advance ProgressTracker by one line and then dispatch
/// EventBus Code20 with a null payload, in that order. Context and Owner are public fields that the
/// parameterless constructors leave unset, so they must be assigned before any callback runs.
/// </summary>
public class RewardClaimDialog : DialogFlow {
    /// <summary>
    /// Passes all three arguments unchanged to DialogFlow. Because parent defaults to null, a step
    /// built without it gives the base no parent flow.
    /// </summary>
    public RewardClaimDialog(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Holds the reward step's callbacks. Its constructor takes nothing, so Context has to be
    /// filled in from outside after creation.
    /// </summary>
    private sealed class ClaimActions {
        /// <summary>
        /// Screen that ClaimReward acts on. It is dereferenced with no null check, so it must be
        /// set before that callback runs.
        /// </summary>
        public MainScreen Context;
        public ClaimActions() {
        }
        /// <summary>
        /// Applies a fixed reward to one named team member, queues that member and closes the step
        /// in a single call. The order is: show the dialog line, look up the member, heal with 200
        /// and the flag false, add 20 attack, 15 defense and 20 speed, queue, advance the tracker,
        /// then dispatch Code20.
        /// </summary>
        internal void ClaimReward() {
            Context.DialogPanel.ShowDialog(StringDecoder.obi(""), true);
            // The lookup result is used on the next line without a check, so the named member must
            // already be in the current team when this step runs.
            Combatant combatant = Context.GetCurrentTeam().FindMember(StringDecoder.obi("RbKJ6aao5YS/"));
            combatant.HealMaxHp(200, false);
            combatant.AddAtkBuff(20);
            combatant.AddDefBuff(15);
            combatant.AddSpdBuff(20);
            // This only queues the combatant and makes no SaveAll call here. CreateItem further
            // down queues and then calls SaveAll itself.
            SaveManager2.GetInstance().pendingSaveItems.Add(combatant);
            // The tracker is advanced before Code20 is dispatched, so by the time that event goes
            // out the progress line has already moved.
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class WarningDialog : DialogFlow {
    public WarningDialog(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Carries both its owning WarningDialog and a MainScreen, because its two callbacks reach the
    /// screen by different routes.
    /// </summary>
    private sealed class WarningActions {
        /// <summary>
        /// Needed only by ShowWarningText, which reads the dialog panel through this flow's host
        /// field.
        /// </summary>
        public WarningDialog Owner;
        public MainScreen Context;
        public WarningActions() {
        }
        /// <summary>
        /// Goes through Owner.host rather than Context, so Owner must be set for this callback even
        /// if Context is not.
        /// </summary>
        internal void ShowWarningText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.obk(""), true);
        }
        /// <summary>
        /// The only callback in this file that dispatches two events: first Code20 with no payload,
        /// then Code62 with the integer 1, after the tracker has advanced.
        /// </summary>
        internal void ConfirmWarning() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, 1);
        }
    }
}
public class NoticeDialog : DialogFlow {
    public NoticeDialog(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Same shape as WarningActions: one callback shows text through Owner.host and one closes
    /// through Context.
    /// </summary>
    private sealed class NoticeActions {
        public NoticeDialog Owner;
        public MainScreen Context;
        public NoticeActions() {
        }
        internal void ShowNoticeText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.obm(""), true);
        }
        /// <summary>
        /// Unlike ConfirmWarning, this close path sends Code20 alone and no Code62.
        /// </summary>
        internal void CloseNotice() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class BatchRequestPanel : DialogFlow {
    public BatchRequestPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Five callbacks. Two fill active members before showing the team, two show a team panel with
    /// no member preparation, and one closes the step.
    /// </summary>
    private sealed class BatchRequestActions {
        public MainScreen Context;
        public BatchRequestPanel Owner;
        public BatchRequestActions() {
        }
        /// <summary>
        /// Fills the third slot of PrepareActiveMembers with three entries and leaves the first two
        /// null. It then shows the team with the value 3 and a one-entry array, so the 3 is not the
        /// number of entries passed.
        /// </summary>
        internal void SendBatchHeaders() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.obo("iJ2o6LaK"), StringDecoder.obo(""), StringDecoder.obo("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.obo("")});
        }
        /// <summary>
        /// Calls ShowTeamPanel instead of ShowAndRecordTeam and does not call PrepareActiveMembers
        /// first.
        /// </summary>
        internal void SendBatchPayloadA() {
            Owner.ShowTeamPanel(3, new string[]{StringDecoder.obp("")});
        }
        /// <summary>
        /// Same shape as SendBatchPayloadA. Only the StringDecoder method that supplies the text
        /// differs.
        /// </summary>
        internal void SendBatchPayloadB() {
            Owner.ShowTeamPanel(3, new string[]{StringDecoder.obq("")});
        }
        /// <summary>
        /// Fills the second slot, not the third, and puts a dialog line between preparing the
        /// members and showing them. The display array has three entries but is still paired with
        /// 3.
        /// </summary>
        internal void SendTokenRequest() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, new string[]{StringDecoder.obr("IKKB56yZ"), StringDecoder.obr("")}, null);
            Context.DialogPanel.ShowDialog(StringDecoder.obr(""), true);
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.obr(""), StringDecoder.obr("LYav5Y+z5Liw"), StringDecoder.obr("")});
        }
        /// <summary>
        /// Closes the batch step with the usual advance-then-dispatch pair.
        /// </summary>
        internal void CloseBatchPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class SimpleClosePanel : DialogFlow {
    /// <summary>
    /// Forwards to DialogFlow like every other constructor here, and adds no state of its own.
    /// </summary>
    public SimpleClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Holds only a Context field, since its single callback needs nothing from the owning flow.
    /// </summary>
    private sealed class SimpleCloseActions {
        public MainScreen Context;
        public SimpleCloseActions() {
        }
        /// <summary>
        /// Advances the progress line by one and then dispatches Code20 with a null payload.
        /// </summary>
        internal void CloseSimplePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ListRequestPanel : DialogFlow {
    public ListRequestPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Pairs a query callback that needs Owner for the team display with a close callback that
    /// needs only Context.
    /// </summary>
    private sealed class ListRequestActions {
        public MainScreen Context;
        public ListRequestPanel Owner;
        public ListRequestActions() {
        }
        /// <summary>
        /// Fills only the first slot of PrepareActiveMembers with one entry, leaving the other two
        /// null. It then shows the team with 3 and a single display entry.
        /// </summary>
        internal void SendListQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.obu("T4KF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.obu("")});
        }
        /// <summary>
        /// Must run after Context is set. Both calls dereference it, and the tracker moves before
        /// the event is sent.
        /// </summary>
        internal void CloseListPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class EmptyClosePanel : DialogFlow {
    public EmptyClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Has no Owner, so its callback cannot reach the flow's host and works through Context alone.
    /// </summary>
    private sealed class EmptyCloseActions {
        public MainScreen Context;
        public EmptyCloseActions() {
        }
        /// <summary>
        /// Same two steps as the other plain close callbacks: one line forward, then a Code20
        /// dispatch with a null payload.
        /// </summary>
        internal void CloseEmptyPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class PlainClosePanel : DialogFlow {
    public PlainClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Single-callback actions class, and its constructor leaves Context null until it is assigned.
    /// </summary>
    private sealed class PlainCloseActions {
        public MainScreen Context;
        public PlainCloseActions() {
        }
        /// <summary>
        /// Moves ProgressTracker on before notifying the EventBus, never the other way round.
        /// </summary>
        internal void ClosePlainPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class DetailRequestPanel : DialogFlow {
    public DetailRequestPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Three callbacks: two fill the first slot of PrepareActiveMembers before showing the team,
    /// and one closes.
    /// </summary>
    private sealed class DetailRequestActions {
        public MainScreen Context;
        public DetailRequestPanel Owner;
        public DetailRequestActions() {
        }
        /// <summary>
        /// Here the value 3 comes with a three-entry display array; in SendBatchHeaders the same 3
        /// comes with a single entry.
        /// </summary>
        internal void SendDetailQuery() {
            // Each callback draws its text from its own StringDecoder method, oby here and obz in
            // the next, so changing one callback's text leaves the other unchanged.
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.oby("KIKF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oby("o1/ni67lrZA="), StringDecoder.oby("o1/ogIHomY4="), StringDecoder.oby("o1/ogIHomY4=")});
        }
        /// <summary>
        /// Same first-slot pattern as SendDetailQuery, but passes 1 with a one-entry display array.
        /// </summary>
        internal void SendDetailFilter() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.obz("ioKF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.obz("")});
        }
        /// <summary>
        /// Ends the detail step. It does not touch the team members prepared by the other two
        /// callbacks.
        /// </summary>
        internal void CloseDetailPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class StatusClosePanel : DialogFlow {
    public StatusClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context is its only field and is read by the one close callback below.
    /// </summary>
    private sealed class StatusCloseActions {
        public MainScreen Context;
        public StatusCloseActions() {
        }
        /// <summary>
        /// Order matters here as in the other close paths: AdvanceLine first, then the Code20
        /// dispatch.
        /// </summary>
        internal void CloseStatusPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ItemQueryPanel : DialogFlow {
    public ItemQueryPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Both query callbacks fill the first slot with one entry and show the team with 1 and one
    /// entry.
    /// </summary>
    private sealed class ItemQueryActions {
        public MainScreen Context;
        public ItemQueryPanel Owner;
        public ItemQueryActions() {
        }
        /// <summary>
        /// Calls ShowAndRecordTeam through Owner, so both Context and Owner must be set before it
        /// runs.
        /// </summary>
        internal void SendItemQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.occ("g4KF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.occ("CF/nmb3omY4=")});
        }
        /// <summary>
        /// Matches SendItemQuery in every call. Only the decoder method, ocd instead of occ, and
        /// its arguments differ.
        /// </summary>
        internal void SendItemFilter() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.ocd("dIKF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.ocd("")});
        }
        /// <summary>
        /// Closes the item query step with one tracker line and one Code20 dispatch.
        /// </summary>
        internal void CloseItemPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ConfirmDeletePanel : DialogFlow {
    public ConfirmDeletePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Owner is used for the text callback and Context for the close callback.
    /// </summary>
    private sealed class ConfirmDeleteActions {
        public ConfirmDeletePanel Owner;
        public MainScreen Context;
        public ConfirmDeleteActions() {
        }
        /// <summary>
        /// Its body only shows a dialog line through Owner.host.
        /// </summary>
        internal void ShowDeleteText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.ocf(""), true);
        }
        /// <summary>
        /// Advances and dispatches exactly as the other close callbacks do. No item is touched.
        /// </summary>
        internal void CloseDeletePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class SettingsSavePanel : DialogFlow {
    public SettingsSavePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Both callbacks run through this class. The close path is split off into StaticCloseActions
    /// below.
    /// </summary>
    private sealed class SettingsSaveActions {
        public SettingsSavePanel Owner;
        public MainScreen Context;
        public SettingsSaveActions() {
        }
        /// <summary>
        /// Builds the overlay message with string.Concat from a decoded prefix, the integer 1
        /// written as the text "1", and a decoded suffix. It then passes 1, a four-entry array and
        /// null to LoadingOverlay.Show.
        /// </summary>
        internal void SaveSettings() {
            Owner.host.LoadingOverlay.Show(string.Concat(StringDecoder.och(""), 1, StringDecoder.och("")), 1, new string[]{StringDecoder.och(""), StringDecoder.och(""), StringDecoder.och(""), StringDecoder.och("")}, null);
            // Advances the tracker without any Code20 dispatch. Here the dispatch comes from
            // CloseStaticPanel, which in turn never advances.
            Context.ProgressTracker.AdvanceLine();
        }
        /// <summary>
        /// Uses Context rather than Owner.host, even though this class also holds Owner.
        /// </summary>
        internal void ShowSettingsText() {
            Context.DialogPanel.ShowDialog(StringDecoder.oci(""), true);
        }
    }
    /// <summary>
    /// Has no instance fields, so the single static Instance can serve every caller. The attribute
    /// marks the type as serializable for .NET.
    /// </summary>
    [System.Serializable]
    private sealed class StaticCloseActions {
        /// <summary>
        /// Static, so one handler value is shared across every SettingsSavePanel instead of being
        /// stored per flow.
        /// </summary>
        public static DialogueCallback SharedHandler;
        /// <summary>
        /// Created once when the type is initialized. Being readonly, it can never be replaced
        /// afterwards.
        /// </summary>
        public static readonly SettingsSavePanel.StaticCloseActions Instance = new SettingsSavePanel.StaticCloseActions();
        public StaticCloseActions() {
        }
        /// <summary>
        /// Sends Code20 only and never calls ProgressTracker, so closing through this path leaves
        /// the progress line where SaveSettings put it.
        /// </summary>
        internal void CloseStaticPanel() {
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class HelpClosePanel : DialogFlow {
    public HelpClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Plain close actions: one Context field and one callback.
    /// </summary>
    private sealed class HelpCloseActions {
        public MainScreen Context;
        public HelpCloseActions() {
        }
        /// <summary>
        /// AdvanceLine must see a non-null Context and ProgressTracker, or the Code20 dispatch on
        /// the next line is never reached.
        /// </summary>
        internal void CloseHelpPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class AccountPanel : DialogFlow {
    public AccountPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// The largest set after OptionsActions: a team query, a member addition, a text line and a
    /// close.
    /// </summary>
    private sealed class AccountActions {
        public MainScreen Context;
        public AccountPanel Owner;
        public AccountActions() {
        }
        /// <summary>
        /// Fills the first slot with one entry and shows three display entries with 3.
        /// </summary>
        internal void SendAccountQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.ocl("LYKF6YC4")}, null, null);
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.ocl(""), StringDecoder.ocl(""), StringDecoder.ocl("")});
        }
        /// <summary>
        /// Shows a dialog line first and then adds a member by decoded name. HistoryPanel below
        /// makes these two calls in the opposite order.
        /// </summary>
        internal void SaveAccountName() {
            Context.DialogPanel.ShowDialog(StringDecoder.ocm(""), true);
            Context.GetCurrentTeam().AddMemberByName(StringDecoder.ocm(""));
        }
        /// <summary>
        /// Reads the dialog panel through Owner.host, where SaveAccountName uses Context for the
        /// same kind of call.
        /// </summary>
        internal void ShowAccountText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.ocn(""), true);
        }
        /// <summary>
        /// Closes the account step. It does not undo the member added by SaveAccountName.
        /// </summary>
        internal void CloseAccountPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ProfilePanel : DialogFlow {
    public ProfilePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    private sealed class ProfileActions {
        public MainScreen Context;
        public ProfilePanel Owner;
        public ProfileActions() {
        }
        /// <summary>
        /// Fills the third slot with two entries and shows three display entries with 3.
        /// </summary>
        internal void SendProfileQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.ocp("jbKJ6aao5YS/"), StringDecoder.ocp("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.ocp("jbWB5YWJ"), StringDecoder.ocp("jq2k5pif"), StringDecoder.ocp("")});
        }
        /// <summary>
        /// Runs the shared close pair: the tracker moves one line, then Code20 goes out with no
        /// payload.
        /// </summary>
        internal void CloseProfilePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class PromptClosePanel : DialogFlow {
    public PromptClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Same layout as the other plain close classes, with Context as its only field.
    /// </summary>
    private sealed class PromptCloseActions {
        public MainScreen Context;
        public PromptCloseActions() {
        }
        /// <summary>
        /// No checks before the two calls, so Context must be assigned when this runs.
        /// </summary>
        internal void ClosePromptPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class TipClosePanel : DialogFlow {
    public TipClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context is public and unset by the constructor, so whoever creates this object supplies it.
    /// </summary>
    private sealed class TipCloseActions {
        public MainScreen Context;
        public TipCloseActions() {
        }
        /// <summary>
        /// Same advance-then-dispatch steps as every plain close callback in this file.
        /// </summary>
        internal void CloseTipPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class InfoClosePanel : DialogFlow {
    public InfoClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One field and one callback. There is no Owner because nothing here reads the flow's host.
    /// </summary>
    private sealed class InfoCloseActions {
        public MainScreen Context;
        public InfoCloseActions() {
        }
        /// <summary>
        /// Dispatches Code20 with null after moving the tracker.
        /// </summary>
        internal void CloseInfoPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class MessageClosePanel : DialogFlow {
    public MessageClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Single close callback, driven by Context alone.
    /// </summary>
    private sealed class MessageCloseActions {
        public MainScreen Context;
        public MessageCloseActions() {
        }
        /// <summary>
        /// The event is sent only after the tracker has moved, matching the other close paths.
        /// </summary>
        internal void CloseMessagePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class SearchPanel : DialogFlow {
    public SearchPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One query callback and one close callback.
    /// </summary>
    private sealed class SearchActions {
        public MainScreen Context;
        public SearchPanel Owner;
        public SearchActions() {
        }
        /// <summary>
        /// Two entries in the third slot, then three display entries shown with 3.
        /// </summary>
        internal void SendSearchQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.ocv("O4KF6YC4"), StringDecoder.ocv("OJ2o6LaK")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.ocv("NouP6Iul5qe/"), StringDecoder.ocv(""), StringDecoder.ocv("")});
        }
        /// <summary>
        /// Leaves the active members set by SendSearchQuery as they are and only advances and
        /// dispatches.
        /// </summary>
        internal void CloseSearchPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ExportPanel : DialogFlow {
    public ExportPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Owner serves the text callback, and Context serves the close callback.
    /// </summary>
    private sealed class ExportActions {
        public ExportPanel Owner;
        public MainScreen Context;
        public ExportActions() {
        }
        /// <summary>
        /// Only displays a line of text via the flow's host; nothing is written out here.
        /// </summary>
        internal void ShowExportText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.ocx(""), true);
        }
        /// <summary>
        /// Closes the export step.
        /// </summary>
        internal void CloseExportPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ReportClosePanel : DialogFlow {
    public ReportClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Plain close actions with a Context field only.
    /// </summary>
    private sealed class ReportCloseActions {
        public MainScreen Context;
        public ReportCloseActions() {
        }
        /// <summary>
        /// The tracker advance comes first, then the Code20 dispatch.
        /// </summary>
        internal void CloseReportPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ImportPanel : DialogFlow {
    public ImportPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Three callbacks that reach the screen through both Owner and Context.
    /// </summary>
    private sealed class ImportActions {
        public ImportPanel Owner;
        public MainScreen Context;
        public ImportActions() {
        }
        /// <summary>
        /// Shows a team panel without preparing members first, as the two batch payload callbacks
        /// do.
        /// </summary>
        internal void SendImportData() {
            Owner.ShowTeamPanel(3, new string[]{StringDecoder.oda("")});
        }
        /// <summary>
        /// Dialog line first, then the named member is added, the same order as SaveAccountName.
        /// </summary>
        internal void SendImportName() {
            Context.DialogPanel.ShowDialog(StringDecoder.odb(""), true);
            Context.GetCurrentTeam().AddMemberByName(StringDecoder.odb("rLKJ6aao5YS/"));
        }
        /// <summary>
        /// Closes the import step without removing the member added by SendImportName.
        /// </summary>
        internal void CloseImportPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class LevelRequestPanel : DialogFlow {
    public LevelRequestPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// A single query callback and a close callback.
    /// </summary>
    private sealed class LevelRequestActions {
        public MainScreen Context;
        public LevelRequestPanel Owner;
        public LevelRequestActions() {
        }
        /// <summary>
        /// One entry in the third slot, then one display entry shown with 1.
        /// </summary>
        internal void SendLevelQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odd("24mn5oOFX+aYk+WuieeruQ==")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.odd("24mn5oOFX+WIuuWuog==")});
        }
        /// <summary>
        /// Advances the tracker and raises Code20 for the level step.
        /// </summary>
        internal void CloseLevelPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class CodeRequestPanel : DialogFlow {
    public CodeRequestPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Two query callbacks that each take their text from their own decoder, odf and odg.
    /// </summary>
    private sealed class CodeRequestActions {
        public MainScreen Context;
        public CodeRequestPanel Owner;
        public CodeRequestActions() {
        }
        /// <summary>
        /// One third-slot entry and one display entry, shown with 1.
        /// </summary>
        internal void SendCodeQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odf("trKJ56OQ")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.odf("")});
        }
        /// <summary>
        /// Fills the third slot with three entries and shows three display entries with 3.
        /// </summary>
        internal void SendCodeDetails() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odg("rbKJ56OQ"), StringDecoder.odg("roKF6YC4"), StringDecoder.odg("rZ2o6LaK")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.odg(""), StringDecoder.odg(""), StringDecoder.odg("oq2P6KW/6aOO")});
        }
        /// <summary>
        /// Closes the code step after either query.
        /// </summary>
        internal void CloseCodePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class RetryClosePanel : DialogFlow {
    public RetryClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class RetryCloseActions {
        public MainScreen Context;
        public RetryCloseActions() {
        }
        /// <summary>
        /// The same advance-then-notify pair, with a null payload on the event.
        /// </summary>
        internal void CloseRetryPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ErrorClosePanel : DialogFlow {
    public ErrorClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Another single-callback close class. Context must be set before use.
    /// </summary>
    private sealed class ErrorCloseActions {
        public MainScreen Context;
        public ErrorCloseActions() {
        }
        /// <summary>
        /// Moves the tracker, then sends Code20.
        /// </summary>
        internal void CloseErrorPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class LinkPanel : DialogFlow {
    public LinkPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Holds Owner for the text line and Context for closing.
    /// </summary>
    private sealed class LinkActions {
        public LinkPanel Owner;
        public MainScreen Context;
        public LinkActions() {
        }
        /// <summary>
        /// Shows a dialog line through Owner.host.
        /// </summary>
        internal void ShowLinkText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.odk(""), true);
        }
        /// <summary>
        /// Closes the link step.
        /// </summary>
        internal void CloseLinkPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class LogClosePanel : DialogFlow {
    public LogClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class LogCloseActions {
        public MainScreen Context;
        public LogCloseActions() {
        }
        /// <summary>
        /// The same two steps as the other close paths.
        /// </summary>
        internal void CloseLogPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ServerSelectPanel : DialogFlow {
    public ServerSelectPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Three query callbacks, each of which rebuilds the third slot before showing the team, plus a
    /// text callback and a close.
    /// </summary>
    private sealed class ServerSelectActions {
        public MainScreen Context;
        public ServerSelectPanel Owner;
        public ServerSelectActions() {
        }
        /// <summary>
        /// Two entries in the third slot, shown with 3 and a single display entry.
        /// </summary>
        internal void SendServerList() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odn(""), StringDecoder.odn("LpegX+ijtOaWueaAnQ==")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.odn("pl/lt6jnhoo=")});
        }
        /// <summary>
        /// One third-slot entry and one display entry, shown with 1.
        /// </summary>
        internal void SendServerPing() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odo("")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.odo("f5egX+ijtOaWueaAnQ==")});
        }
        /// <summary>
        /// Same one-and-one pattern as SendServerPing, using its own decoder method odp.
        /// </summary>
        internal void SendServerRegion() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.odp("UZ2o6LaK")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.odp("UZegX+ijtOaWueaAnQ==")});
        }
        /// <summary>
        /// Text callback routed through Owner.host.
        /// </summary>
        internal void ShowServerText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.odq(""), true);
        }
        /// <summary>
        /// Closes the server step whichever query ran before it.
        /// </summary>
        internal void CloseServerPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class HistoryPanel : DialogFlow {
    public HistoryPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Has no Owner field, because both callbacks work through Context alone.
    /// </summary>
    private sealed class HistoryActions {
        public MainScreen Context;
        public HistoryActions() {
        }
        /// <summary>
        /// Adds the member before showing the dialog line, the reverse of SaveAccountName and
        /// SendImportName.
        /// </summary>
        internal void SendHistoryQuery() {
            Context.GetCurrentTeam().AddMemberByName(StringDecoder.ods("iqO05pa55oCd"));
            Context.DialogPanel.ShowDialog(StringDecoder.ods(""), true);
        }
        /// <summary>
        /// Advances one line and sends Code20.
        /// </summary>
        internal void CloseHistoryPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class RankPanel2 : DialogFlow {
    public RankPanel2(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only actions for the rank step.
    /// </summary>
    private sealed class RankActions {
        public MainScreen Context;
        public RankActions() {
        }
        /// <summary>
        /// Same order as SendHistoryQuery: the member is added by name, then the dialog line is
        /// shown.
        /// </summary>
        internal void SendRankQuery() {
            Context.GetCurrentTeam().AddMemberByName(StringDecoder.odu("n4eV5769"));
            Context.DialogPanel.ShowDialog(StringDecoder.odu(""), true);
        }
        /// <summary>
        /// Closes the rank step without removing the added member.
        /// </summary>
        internal void CloseRankPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class FriendPanel : DialogFlow {
    public FriendPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One query callback and one close callback.
    /// </summary>
    private sealed class FriendActions {
        public MainScreen Context;
        public FriendPanel Owner;
        public FriendActions() {
        }
        /// <summary>
        /// Fills the first slot with two entries, while most query callbacks here fill the third.
        /// </summary>
        internal void SendFriendQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(new string[]{StringDecoder.odw("H4KF6YC4"), StringDecoder.odw("HJ6X5aaC57Wu")}, null, null);
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.odw("Hril5pyU"), StringDecoder.odw(""), StringDecoder.odw("")});
        }
        /// <summary>
        /// The usual tracker advance followed by the Code20 dispatch.
        /// </summary>
        internal void CloseFriendPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class DelayPanel : DialogFlow {
    public DelayPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only actions: a gold change and a close.
    /// </summary>
    private sealed class DelayActions {
        public MainScreen Context;
        public DelayActions() {
        }
        /// <summary>
        /// Shows a dialog line and then passes -300 to AddGold. Nothing here checks the team's
        /// current gold first, and the tracker does not move until CloseDelayPanel runs.
        /// </summary>
        internal void ApplyDelay() {
            Context.DialogPanel.ShowDialog(StringDecoder.ody(""), true);
            Context.GetCurrentTeam().AddGold(-300);
        }
        /// <summary>
        /// Runs separately from ApplyDelay, so the gold change and the progress advance are two
        /// distinct calls.
        /// </summary>
        internal void CloseDelayPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class GuildPanel : DialogFlow {
    public GuildPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Two query callbacks with different display sizes, and a close.
    /// </summary>
    private sealed class GuildActions {
        public MainScreen Context;
        public GuildPanel Owner;
        public GuildActions() {
        }
        /// <summary>
        /// Three entries in the third slot, then three display entries shown with 3.
        /// </summary>
        internal void SendGuildQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oea(""), StringDecoder.oea("WJ6X5aaC57Wu"), StringDecoder.oea("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oea("Wr2Z5YeM"), StringDecoder.oea("W5SQ54eD"), StringDecoder.oea("")});
        }
        /// <summary>
        /// Two third-slot entries, shown with 2 and a two-entry display array; here the first
        /// argument matches the number of entries.
        /// </summary>
        internal void SendGuildDetails() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oeb("46OO5Yed"), StringDecoder.oeb("")});
            Owner.ShowAndRecordTeam(2, new string[]{StringDecoder.oeb(""), StringDecoder.oeb("")});
        }
        /// <summary>
        /// Closes the guild step.
        /// </summary>
        internal void CloseGuildPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class GiftClosePanel : DialogFlow {
    public GiftClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Plain close actions for the gift step.
    /// </summary>
    private sealed class GiftCloseActions {
        public MainScreen Context;
        public GiftCloseActions() {
        }
        /// <summary>
        /// Tracker forward one line, then Code20 with null.
        /// </summary>
        internal void CloseGiftPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class MailClosePanel : DialogFlow {
    public MailClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class MailCloseActions {
        public MainScreen Context;
        public MailCloseActions() {
        }
        /// <summary>
        /// Same two calls in the same order as the other close paths.
        /// </summary>
        internal void CloseMailPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class TaskClosePanel : DialogFlow {
    public TaskClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Single close callback driven by Context.
    /// </summary>
    private sealed class TaskCloseActions {
        public MainScreen Context;
        public TaskCloseActions() {
        }
        /// <summary>
        /// Advances and dispatches. Context must not be null.
        /// </summary>
        internal void CloseTaskPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class EventClosePanel : DialogFlow {
    public EventClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Plain close actions with one field.
    /// </summary>
    private sealed class EventCloseActions {
        public MainScreen Context;
        public EventCloseActions() {
        }
        /// <summary>
        /// Closes the event step with the shared pair of calls.
        /// </summary>
        internal void CloseEventPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class BannerPanel : DialogFlow {
    public BannerPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One query callback and one close callback.
    /// </summary>
    private sealed class BannerActions {
        public MainScreen Context;
        public BannerPanel Owner;
        public BannerActions() {
        }
        /// <summary>
        /// Two third-slot entries, shown with 3 and three display entries.
        /// </summary>
        internal void SendBannerQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oeh(""), StringDecoder.oeh("/aO05pa55oCd")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oeh("/YGC5qKm"), StringDecoder.oeh("/YGC6a2F"), StringDecoder.oeh("")});
        }
        /// <summary>
        /// Closes the banner step.
        /// </summary>
        internal void CloseBannerPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class TrophyClosePanel : DialogFlow {
    public TrophyClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class TrophyCloseActions {
        public MainScreen Context;
        public TrophyCloseActions() {
        }
        /// <summary>
        /// Moves the tracker before the Code20 notification.
        /// </summary>
        internal void CloseTrophyPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ItemCreatePanel : DialogFlow {
    public ItemCreatePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only actions: one callback that edits and saves a member, and one close.
    /// </summary>
    private sealed class ItemCreateActions {
        public MainScreen Context;
        public ItemCreateActions() {
        }
        /// <summary>
        /// Looks up a member, replaces its imgName with decoded text, queues it and calls SaveAll.
        /// It is the only callback in this file that calls SaveAll, and it neither advances the
        /// tracker nor dispatches Code20.
        /// </summary>
        internal void CreateItem() {
            Combatant combatant = Context.GetCurrentTeam().FindMember(StringDecoder.oek("joeV5769"));
            combatant.imgName = StringDecoder.oek("EGFueXUy");
            // Queued before SaveAll, so the changed member is already in pendingSaveItems when
            // SaveAll runs.
            SaveManager2.GetInstance().pendingSaveItems.Add(combatant);
            SaveManager2.GetInstance().SaveAll();
        }
        /// <summary>
        /// The separate close callback that supplies the advance and dispatch CreateItem leaves
        /// out.
        /// </summary>
        internal void CloseItemCreatePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class MarketPanel : DialogFlow {
    public MarketPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One query callback and one close callback.
    /// </summary>
    private sealed class MarketActions {
        public MainScreen Context;
        public MarketPanel Owner;
        public MarketActions() {
        }
        /// <summary>
        /// Two third-slot entries, shown with 1 and a single display entry.
        /// </summary>
        internal void SendMarketQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oem(""), StringDecoder.oem("uKO05pa55oCd")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.oem("Pl/pu5Hnjovom4c=")});
        }
        /// <summary>
        /// Closes the market step.
        /// </summary>
        internal void CloseMarketPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ChatPanel : DialogFlow {
    public ChatPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// One query callback and one close callback.
    /// </summary>
    private sealed class ChatActions {
        public MainScreen Context;
        public ChatPanel Owner;
        public ChatActions() {
        }
        /// <summary>
        /// Three third-slot entries, shown with 3 and three display entries.
        /// </summary>
        internal void SendChatQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oeo("252o6LaK"), StringDecoder.oeo("2oeV5769"), StringDecoder.oeo("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oeo("1YuP6Iul5qe/"), StringDecoder.oeo("1Yqx6Ze06JG1"), StringDecoder.oeo("")});
        }
        /// <summary>
        /// Closes the chat step.
        /// </summary>
        internal void CloseChatPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ShopClosePanel : DialogFlow {
    public ShopClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Plain close actions.
    /// </summary>
    private sealed class ShopCloseActions {
        public MainScreen Context;
        public ShopCloseActions() {
        }
        /// <summary>
        /// Advances and dispatches as the other plain close callbacks do.
        /// </summary>
        internal void CloseShopPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class CreditClosePanel : DialogFlow {
    public CreditClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class CreditCloseActions {
        public MainScreen Context;
        public CreditCloseActions() {
        }
        /// <summary>
        /// Closes the credit step.
        /// </summary>
        internal void CloseCreditPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class OptionsPanel2 : DialogFlow {
    public OptionsPanel2(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// The largest action set in this file: five query callbacks, a text callback and a close
    /// callback.
    /// </summary>
    private sealed class OptionsActions {
        public MainScreen Context;
        public OptionsPanel2 Owner;
        public OptionsActions() {
        }
        /// <summary>
        /// Two third-slot entries, then one display entry shown with 3.
        /// </summary>
        internal void SendOptionQueryA() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oes(""), StringDecoder.oes("aKO05pa55oCd")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oes("")});
        }
        /// <summary>
        /// Same shape as SendOptionQueryA, with its own decoder method oet.
        /// </summary>
        internal void SendOptionQueryB() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oet(""), StringDecoder.oet("UaO05pa55oCd")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oet("")});
        }
        /// <summary>
        /// Same two-then-one shape, drawing from decoder oeu.
        /// </summary>
        internal void SendOptionQueryC() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oeu(""), StringDecoder.oeu("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oeu("")});
        }
        /// <summary>
        /// Three third-slot entries and three display entries, shown with 3.
        /// </summary>
        internal void SendOptionQueryD() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oev("oqO05pa55oCd"), StringDecoder.oev(""), StringDecoder.oev("raem6Z+z")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oev("rril5pyU"), StringDecoder.oev(""), StringDecoder.oev("")});
        }
        /// <summary>
        /// Passes the longest third-slot array in the file, with five entries, then shows three
        /// display entries with 3.
        /// </summary>
        internal void SendOptionQueryE() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.oew(""), StringDecoder.oew(""), StringDecoder.oew(""), StringDecoder.oew(""), StringDecoder.oew("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.oew(""), StringDecoder.oew(""), StringDecoder.oew("")});
        }
        /// <summary>
        /// Text line via Owner.host.
        /// </summary>
        internal void ShowOptionsText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.oex(""), true);
        }
        /// <summary>
        /// Sets AppConfig.IsMusicEnabled to true before advancing. It is the only close callback
        /// here that changes a global setting, and it does so on every close.
        /// </summary>
        internal void CloseOptionsPanel() {
            AppConfig.IsMusicEnabled = true;
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ArchiveClosePanel : DialogFlow {
    public ArchiveClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class ArchiveCloseActions {
        public MainScreen Context;
        public ArchiveCloseActions() {
        }
        /// <summary>
        /// Closes the archive step.
        /// </summary>
        internal void CloseArchivePanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class CouponPanel : DialogFlow {
    public CouponPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Both query callbacks chain SetOptions onto the result of ShowAndRecordTeam.
    /// </summary>
    private sealed class CouponActions {
        public MainScreen Context;
        public CouponPanel Owner;
        public CouponActions() {
        }
        /// <summary>
        /// Uses the return value of ShowAndRecordTeam to call SetOptions with two entries, so that
        /// call must return a non-null object here.
        /// </summary>
        internal void SendCouponQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.ofa("")});
            Owner.ShowAndRecordTeam(3, new string[]{StringDecoder.ofa(""), StringDecoder.ofa(""), StringDecoder.ofa("")}).SetOptions(new string[]{StringDecoder.ofa(""), StringDecoder.ofa("")});
        }
        /// <summary>
        /// One third-slot entry, shown with 1, then one option passed to SetOptions.
        /// </summary>
        internal void SendCouponCode() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.ofb("rous5a2k6KeJ")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.ofb("rIa354OI")}).SetOptions(new string[]{StringDecoder.ofb("r4qk6IWVLeawuOS5hQ==")});
        }
        /// <summary>
        /// Closes the coupon step.
        /// </summary>
        internal void CloseCouponPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class ProgressClosePanel : DialogFlow {
    public ProgressClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class ProgressCloseActions {
        public MainScreen Context;
        public ProgressCloseActions() {
        }
        /// <summary>
        /// Tracker forward, then Code20.
        /// </summary>
        internal void CloseProgressPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class SaveRecordPanel : DialogFlow {
    public SaveRecordPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// No close callback here; SaveRecord does the whole step.
    /// </summary>
    private sealed class SaveRecordActions {
        public MainScreen Context;
        public SaveRecordActions() {
        }
        /// <summary>
        /// Five steps in one call: find the member, queue it, show a dialog line, advance the
        /// tracker, dispatch Code20.
        /// </summary>
        internal void SaveRecord() {
            Combatant combatant = Context.GetCurrentTeam().FindMember(StringDecoder.ofe("PoKF6YC4"));
            SaveManager2.GetInstance().pendingSaveItems.Add(combatant);
            Context.DialogPanel.ShowDialog(StringDecoder.ofe(""), true);
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class UpdateRecordPanel : DialogFlow {
    public UpdateRecordPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Single-callback actions, like SaveRecordActions.
    /// </summary>
    private sealed class UpdateRecordActions {
        public MainScreen Context;
        public UpdateRecordActions() {
        }
        /// <summary>
        /// The same five steps as SaveRecord, differing only in the decoder and the member looked
        /// up.
        /// </summary>
        internal void UpdateRecord() {
            Combatant combatant = Context.GetCurrentTeam().FindMember(StringDecoder.ofg(""));
            SaveManager2.GetInstance().pendingSaveItems.Add(combatant);
            Context.DialogPanel.ShowDialog(StringDecoder.ofg(""), true);
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class DeleteRecordPanel : DialogFlow {
    public DeleteRecordPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Single-callback actions, like the two record classes above.
    /// </summary>
    private sealed class DeleteRecordActions {
        public MainScreen Context;
        public DeleteRecordActions() {
        }
        /// <summary>
        /// Queues the found member on pendingSaveItems just as SaveRecord does. Nothing in its body
        /// removes the member.
        /// </summary>
        internal void DeleteRecord() {
            Combatant combatant = Context.GetCurrentTeam().FindMember(StringDecoder.ofi("B7KJ6aao5YS/"));
            SaveManager2.GetInstance().pendingSaveItems.Add(combatant);
            Context.DialogPanel.ShowDialog(StringDecoder.ofi(""), true);
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class LoadingClosePanel : DialogFlow {
    public LoadingClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class LoadingCloseActions {
        public MainScreen Context;
        public LoadingCloseActions() {
        }
        /// <summary>
        /// Closes the loading step.
        /// </summary>
        internal void CloseLoadingPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class WaitClosePanel : DialogFlow {
    public WaitClosePanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// Context-only close actions.
    /// </summary>
    private sealed class WaitCloseActions {
        public MainScreen Context;
        public WaitCloseActions() {
        }
        /// <summary>
        /// Same advance-then-dispatch pair.
        /// </summary>
        internal void CloseWaitPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
public class VersionPanel : DialogFlow {
    public VersionPanel(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent) {
    }
    /// <summary>
    /// A query callback, a text callback and a close callback.
    /// </summary>
    private sealed class VersionActions {
        public MainScreen Context;
        public VersionPanel Owner;
        public VersionActions() {
        }
        /// <summary>
        /// One third-slot entry and one display entry, shown with 1.
        /// </summary>
        internal void SendVersionQuery() {
            Context.GetCurrentTeam().PrepareActiveMembers(null, null, new string[]{StringDecoder.ofm("z4KF6YC4")});
            Owner.ShowAndRecordTeam(1, new string[]{StringDecoder.ofm("zLGf5oqk6Zmi")});
        }
        /// <summary>
        /// Text line via Owner.host.
        /// </summary>
        internal void ShowVersionText() {
            Owner.host.DialogPanel.ShowDialog(StringDecoder.ofn(""), true);
        }
        /// <summary>
        /// Closes the version step with one tracker line and a Code20 dispatch.
        /// </summary>
        internal void CloseVersionPanel() {
            Context.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        }
    }
}
