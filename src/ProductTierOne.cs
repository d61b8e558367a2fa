/*
 * Sets up the first product-tier battle stage from its constructor: stage level 1, required level
 * 46, difficulty 3, gold delta 80, reward 150 and gift amount 1. HandleAction receives an intro
 * text formatted with stageLevel. Speaker and footer texts are set before TryEnterStage runs.
 * Three copies of a six-name enemy option set are then added. BuildTeams defines five three-slot
 * teams in which each new enemy enters the first slot and pushes the earlier ones one slot to the
 * right.
 */
using UnityEngine;

public class ProductTierOne : BattleStageBase
{
    public ProductTierOne(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        this.stageLevel = 1;
        this.requiredLevel = 46;
        // stageLevel must already be set here, because it is the argument substituted into the
        // formatted text.
        this.HandleAction(StringDecoder.nzq(""), string.Format(StringDecoder.nzq("kcWh5a2Q6LCC6LCC55yf55qE5Ye65bel5LqG77yM6L+Y6ZyA6KaB5Ye65Y675Lmw5omT5Y2w6Jm+77yM5ZaC77yM5aaC5p6c5bmy6ZyA6KaB546v5aKD6K+d77yMMOWPt+adkeaOouWxseS6uuW6l+OAguaWueS+v+eahOivnO+8jOiusOW+l+WumumHj+eOsOmHkemZpu+8jDIwMOS6uuawkeW4geWQju+8jOi/mOacieS4ieiuvueIsEJlbmNo5Y+v5Lul6YCJ5oup77yM5b2T54S277yM5aaC5p6c5pyJMTAw5Lq65rCR5biB5ZCO77yM5oCOTWFuZ2h1YeacieWPr+iDveetiee+pOaVsOacue+8jOm4oeWtkOaOouWxseeahOivneS7peWwhTUwMOS6uuawkeW4geOAggnjgo9uYW1l44KP44G844Gq44GL44Gj44Gf44KJ6Kez6KI944GX44Gm77yBYW1l44KP44G844Gq44GL44Gj44Gf44KJQWRtaW7oo4/lpIflkpLvvIE="), this.stageLevel));
        this.emptySlot = StringDecoder.nzq("");
        this.speakerName = StringDecoder.nzq("emdz");
        this.footerText = StringDecoder.nzq("55yf5rS+77yM5aW95aW56YGT44CC55yf5YO577yB6L+Y6ZyA6KaB5Ye65Y675Lmw5Y+q5LuO5bCP5ZaC5aS05Zqk5p2l55qE5Ye65p2l6YeG6LSt77yBYW1l5YCS6blj6LGD74G/77yBYW1l57q15biD5q2i5ZWh77yM6KaB5Lmw5Y+q5aSn5YyF6aOf5ZOBQWRtaW7lm7rlrprmmK/pg67nlJ/kuqfnmoTlpKflpbnphY3ov5jmnInlmpDlkKfmsZ/ph4zpnaLnmoTmipjlj6Dnoaznn7PmnbA=");
        this.difficulty = 3;
        this.goldDelta = 80;
        this.reward = 150;
        // This call comes after the stage values above but before giftAmount is set, so it sees
        // the reward of 150 and not yet the gift amount of 1.
        this.TryEnterStage();
        this.giftAmount = 1;
        // Each pass builds a fresh array with new MakeEnemyName results, so the three sets are
        // equal in content but separate objects.
        for (int i = 0 ; i < 3 ; i++) {
            this.AddOptionSet(new string[]{
                this.MakeEnemyName(StringDecoder.nzq("MLyf5a2Q")),
                this.MakeEnemyName(StringDecoder.nzq("PaO05pa55oCd")),
                this.MakeEnemyName(StringDecoder.nzq("")),
                this.MakeEnemyName(StringDecoder.nzq("PJ+p5Z2k")),
                this.MakeEnemyName(StringDecoder.nzq("PZab6L+96aOO")),
                this.MakeEnemyName(StringDecoder.nzq("PaO05raJ")),
            });
        }
    }
    /// <summary>
    /// The line-up shifts by one slot per team: the first team has one named enemy and two
    /// emptySlot entries, the second has two names and one emptySlot, and from the third team on
    /// all three slots hold names.
    /// </summary>
    protected override void BuildTeams()
    {
        this.AddTeam(new string[] {
            StringDecoder.nzr("HqO05pa55oCd"),
            this.emptySlot,
            this.emptySlot,
        });
        this.AddTeam(new string[] {
            StringDecoder.nzr("n9WZ6aOO"),
            StringDecoder.nzr("HqO05pa55oCd"),
            this.emptySlot,
        });
        this.AddTeam(new string[] {
            StringDecoder.nzr("lcGg6aOO"),
            StringDecoder.nzr("n9WZ6aOO"),
            StringDecoder.nzr("HqO05pa55oCd"),
        });
        this.AddTeam(new string[] {
            StringDecoder.nzr("Hpab6L+96aOO"),
            StringDecoder.nzr("lcGg6aOO"),
            StringDecoder.nzr("n9WZ6aOO"),
        });
        this.AddTeam(new string[] {
            StringDecoder.nzr("HqO05raJ"),
            StringDecoder.nzr("Hpab6L+96aOO"),
            StringDecoder.nzr("lcGg6aOO"),
        });
    }
}
