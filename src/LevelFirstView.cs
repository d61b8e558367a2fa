/// <summary>
/// Defines concrete stages on top of BattleStageBase. Most of them set stageLevel, requiredLevel,
/// texts and prices, call TryEnterStage, add three option sets of six generated enemy names, and
/// override BuildTeams with five three-slot teams. ReturnStage and WelcomeStage only show text and
/// offer navigation. Higher stageLevel values lower the ScaleByDifficulty thresholds and raise
/// every reward formula.
/// </summary>
public class ArenaStage : BattleStageBase
{
    public ArenaStage(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        // stageLevel 3 halves the scaled thresholds, and the entry menu is only offered at
        // progress level 31 or more.
        stageLevel = 3;
        requiredLevel = 31;
        this.HandleAction(StringDecoder.nyt(""), string.Format(StringDecoder.nyt(""),stageLevel));
        speakerName = StringDecoder.nyt("");
        emptySlot = StringDecoder.nyt("");
        footerText = StringDecoder.nyt("");
        difficulty = 14;
        // A negative goldDelta makes onCubeTipReply reject teams whose sed exceeds 30.
        goldDelta = -30;
        reward = 250;
        TryEnterStage();
        // Assigned after TryEnterStage. The value is read only when option 3 is picked later, so
        // it is already set by then.
        giftAmount = 3;
        // Three option sets, each with six names from MakeEnemyName, so the random numbers can
        // differ between sets.
        for (int i = 0; i < 3; ++i)
        {
            this.AddOptionSet(this.MakeEnemyName(StringDecoder.nyt("")),
                this.MakeEnemyName(StringDecoder.nyt("")),
                this.MakeEnemyName(StringDecoder.nyt("")),
                this.MakeEnemyName(StringDecoder.nyt("")),
                this.MakeEnemyName(StringDecoder.nyt("")),
                this.MakeEnemyName(StringDecoder.nyt("")));
        }
    }

    protected override void BuildTeams()
    {
        // Five teams of three slots each, fought in order through currentTeamIndex. emptySlot
        // fills the unused slots, and AddTeam also replaces any name the player already has.
        this.AddTeam(StringDecoder.nyu("l62k5pif"), emptySlot, emptySlot);
        this.AddTeam(StringDecoder.nyu("lLWB5YWJ"), StringDecoder.nyu("l62k5pif"), emptySlot);
        this.AddTeam(StringDecoder.nyu("l62k5pif"), StringDecoder.nyu("lLWB5YWJ"), StringDecoder.nyu(""));
        this.AddTeam(StringDecoder.nyu("mpC95pyI"), StringDecoder.nyu("l62k5pif"), StringDecoder.nyu("lLWB5YWJ"));
        this.AddTeam(StringDecoder.nyu(""), StringDecoder.nyu("mpC95pyI"), StringDecoder.nyu(""));
    }
}
public class TownStage : BattleStageBase
{
    public TownStage(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        stageLevel = 1;
        requiredLevel = 1;
        this.HandleAction(StringDecoder.nyv(""), string.Format(StringDecoder.nyv(""), stageLevel));
        speakerName = StringDecoder.nyv("");
        emptySlot = StringDecoder.nyv("");
        footerText = StringDecoder.nyv("");
        // A positive goldDelta makes onCubeTipReply require a sed of at least 60 before the fight
        // is offered.
        goldDelta = 60;
        difficulty = 3;
        // A reward of 150 makes the fight fee 150 and the team-run cost 90.
        reward = 150;
        TryEnterStage();
        giftAmount = 1;
        for (int i = 0; i < 3; ++i)
        {
            this.AddOptionSet(this.MakeEnemyName(StringDecoder.nyv("eLyf5a2Q")),
                this.MakeEnemyName(StringDecoder.nyv("dYuP5aaN")),
                this.MakeEnemyName(StringDecoder.nyv("")),
                this.MakeEnemyName(StringDecoder.nyv("")),
                this.MakeEnemyName(StringDecoder.nyv("")),
                this.MakeEnemyName(StringDecoder.nyv("eKec5LqR")));
        }
    }

    protected override void BuildTeams()
    {
        this.AddTeam(StringDecoder.nyw("dYuP5aaN"), emptySlot, emptySlot);
        this.AddTeam(StringDecoder.nyw(""), StringDecoder.nyw("dYuP5aaN"), emptySlot);
        this.AddTeam(StringDecoder.nyw("eKec5LqR"), StringDecoder.nyw(""), StringDecoder.nyw("dYuP5aaN"));
        this.AddTeam(StringDecoder.nyw(""), StringDecoder.nyw(""), StringDecoder.nyw("eKec5LqR"));
        this.AddTeam(StringDecoder.nyw(""), StringDecoder.nyw(""), StringDecoder.nyw("eKec5LqR"));
    }
}
public class ReturnStage : BattleStageBase
{
    public ReturnStage(MainScreen controller,ShopItemButton container,DialogFlow view = null) : base(controller,container,view)
    {
        // Entering here only shows the action text, because the EnterStage override below skips
        // the level gate and the menu.
        this.HandleAction(StringDecoder.nyx(""), StringDecoder.nyx(""));
        TryEnterStage();
    }

    protected override void EnterStage()
    {
        ((StageNavigator)(object)parent).OfferNavigation();
    }
}
public class CaveStage : BattleStageBase
{
    public CaveStage(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        // stageLevel 4 scales the 0.4 threshold down to about 0.133 and heals 46%.
        stageLevel = 4;
        requiredLevel = 38;
        this.HandleAction(StringDecoder.nyy(""), string.Format(StringDecoder.nyy(""), stageLevel));
        speakerName = StringDecoder.nyy("");
        emptySlot = StringDecoder.nyy("");
        footerText = StringDecoder.nyy("");
        difficulty = 14;
        goldDelta = -25;
        // A reward of 400 makes the team-run cost 240.
        reward = 400;
        this.TryEnterStage();
        giftAmount = 3;
        for (int i = 0; i < 3; ++i)
        {
            this.AddOptionSet(this.MakeEnemyName(StringDecoder.nyy("")),
                this.MakeEnemyName(StringDecoder.nyy("")),
                this.MakeEnemyName(StringDecoder.nyy("")),
                this.MakeEnemyName(StringDecoder.nyy("")),
                this.MakeEnemyName(StringDecoder.nyy("")),
                this.MakeEnemyName(StringDecoder.nyy("")));
        }
    }

    protected override void BuildTeams()
    {
        this.AddTeam(StringDecoder.nyz(""), emptySlot, emptySlot);
        this.AddTeam(StringDecoder.nyz(""), StringDecoder.nyz(""), emptySlot);
        this.AddTeam(StringDecoder.nyz(""), StringDecoder.nyz(""), StringDecoder.nyz(""));
        this.AddTeam(StringDecoder.nyz(""), StringDecoder.nyz(""), StringDecoder.nyz(""));
        this.AddTeam(StringDecoder.nyz(""), StringDecoder.nyz(""), StringDecoder.nyz(""));
    }
}
public class WelcomeStage : BattleStageBase
{
    public WelcomeStage(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        // Shows the container's city id followed by a text, then offers navigation at once.
        // TryEnterStage is never called.
        AddMessage(StringDecoder.nzn(""), container.GetCityId() + StringDecoder.nzn(""), null);
        ((StageNavigator)(object)parent).OfferNavigation();
    }
}
public class ForestStage2 : BattleStageBase
{
    public ForestStage2(MainScreen controller, ShopItemButton container, DialogFlow view = null) : base(controller, container, view)
    {
        // With stageLevel 2 the 0.4 threshold scales to 0.4 × (1 - 2/6) ≈ 0.267.
        stageLevel = 2;
        requiredLevel = 16;
        this.HandleAction(StringDecoder.nzo(""), string.Format(StringDecoder.nzo(""), stageLevel));
        speakerName = StringDecoder.nzo("");
        emptySlot = StringDecoder.nzo("");
        footerText = StringDecoder.nzo("");
        difficulty = 8;
        goldDelta = 65;
        // A reward of 200 makes the fight fee 200 and the team-run cost 120.
        reward = 200;
        TryEnterStage();
        giftAmount = 2;
        for (int i = 0; i < 3; ++i)
        {
            this.AddOptionSet(this.MakeEnemyName(StringDecoder.nzo("pryf5a2Q")),
                this.MakeEnemyName(StringDecoder.nzo("")),
                this.MakeEnemyName(StringDecoder.nzo("")),
                this.MakeEnemyName(StringDecoder.nzo("q7S+6YGT5oms")),
                this.MakeEnemyName(StringDecoder.nzo("")),
                this.MakeEnemyName(StringDecoder.nzo("pKem6Z+z")));
        }
    }

    protected override void BuildTeams()
    {
        // The later teams reuse earlier names in other slots, so a member the player already owns
        // is blanked in every team where it appears.
        this.AddTeam(StringDecoder.nzp(""), emptySlot, emptySlot);
        this.AddTeam(StringDecoder.nzp(""), StringDecoder.nzp("NrS+6YGT5oms"), emptySlot);
        this.AddTeam(StringDecoder.nzp("Oaem6Z+z"), StringDecoder.nzp(""), StringDecoder.nzp("NrS+6YGT5oms"));
        this.AddTeam(StringDecoder.nzp(""), StringDecoder.nzp("Oaem6Z+z"), StringDecoder.nzp("NrS+6YGT5oms"));
        this.AddTeam(StringDecoder.nzp(""), StringDecoder.nzp(""), StringDecoder.nzp("Oaem6Z+z"));
    }
}
