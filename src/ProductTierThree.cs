/*
 * Builds the sixth-level product-tier battle stage: required level 61, difficulty 20, gold delta
 * 100, reward 500 and gift amount 3. The intro text passed to HandleAction is formatted with
 * stageLevel. TryEnterStage is called once the rewards are set. Three copies of a nine-name enemy
 * option set are added. BuildTeams defines seven three-slot teams in which each enemy name moves
 * one slot to the right from one team to the next.
 */
using UnityEngine;

public class ProductTierThree : BattleStageBase
{
    public ProductTierThree(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        this.stageLevel = 6;
        this.requiredLevel = 61;
        // stageLevel, assigned just above, is the value substituted into this formatted text.
        this.HandleAction(StringDecoder.nzs(""), string.Format(StringDecoder.nzs("jY+j5by557f15qKF5bSH5a6e5bWU55yf55qE5aSq5aSW5Y6J5a6z77yM5bWp5Ye755uy5ZC077yM55yf546E4pSA44CCauWtpueahOWHuueIkOS6hueahOatpuWnk+WHuueIkOS6hueahOi9pum8k+WIuueIkOS6hueahOWFteWZqOeIkOS6hueahOmHkemSsOeIkOS6huOAguaVsaDkvovkunM0OTnkur7lgLnlpb3osIPotCwc5pys5raI5pWw5Luj5biB5L+65bim5bmy50WFQ1nhublj5flso3pm6rlpLQCBZZJBqfnmoTmrabnu6/nrYnotLXph5EkJOmHkQ=="), this.stageLevel));
        this.emptySlot = StringDecoder.nzs("");
        this.speakerName = StringDecoder.nzs("vLme6Iy25Liw6Iy25Liw");
        this.footerText = StringDecoder.nzs("5b6Q5b6Q6Zeu55yf546E5Yih5bel77yM5oiR6K+d5LiN5aSa77yM5aW955yL54ix55yf5qyi55yf546E5Z+O5biC55qE5aS36Iy25Liw33");
        this.difficulty = 20;
        this.goldDelta = 100;
        this.reward = 500;
        // This call runs before giftAmount is set to 3, so during it giftAmount still holds its
        // earlier value.
        this.TryEnterStage();
        this.giftAmount = 3;
        // The nine-name set is rebuilt on each of the three passes, so MakeEnemyName runs 27
        // times.
        for (int i = 0 ; i < 3 ; i++) {
            this.AddOptionSet(new string[]{
                this.MakeEnemyName(StringDecoder.nzs("pLyf5a2Q")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("pIWs5Ya25qGT")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("")),
                this.MakeEnemyName(StringDecoder.nzs("pous5a2k6KeJ")),
            });
        }
    }
    /// <summary>
    /// Traced across the seven teams, a name first appears in slot 0, moves to slot 1 in the next
    /// team and to slot 2 in the one after, so each enemy stays for three consecutive teams.
    /// </summary>
    protected override void BuildTeams(){ this.AddTeam(new string[0x03] { StringDecoder.nzt("m/WJ6Iy25Liw"), this.emptySlot, this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzt(""), StringDecoder.nzt("m/WJ6Iy25Liw"), this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzt(""), StringDecoder.nzt(""), StringDecoder.nzt("m/WJ6Iy25Liw") });
 this.AddTeam(new string[0x03] { StringDecoder.nzt("PIWs5Ya25qGT"), StringDecoder.nzt(""), StringDecoder.nzt("") });
 this.AddTeam(new string[0x03] { StringDecoder.nzt("PK6L6YGl"), StringDecoder.nzt("PIWs5Ya25qGT"), StringDecoder.nzt("") });
 this.AddTeam(new string[0x03] { StringDecoder.nzt(""), StringDecoder.nzt("PK6L6YGl"), StringDecoder.nzt("PIWs5Ya25qGT") });
 this.AddTeam(new string[0x03] { StringDecoder.nzt(""), StringDecoder.nzt(""), StringDecoder.nzt("PK6L6YGl") }); }
}
