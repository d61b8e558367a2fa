/*
 * Configures a battle stage entirely in its constructor. It sets the level and required level,
 * hands HandleAction a text formatted with stageLevel, and then sets speaker, footer, difficulty,
 * gold and reward values before TryEnterStage runs. Three identical sets of six enemy names
 * follow. BuildTeams supplies five three-slot teams that grow from one named member to three.
 */
using UnityEngine;

public class ProductTierFour : BattleStageBase
{
    public ProductTierFour(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        this.stageLevel = 4;
        this.requiredLevel = 47;
        // stageLevel is assigned first because it is the format argument here.
        this.HandleAction(StringDecoder.nzw(""), string.Format(StringDecoder.nzw("gV9sECDLBXdsICAlTExMpnrllqrli4scge+8jOOQ+07kvJrnn6XpgZPvvJE3phOhmI0hdeiusOW+lw7lrprph5Fq77yM54i4OSRPEsKhX9a8mQd75Liu5Yeo4oCc6L+Y5Y6G5pys5bqE55yf57uP5Lmx44CC4oCd5ZWl77yB56S85L6N5Ze955yf562J5aW90gDGT2Fz44CC5ZCm5YiZ5pyb5rqr44CC55yf546E5ZCI5ryg5pmaDSAp44CC"), this.stageLevel));
        this.emptySlot = StringDecoder.nzw("");
        this.speakerName = StringDecoder.nzw("enptZGl6aQ==");
        this.footerText = StringDecoder.nzw("5beh5oS/77yB55yf546E55YG5bey5Yiw77yB");
        this.difficulty = 17;
        this.goldDelta = 70;
        this.reward = 250;
        // This call runs before giftAmount is set to 2, so during it giftAmount still holds its
        // earlier value.
        this.TryEnterStage();
        this.giftAmount = 2;
        // Adds the same six-name set three times; MakeEnemyName is called afresh for each copy.
        for (int i = 0 ; i < 3 ; i++) {
            this.AddOptionSet(new string[]{
                this.MakeEnemyName(StringDecoder.nzw("ueeXtOeZ6qA=")),
                this.MakeEnemyName(StringDecoder.nzw("5IeV5769")),
                this.MakeEnemyName(StringDecoder.nzw("5IeV6Iq3")),
                this.MakeEnemyName(StringDecoder.nzw("")),
                this.MakeEnemyName(StringDecoder.nzw("lp6k$TU=")),
                this.MakeEnemyName(StringDecoder.nzw("guOv6aSD")),
            });
        }
    }
    /// <summary>
    /// Slots without an enemy get emptySlot, so every team array has exactly three entries.
    /// </summary>
    protected override void BuildTeams(){ this.AddTeam(new string[0x03] { StringDecoder.nzx("+4eV5769"), this.emptySlot, this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzx("741V5769"), StringDecoder.nzx("+4eV5769"), this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzx("K+eV6Iq3"), StringDecoder.nzx("741V5769"), StringDecoder.nzx("+4eV5769") });
 this.AddTeam(new string[0x03] { StringDecoder.nzx("jp6k"), StringDecoder.nzx("741V5769"), StringDecoder.nzx("741V6Iq3") });
 this.AddTeam(new string[0x03] { StringDecoder.nzx("guOv6aSD"), StringDecoder.nzx("jp6k"), StringDecoder.nzx("K+eV6Iq3") }); }
}
