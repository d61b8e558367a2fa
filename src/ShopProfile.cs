/// <summary>
/// Configures a CardDeck at construction with a title, 21 cards, 15 verbs, 11 suffixes and three
/// tier lists, passing every literal through StringDecoder.nps. GetSubtitle uses StringDecoder.npt,
/// and GetTooltip uses the static LookupShopLabel with StringDecoder.npu; both ask the owner's
/// current city for GetProLevel on each call, so they change with the level without rebuilding the
/// deck.
/// </summary>
public class ShopProfile : CardDeck
{
    public ShopProfile(GameScreen screen, string name, Card.CardKind kind) : base(screen, name, kind)
    {
        SetTitle(StringDecoder.nps(""));
        // The first four cards share their second, third and fourth literals; the named ones recur
        // in tier 1 below.
        AddCard(StringDecoder.nps("MICa6IeC5ouz"), StringDecoder.nps("6zAw"), StringDecoder.nps("6Q=="), StringDecoder.nps("6g=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("6zAw"), StringDecoder.nps("6Q=="), StringDecoder.nps("6g=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("6zAw"), StringDecoder.nps("6Q=="), StringDecoder.nps("6g=="));
        AddCard(StringDecoder.nps("MIeR5Yia5ouz"), StringDecoder.nps("6zAw"), StringDecoder.nps("6Q=="), StringDecoder.nps("6g=="));
        // Shares its second and third literals with the next four cards, but its fourth matches
        // the run above.
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAw"), StringDecoder.nps("6A=="), StringDecoder.nps("6g=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAw"), StringDecoder.nps("6A=="), StringDecoder.nps("7w=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAw"), StringDecoder.nps("6A=="), StringDecoder.nps("7w=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAw"), StringDecoder.nps("6A=="), StringDecoder.nps("7w=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAw"), StringDecoder.nps("6A=="), StringDecoder.nps("7w=="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7zAw"), StringDecoder.nps("6w=="), StringDecoder.nps("6DU="));
        // This name and the next non-empty name both recur in tier 2 below.
        AddCard(StringDecoder.nps("MIeR5Yia5oqk6K+A"), StringDecoder.nps("7zAw"), StringDecoder.nps("6w=="), StringDecoder.nps("6DU="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7zAw"), StringDecoder.nps("6w=="), StringDecoder.nps("6DU="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("6DYwMA=="), StringDecoder.nps("6g=="), StringDecoder.nps("6jA="));
        AddCard(StringDecoder.nps("MIaJ5ouz"), StringDecoder.nps("6DYwMA=="), StringDecoder.nps("6g=="), StringDecoder.nps("6jA="));
        // Second literals vary within this last group, while the third literal changes only once,
        // after the third card.
        AddCard(StringDecoder.nps(""), StringDecoder.nps("6zAwMA=="), StringDecoder.nps("7Q=="), StringDecoder.nps("7TU="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("6jIwMA=="), StringDecoder.nps("7Q=="), StringDecoder.nps("7DA="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAwMA=="), StringDecoder.nps("7Q=="), StringDecoder.nps("7DA="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAwMA=="), StringDecoder.nps("7A=="), StringDecoder.nps("7DA="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TAwMA=="), StringDecoder.nps("7A=="), StringDecoder.nps("7DA="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7TUwMA=="), StringDecoder.nps("7A=="), StringDecoder.nps("7DA="));
        AddCard(StringDecoder.nps(""), StringDecoder.nps("7DAwMA=="), StringDecoder.nps("7A=="), StringDecoder.nps("7zA="));
        // Fifteen verb entries, three of them non-empty.
        AddVerbs(new string[]
        {
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps("MJO26ZOD5p6q"), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps(""), StringDecoder.nps("PpuY6JuH5ouz5aWX"), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps("PKKo6aOO5oiY6ZOg"), StringDecoder.nps(""), StringDecoder.nps("")
        });
        // Eleven suffix entries, only the second and third non-empty.
        AddSuffixes(new string[]
        {
            StringDecoder.nps(""), StringDecoder.nps("MZuH6IOG6YWS"), StringDecoder.nps("Pouu5b+D6YWS"), StringDecoder.nps(""),
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps("")
        });
        // Tiers 1 and 2 each hold nine entries and tier 3 holds eight; the non-empty ones reuse
        // first AddCard arguments above, so a rename must be made in both places.
        AddCardsToTier(1, new string[]
        {
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps("MICa6IeC5ouz"), StringDecoder.nps(""),
            StringDecoder.nps(""), StringDecoder.nps("MIeR5Yia5ouz"), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps("")
        });
        AddCardsToTier(2, new string[]
        {
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps("MIeR5Yia5oqk6K+A"), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps("MIaJ5ouz"),
            StringDecoder.nps("")
        });
        AddCardsToTier(3, new string[]
        {
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""),
            StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps(""), StringDecoder.nps("")
        });
    }

    public override string GetSubtitle()
    {
        // Only level 0 and the default pass non-empty literals; levels 1 to 4 share the empty one,
        // and any level above 4 or below 0 takes the default.
        switch (Owner.GetCurrentCity().GetProLevel())
        {
            case 0:
                return StringDecoder.npt("a6KG6ZifXzEwMA==");
            case 1:
                return StringDecoder.npt("");
            case 2:
                return StringDecoder.npt("");
            case 3:
                return StringDecoder.npt("");
            case 4:
                return StringDecoder.npt("");
            default:
                return StringDecoder.npt("ZI6M6ZeoXzEwMDAw");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup, which can also be called without a deck instance.
        return LookupShopLabel(Owner.GetCurrentCity().GetProLevel());
    }

    public static string LookupShopLabel(int level)
    {
        // Levels 0 to 6 have cases; only 1, 3 and 4 pass non-empty literals, and the default's
        // literal matches no case and covers a level of 7 or -1.
        switch (level)
        {
            case 0:
                return StringDecoder.npu("");
            case 1:
                return StringDecoder.npu("KKKG6Zif");
            case 2:
                return StringDecoder.npu("");
            case 3:
                return StringDecoder.npu("JKCC5Li7");
            case 4:
                return StringDecoder.npu("KJiB5Li7");
            case 5:
                return StringDecoder.npu("");
            case 6:
                return StringDecoder.npu("");
            default:
                return StringDecoder.npu("J46M6Zeo");
        }
    }
}
