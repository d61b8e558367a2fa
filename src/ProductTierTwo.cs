/*
 * Configures a product-tier battle stage with stage level 4, required level 29, difficulty 15,
 * gold delta 90, reward 250 and gift amount 3. Its constructor formats the intro text with
 * stageLevel for HandleAction, sets the texts and values, then calls TryEnterStage. Three copies
 * of a six-name enemy set follow. BuildTeams lists five three-slot teams, starting with one named
 * enemy and two emptySlot entries.
 */
using UnityEngine;

public class ProductTierTwo : BattleStageBase
{
    public ProductTierTwo(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        this.stageLevel = 4;
        this.requiredLevel = 29;
        // stageLevel is the argument substituted into this formatted string, so it is assigned
        // before this line.
        this.HandleAction(StringDecoder.nzu(""), string.Format(StringDecoder.nzu("kKWIuuWwhueahOaCsOWhlirkuIrorqHogJAquL3lpZkg5YWx6K65HeWlnU00JQXlm6Dku4vnu5nkuI7oorvvvIzku5bku4vnu4nmiJHlsIHkuIvmvI0x44CC5ZCs6K+057uZ5rWu6K6355qG5LmL5ZCO5Lya5ryU55S75LiA5Liv6I3+6Z2H77yM5aml5piv55qGIgte6Z+z5rK55Yiw5LqGMuOAguWPiOWtpuS8muS6m+W7uueBtQ4bV17jgILni4LmrbvkuYvliY3kuYvphbkbV0gb4oCc6Lef55m86L+H5p2l55qE44CCE+OAguiAjOWwveW+oeWNoRdXFA=="), this.stageLevel));
        this.emptySlot = StringDecoder.nzu("");
        this.speakerName = StringDecoder.nzu("555q655rWF");
        this.footerText = StringDecoder.nzu("j3VsaW5n");
        this.difficulty = 15;
        this.goldDelta = 90;
        this.reward = 250;
        // giftAmount is assigned only after this call, so TryEnterStage runs with its earlier
        // value.
        this.TryEnterStage();
        this.giftAmount = 3;
        for (int i = 0 ; i < 3 ; i++) {
            this.AddOptionSet(new string[]{
                this.MakeEnemyName(StringDecoder.nzu("h+ertOaxnw==")),
                this.MakeEnemyName(StringDecoder.nzu("Eaem5rWF")),
                this.MakeEnemyName(StringDecoder.nzu("")),
                this.MakeEnemyName(StringDecoder.nzu("E5SQ54eD")),
                this.MakeEnemyName(StringDecoder.nzu("H6OO5Yed")),
                this.MakeEnemyName(StringDecoder.nzu("Er2Z5YeM")),
            });
        }
    }
    /// <summary>
    /// The second team has one emptySlot, and the last three teams fill all three slots with names.
    /// </summary>
    protected override void BuildTeams(){ this.AddTeam(new string[0x03] { StringDecoder.nzv("kqem5rWF"), this.emptySlot, this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzv("kKea55G2"), StringDecoder.nzv("kqem5rWF"), this.emptySlot });
 this.AddTeam(new string[0x03] { StringDecoder.nzv("kJSQ54eD"), StringDecoder.nzv("kKea55G2"), StringDecoder.nzv("kqem5rWF") });
 this.AddTeam(new string[0x03] { StringDecoder.nzv("nKOO5Yed"), StringDecoder.nzv("kqem5rWF"), StringDecoder.nzv("kKea55G2") });
 this.AddTeam(new string[0x03] { StringDecoder.nzv("kb2Z5YeM"), StringDecoder.nzv("nKOO5Yed"), StringDecoder.nzv("kJSQ54eD") }); }
}
