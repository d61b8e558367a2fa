/// <summary>
/// Configures a CardDeck at construction with a title, 23 cards, 9 verbs, 12 suffixes and three
/// tier lists, passing every literal through StringDecoder.npv. GetSubtitle (through
/// StringDecoder.npw) and GetTooltip (through the static LookupRaidLabel and StringDecoder.npx)
/// both ask the owner's current city for GetProLevel on each call, so they follow the level when
/// called rather than when the deck was built.
/// </summary>
public class RaidProfile : CardDeck
{
    public RaidProfile(GameScreen screen, string name, Card.CardKind kind) : base(screen, name, kind)
    {
        SetTitle(StringDecoder.npv(""));
        // Most non-empty first arguments here recur in the tier lists below; the five named among
        // the first seven cards all appear in tier 1.
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bDAw"), StringDecoder.npv("bg=="), StringDecoder.npv("bQ=="));
        AddCard(StringDecoder.npv("triq6JCN5YmR5rOV"), StringDecoder.npv("bDAw"), StringDecoder.npv("bg=="), StringDecoder.npv("bQ=="));
        AddCard(StringDecoder.npv("urik6YCG5YmR6K+A"), StringDecoder.npv("bDAw"), StringDecoder.npv("bg=="), StringDecoder.npv("bQ=="));
        // Cards come in runs sharing their second, third and fourth literals; this card starts the
        // second run, of four.
        AddCard(StringDecoder.npv("uLiF6aOO6K+A"), StringDecoder.npv("ajAw"), StringDecoder.npv("bw=="), StringDecoder.npv("aA=="));
        AddCard(StringDecoder.npv("uLKQ6aOO5ZKS"), StringDecoder.npv("ajAw"), StringDecoder.npv("bw=="), StringDecoder.npv("aA=="));
        AddCard(StringDecoder.npv("uZa+6aOO5YmR5rOV"), StringDecoder.npv("ajAw"), StringDecoder.npv("bw=="), StringDecoder.npv("aA=="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("ajAw"), StringDecoder.npv("bw=="), StringDecoder.npv("aA=="));
        // Shares the second and third literals of the next three cards but not the fourth.
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bzIwMA=="), StringDecoder.npv("bA=="), StringDecoder.npv("bzU="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bzIwMA=="), StringDecoder.npv("bA=="), StringDecoder.npv("bDA="));
        AddCard(StringDecoder.npv("uriJ5Yaz5YmR5rOV"), StringDecoder.npv("bzIwMA=="), StringDecoder.npv("bA=="), StringDecoder.npv("bDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bzIwMA=="), StringDecoder.npv("bA=="), StringDecoder.npv("bDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bzYwMA=="), StringDecoder.npv("bA=="), StringDecoder.npv("bDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bzYwMA=="), StringDecoder.npv("bQ=="), StringDecoder.npv("bDA="));
        // This card and the next two pass the empty literal as second argument, unlike every other
        // card here.
        AddCard(StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("bQ=="), StringDecoder.npv("bTA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("bQ=="), StringDecoder.npv("ajA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("bQ=="), StringDecoder.npv("ajA="));
        AddCard(StringDecoder.npv("triq6JCN6ZqP6aOO5YmR"), StringDecoder.npv("bTIwMA=="), StringDecoder.npv("ag=="), StringDecoder.npv("ajA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bTIwMA=="), StringDecoder.npv("ag=="), StringDecoder.npv("azA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("bTYwMA=="), StringDecoder.npv("ag=="), StringDecoder.npv("azA="));
        // The next card differs from this one in its second and third literals, and the last two
        // cards repeat this card's second literal.
        AddCard(StringDecoder.npv(""), StringDecoder.npv("azAwMA=="), StringDecoder.npv("ag=="), StringDecoder.npv("aDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("ajAwMA=="), StringDecoder.npv("aw=="), StringDecoder.npv("aDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("azAwMA=="), StringDecoder.npv("aw=="), StringDecoder.npv("aDA="));
        AddCard(StringDecoder.npv(""), StringDecoder.npv("azAwMA=="), StringDecoder.npv("aw=="), StringDecoder.npv("aDA="));
        // Nine verb entries, only the third and fifth non-empty.
        AddVerbs(new string[]
        {
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("uZu05pqu5YmR"), StringDecoder.npv(""),
            StringDecoder.npv("to2G54OI5YmR"), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv("")
        });
        // All twelve suffix entries are the same empty literal.
        AddSuffixes(new string[]
        {
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("")
        });
        AddCardsToTier(1, new string[]
        {
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("triq6JCN5YmR5rOV"),
            StringDecoder.npv("urik6YCG5YmR6K+A"), StringDecoder.npv("uLiF6aOO6K+A"), StringDecoder.npv("uLKQ6aOO5ZKS"), StringDecoder.npv("uZa+6aOO5YmR5rOV"),
            StringDecoder.npv("")
        });
        // Tier 2 holds twelve entries; its non-empty ones reuse the first AddCard arguments of two
        // cards above, so a rename must change both places.
        AddCardsToTier(2, new string[]
        {
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv(""), StringDecoder.npv("uriJ5Yaz5YmR5rOV"), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("triq6JCN6ZqP6aOO5YmR")
        });
        // All eight tier 3 entries are the same empty literal.
        AddCardsToTier(3, new string[]
        {
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""),
            StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv(""), StringDecoder.npv("")
        });
    }

    public override string GetSubtitle()
    {
        // Levels 0 to 4 have cases and any other level takes the default, which has its own
        // non-empty literal; levels 1 and 2 pass the empty literal.
        switch (Owner.GetCurrentCity().GetProLevel())
        {
            case 0:
                return StringDecoder.npw("5KKG6ZifXzEwMA==");
            case 1:
                return StringDecoder.npw("");
            case 2:
                return StringDecoder.npw("");
            case 3:
                return StringDecoder.npw("5JiB5Li7XzIwMDA=");
            case 4:
                return StringDecoder.npw("6LCK5Li7XzUwMDA=");
            default:
                return StringDecoder.npw("646M6ZeoXzEwMDAw");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup so the tooltip uses the same mapping as any direct
        // caller.
        return LookupRaidLabel(Owner.GetCurrentCity().GetProLevel());
    }

    public static string LookupRaidLabel(int level)
    {
        // Levels 0 to 6 have cases; 0, 2 and 6 pass the empty literal, and the default's literal
        // matches no case, so level 7 or -1 gets its own literal.
        switch (level)
        {
            case 0:
                return StringDecoder.npx("");
            case 1:
                return StringDecoder.npx("dqKG6Zif");
            case 2:
                return StringDecoder.npx("");
            case 3:
                return StringDecoder.npx("eqCC5Li7");
            case 4:
                return StringDecoder.npx("dpiB5Li7");
            case 5:
                return StringDecoder.npx("erCK5Li7");
            case 6:
                return StringDecoder.npx("");
            default:
                return StringDecoder.npx("eY6M6Zeo");
        }
    }
}
