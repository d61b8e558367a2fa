/*
 * A clickable entry that gates the choice of ItemIndex and, once the choice is allowed and paid
 * for, dispatches EventBus Code62 with ItemIndex. OnButtonClicked, registered in Start, handles
 * three cases: outside forced map view it shows a message or offers a ticket-based move, clicking
 * the team's own position dispatches at once, and otherwise it prices the move from step distance
 * and opens a confirm choice that charges gold. The highlight tint follows whether the target
 * record's owner matches the current city's menPai.
 */
using UnityEngine;

public class ShopItemButton : ButtonBase {
    private UnityEngine.UI.Text label;
    private UnityEngine.UI.Image image;
    protected UnityEngine.UI.Text costLabel;
    public int ItemIndex;
    public int tier = 1;
    public ProgressRecord target;
    private GameScreen game;
    private void Start() {
        base.Start();
        Transform valueTransform = base.transform.Find("Value");
        if (valueTransform != null) {
            costLabel = valueTransform.GetComponent<UnityEngine.UI.Text>();
        }
        // Clicks through this listener go through the checks and costs below, whereas OnClick
        // dispatches with none of them.
        SetClickListener(OnButtonClicked);
    }
    public virtual DialogFlow GetAction(DialogFlow flow = null) {
        return null;
    }
    public override void OnRelease() {
    }
    public override void OnClick() {
        NotifyItemChosen();
    }
    protected virtual void NotifyItemChosen() {
        // Every successful path below ends here, passing ItemIndex as the event payload.
        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code62, ItemIndex);
    }
    public UnityEngine.UI.Text GetLabel() {
        if (label == null) {
            label = GetComponentInChildren<UnityEngine.UI.Text>();
        }
        return label;
    }
    public UnityEngine.UI.Image GetImage() {
        if (image == null) {
            image = GetComponentInChildren<UnityEngine.UI.Image>();
        }
        return image;
    }
    public void SetHighlighted(bool highlighted) {
        if (highlighted) {
            // Highlighted is orange and normal is black; both keep alpha at two thirds.
            GetImage().color = new Color(1, 0.4f, 0, 0.6666667f);
        } else {
            GetImage().color = new Color(0, 0, 0, 0.6666667f);
        }
    }
    private void OnButtonClicked() {
        // Outside forced map view no gold is charged: the click either shows a message and stops,
        // or may offer to spend a ticket.
        if (!owner.MapView.IsForced) {
            if (owner.MapView.GetCurrentCityItem().GetCityId() == StringDecoder.DecodeDialog("")) {
                owner.DialogPanel.ShowDialog(StringDecoder.DecodeDialog(""), true);
                return;
            }
            if (!AppConfig.IsDebugMode && this != owner.MapView.GetCurrentCityItem() && !AppConfig.IsSoundMuted) {
                // UseTravelTicket is passed as a callback, and it dispatches only if a ticket is
                // found.
                owner.DialogPanel.ShowChoice(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, UseTravelTicket, false);
            }
            return;
        }
        // Choosing the team's current position dispatches at once, with no dialog or cost.
        if (ItemIndex == owner.GetCurrentTeam().posIndex) {
            NotifyItemChosen();
            return;
        }
        // Cost is 30 gold per step, so 4 steps cost 120, or 180 on Hard after the 1.5 factor
        // below.
        int distance = owner.CalculateStepDistance(ItemIndex);
        int gold = distance * 30;
        cooldown = distance;
        // With a rebirth count of exactly 1 the move is free on Normal and Hard, and any other
        // stage shows nothing.
        if (SaveManager2.GetInstance().GetRebirthCount() == 1) {
            switch (AppConfig.CurrentStage) {
            case GameStage.Normal:
                owner.DialogPanel.ShowChoice(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, ConfirmFirstTripNormal, true);
                return;
            case GameStage.Hard:
                owner.DialogPanel.ShowChoice(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, ConfirmFirstTripHard, true);
                return;
            }
            return;
        }
        switch (AppConfig.CurrentStage) {
        case GameStage.Normal:
            owner.DialogPanel.ShowChoice(string.Format(StringDecoder.DecodeDialog(""), GetCityId(), gold), StringDecoder.DecodeDialog("94+W5raI"), gold + StringDecoder.DecodeDialog("9rik"), () => false, () => {
                // Gold is checked when the choice is confirmed, not when it opens, so spending in
                // between is respected. With too little gold, a prompt is shown and nothing is
                // dispatched.
                if (gold <= owner.GetCurrentTeam().GetGold()) {
                    owner.GetCurrentTeam().AddGold(-gold);
                    NotifyItemChosen();
                } else {
                    owner.DialogPanel.ShowPrompt(null, StringDecoder.DecodeGoldMessage(""), true);
                }
                return false;
            }, true);
            return;
        case GameStage.Hard:
            // Reassigned before the closure is built, so both the message and the charge use the
            // raised amount.
            gold = (int) (gold * 1.5f);
            owner.DialogPanel.ShowChoice(string.Format(StringDecoder.DecodeDialog(""), GetCityId(), gold), StringDecoder.DecodeDialog("94+W5raI"), gold + StringDecoder.DecodeDialog("9rik"), () => false, () => {
                if (gold <= owner.GetCurrentTeam().GetGold()) {
                    owner.GetCurrentTeam().AddGold(-gold);
                    NotifyItemChosen();
                } else {
                    owner.DialogPanel.ShowPrompt(null, StringDecoder.DecodeBoostedGoldMessage(""), true);
                }
                return false;
            }, true);
            return;
        }
    }
    public void SetGame(GameScreen screen) {
        game = screen;
    }
    public void RefreshTarget() {
        // Looks up by the current target's Name, so target must already be set; the record that
        // GameManager returns replaces it.
        target = GameManager.GetInstance().GetOrAddRecord(target.Name);
    }
    public void ResetState() {
        // Requires SetGame to have been called. The tint is highlighted only when the target has
        // an owner equal to the current city's menPai.
        SetHighlighted(target.Owner != null && game.GetCurrentCity() != null && target.Owner == game.GetCurrentCity().menPai);
    }
    public void SetLockVisible(bool visible) {
        if (costLabel != null) {
            costLabel.gameObject.SetActive(visible);
        }
    }
    public void DimLabel() {
        GetLabel().color = Color.gray;
    }
    private bool UseTravelTicket() {
        // On success, one ticket is removed, position level, enter flag and event count are
        // zeroed, and a save flag is set before dispatching. Without a ticket, only a prompt is
        // shown.
        if (owner.GetCurrentTeam().backpack.FindAny(StringDecoder.DecodeTicket(""), 1) != null) {
            owner.GetCurrentTeam().backpack.RemoveAny(StringDecoder.DecodeTicket(""), 1);
            owner.GetCurrentTeam().SetPosLevel(0);
            owner.GetCurrentTeam().SetIsEnter(0);
            owner.GetCurrentTeam().SetEventCount(0);
            SaveManager2.GetInstance().SetFlagB(true);
            NotifyItemChosen();
        } else {
            owner.DialogPanel.ShowPrompt(null, StringDecoder.DecodeTicket(""), true);
        }
        return false;
    }
    private bool ConfirmFirstTripNormal() {
        NotifyItemChosen();
        return false;
    }
    private bool ConfirmFirstTripHard() {
        NotifyItemChosen();
        return false;
    }
}
