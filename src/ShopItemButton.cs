using UnityEngine;

public class ShopItemButton : ButtonBase {
    private UnityEngine.UI.Text label;
    private UnityEngine.UI.Image image;
    protected UnityEngine.UI.Text costLabel;
    public int ItemIndex;
    private void Start() {
        base.Start();
        Transform valueTransform = base.transform.Find("Value");
        if (valueTransform != null) {
            costLabel = valueTransform.GetComponent<UnityEngine.UI.Text>();
        }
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
            GetImage().color = new Color(1, 0.4f, 0, 0.6666667f);
        } else {
            GetImage().color = new Color(0, 0, 0, 0.6666667f);
        }
    }
    private void OnButtonClicked() {
        if (!owner.cityMap.isReady) {
            if (owner.cityMap.GetCurrentCity().GetCityId() == StringDecoder.DecodeDialog("")) {
                owner.dialogs.ShowTip(StringDecoder.DecodeDialog(""), true);
                return;
            }
            if (!AppConfig.IsDebugMode && this != owner.cityMap.GetCurrentCity() && !AppConfig.IsSoundMuted) {
                owner.dialogs.ShowConfirm(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, UseTravelTicket, false);
            }
            return;
        }
        if (ItemIndex == owner.GetPlayer().cityIndex) {
            NotifyItemChosen();
            return;
        }
        int distance = owner.GetDistance(ItemIndex);
        int gold = distance * 30;
        cooldown = distance;
        if (SaveManager2.GetInstance().GetRebirthCount() == 1) {
            switch (AppConfig.CurrentStage) {
            case GameStage.Normal:
                owner.dialogs.ShowConfirm(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, ConfirmFirstTripNormal, true);
                return;
            case GameStage.Hard:
                owner.dialogs.ShowConfirm(string.Format(StringDecoder.DecodeDialog(""), GetCityId()), StringDecoder.DecodeDialog("94+W5raI"), StringDecoder.DecodeDialog(""), () => false, ConfirmFirstTripHard, true);
                return;
            }
            return;
        }
        switch (AppConfig.CurrentStage) {
        case GameStage.Normal:
            owner.dialogs.ShowConfirm(string.Format(StringDecoder.DecodeDialog(""), GetCityId(), gold), StringDecoder.DecodeDialog("94+W5raI"), gold + StringDecoder.DecodeDialog("9rik"), () => false, () => {
                if (gold <= owner.GetPlayer().GetGold()) {
                    owner.GetPlayer().AddGold(-gold);
                    NotifyItemChosen();
                } else {
                    owner.dialogs.ShowAlert(null, StringDecoder.DecodeGoldMessage(""), true);
                }
                return false;
            }, true);
            return;
        case GameStage.Hard:
            gold = (int) (gold * 1.5f);
            owner.dialogs.ShowConfirm(string.Format(StringDecoder.DecodeDialog(""), GetCityId(), gold), StringDecoder.DecodeDialog("94+W5raI"), gold + StringDecoder.DecodeDialog("9rik"), () => false, () => {
                if (gold <= owner.GetPlayer().GetGold()) {
                    owner.GetPlayer().AddGold(-gold);
                    NotifyItemChosen();
                } else {
                    owner.dialogs.ShowAlert(null, StringDecoder.DecodeBoostedGoldMessage(""), true);
                }
                return false;
            }, true);
            return;
        }
    }
    private bool UseTravelTicket() {
        if (owner.GetPlayer().bag.FindItem(StringDecoder.DecodeTicket(""), 1) != null) {
            owner.GetPlayer().bag.RemoveItem(StringDecoder.DecodeTicket(""), 1);
            owner.GetPlayer().SetStepCount(0);
            owner.GetPlayer().SetDayCount(0);
            owner.GetPlayer().SetEventCount(0);
            SaveManager2.GetInstance().SetFlagB(true);
            NotifyItemChosen();
        } else {
            owner.dialogs.ShowAlert(null, StringDecoder.DecodeTicket(""), true);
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
