/*
 * Displays one Combatant: on its single accepted event the panel activates, stores the combatant
 * and fills the portrait sprite, name and five labeled lines from it.
 */
using App.Core;
using App.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class CharacterInfoPanel : PanelBase
{
    private void Start()
    {
    }

    public override void OnPanelEvent(EventBus.EventKind kind, object obj)
    {
        // Any other event kind is ignored; the payload is cast straight to Combatant, so a payload
        // of another type throws InvalidCastException.
        if (kind != EventBus.EventKind.Code56)
        {
            return;
        }
        base.gameObject.SetActive(true);
        this.combatant = (Combatant)obj;
        this.ShowCombatant(this.combatant);
    }

    private void Update()
    {
    }

    private void ShowCombatant(Combatant proto)
    {
        this.combatant = proto;
        this.PortraitImage.sprite = ResourceCache.GetInstance().GetSprite(proto.imgName);
        // The label names differ from what they show: StrengthText gets max HP, AgilityText
        // attack, IntellectText defense and VitalityText speed with buffs.
        this.StrengthText.text = (StringDecoder.osf("KL2T5YqbIA==") + proto.GetMaxHp());
        this.AgilityText.text = (StringDecoder.osf("KpS75Ye7IA==") + proto.GetAtk());
        this.IntellectText.text = (StringDecoder.osf("JZiy5b6hIA==") + proto.GetDef());
        this.VitalityText.text = (StringDecoder.osf("JYCf5bqmIA==") + proto.GetSpdWithBuff());
        this.NameText.text = proto.name;
        // A sex of 0 selects the first suffix, and every other value selects the second.
        this.GenderText.text = (StringDecoder.osf("KoCn5YirIA==") + ((proto.sex == 0) ? StringDecoder.osf("K5S3") : StringDecoder.osf("KaWz")));
    }

    public Text NameText;

    public Text StrengthText;

    public Text AgilityText;

    public Text IntellectText;

    public Text VitalityText;

    public Text GenderText;

    public Text ExtraTextA;

    public Text GoldText;

    public Text ExtraTextB;

    public Text DefenseText;

    public Text SpeedText;

    public Image PortraitImage;

    private Combatant combatant;
}
