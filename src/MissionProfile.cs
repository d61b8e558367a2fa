/// <summary>
/// Configures a CardDeck at construction: it sets the title, adds 23 cards, 15 verbs and 12
/// suffixes, then lists entries for tiers 1, 2 and 3, passing every literal through
/// StringDecoder.npp. GetSubtitle and GetTooltip query the owner's current city for GetProLevel on
/// each call, so they follow the level at the time of the call. Subtitles go through
/// StringDecoder.npq and tooltips through the static LookupMissionLabel with StringDecoder.npr, so
/// each table has its own StringDecoder method and a literal moved between tables is processed by a
/// different one.
/// </summary>
public class MissionProfile : CardDeck
{
    public MissionProfile(GameScreen screen, string name, Card.CardKind kind) : base(screen, name, kind)
    {
        SetTitle(StringDecoder.npp(""));
        // Cards are added in groups that repeat the same second, third and fourth literals; the
        // first six share one set.
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp("PZeL6aOO5pap"), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp("PbWB5YWJ5pap"), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp("PYqk5b+D5ZKS"), StringDecoder.npp("6TAw"), StringDecoder.npp("6w=="), StringDecoder.npp("6A=="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("7zAw"), StringDecoder.npp("6g=="), StringDecoder.npp("7Q=="));
        // Shares its third and fourth literals with the card above but has a different second.
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6jAwMA=="), StringDecoder.npp("6g=="), StringDecoder.npp("7Q=="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("7TAw"), StringDecoder.npp("6Q=="), StringDecoder.npp("7Q=="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("7TAw"), StringDecoder.npp("6Q=="), StringDecoder.npp("6jU="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("4zAw"), StringDecoder.npp("6Q=="), StringDecoder.npp("6TA="));
        // Named cards such as this one reappear by the same literal in a tier list below.
        AddCard(StringDecoder.npp("PbWB5YWJ6YCd6IqS5pap"), StringDecoder.npp("6jYwMA=="), StringDecoder.npp("6A=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6jYwMA=="), StringDecoder.npp("6A=="), StringDecoder.npp("6TA="));
        AddCard(StringDecoder.npp("PbS76KGA5pyv"), StringDecoder.npp("6jYwMA=="), StringDecoder.npp("6A=="), StringDecoder.npp("6TA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6jYwMA=="), StringDecoder.npp("6A=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6jYwMA=="), StringDecoder.npp("6A=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TQwMA=="), StringDecoder.npp("7w=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TQwMA=="), StringDecoder.npp("7w=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6TQwMA=="), StringDecoder.npp("7w=="), StringDecoder.npp("6DA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6DIwMA=="), StringDecoder.npp("7w=="), StringDecoder.npp("7jA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("6DYwMA=="), StringDecoder.npp("7g=="), StringDecoder.npp("7TA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("7zUwMA=="), StringDecoder.npp("7g=="), StringDecoder.npp("7TA="));
        AddCard(StringDecoder.npp(""), StringDecoder.npp("7jAwMA=="), StringDecoder.npp("7g=="), StringDecoder.npp("7TA="));
        // Fifteen verb entries, five of them non-empty.
        AddVerbs(new string[]
        {
            StringDecoder.npp(""), StringDecoder.npp("PKC05qOY5YiA"), StringDecoder.npp("PpCr57ud5YiA"), StringDecoder.npp("Mpuq6Iie5YiA"),
            StringDecoder.npp("PaKF55eV5YiA"), StringDecoder.npp("PZeg5b+D5YiA"), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp("")
        });
        // Twelve suffix entries; only the second to fourth are non-empty.
        AddSuffixes(new string[]
        {
            StringDecoder.npp(""), StringDecoder.npp("M5uH6IOG6YWS"), StringDecoder.npp("PIuu5b+D6YWS"), StringDecoder.npp("PIaK6IOG6YWS"),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp("")
        });
        // Tier lists hold nine, eleven and nine entries; their non-empty entries reuse first
        // arguments of AddCard above, so renaming a card means changing both places to keep them
        // equal.
        AddCardsToTier(1, new string[]
        {
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp("PZeL6aOO5pap"),
            StringDecoder.npp("PbWB5YWJ5pap"), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp("PYqk5b+D5ZKS"),
            StringDecoder.npp("")
        });
        AddCardsToTier(2, new string[]
        {
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp("PbWB5YWJ6YCd6IqS5pap"), StringDecoder.npp(""),
            StringDecoder.npp("PbS76KGA5pyv"), StringDecoder.npp(""), StringDecoder.npp("")
        });
        // Every tier 3 entry is the same empty literal.
        AddCardsToTier(3, new string[]
        {
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""), StringDecoder.npp(""),
            StringDecoder.npp("")
        });
    }

    public override string GetSubtitle()
    {
        // Cases cover levels 0 to 4; levels 1, 2 and 4 and every other level fall to the same
        // empty literal, so only levels 0 and 3 pass non-empty literals.
        switch (Owner.GetCurrentCity().GetProLevel())
        {
            case 0:
                return StringDecoder.npq("+aKG6ZifXzEwMA==");
            case 1:
                return StringDecoder.npq("");
            case 2:
                return StringDecoder.npq("");
            case 3:
                return StringDecoder.npq("+ZiB5Li7XzIwMDA=");
            case 4:
                return StringDecoder.npq("");
            default:
                return StringDecoder.npq("");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup, which callers can also use with a level they supply.
        return LookupMissionLabel(Owner.GetCurrentCity().GetProLevel());
    }

    public static string LookupMissionLabel(int level)
    {
        // Levels 0 to 6 have cases; the default's literal matches no case, so a level of 7 or -1
        // gets a literal used by no listed level.
        switch (level)
        {
            case 0:
                return StringDecoder.npr("");
            case 1:
                return StringDecoder.npr("YKKG6Zif");
            case 2:
                return StringDecoder.npr("");
            case 3:
                return StringDecoder.npr("bKCC5Li7");
            case 4:
                return StringDecoder.npr("YJiB5Li7");
            case 5:
                return StringDecoder.npr("");
            case 6:
                return StringDecoder.npr("");
            default:
                return StringDecoder.npr("bLqE5Li7");
        }
    }
}
