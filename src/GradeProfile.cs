/// <summary>
/// Configures a CardDeck at construction: it sets its Label, then adds cards, verbs and suffixes,
/// passing every literal through StringDecoder.npm. GetSubtitle and GetTooltip read GetProLevel
/// from the owner's current city on each call, so their text follows the level at that moment
/// rather than at construction. GetSubtitle maps the level through StringDecoder.npn, and
/// GetTooltip delegates to the static LookupTierLabel, which uses StringDecoder.npo, so each of the
/// three tables goes through its own StringDecoder method.
/// </summary>
public class GradeProfile : CardDeck
{
    public GradeProfile(GameScreen screen, string name, Card.CardKind kind) : base(screen, name, kind)
    {
        // Assigns Label directly, where the other decks call SetTitle.
        this.Label = StringDecoder.npm("qoKF5pmf5aSp");
        // Each AddCard takes four decoded strings; most first arguments are the same empty
        // literal, and runs of cards share their second, third and fourth literals, as these first
        // four do.
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fTAw"), StringDecoder.npm("fw=="), StringDecoder.npm("fA=="));
        AddCard(StringDecoder.npm("qbWB5YWJ5pap"), StringDecoder.npm("fTAw"), StringDecoder.npm("fw=="), StringDecoder.npm("fA=="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fTAw"), StringDecoder.npm("fw=="), StringDecoder.npm("fA=="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fTAw"), StringDecoder.npm("fw=="), StringDecoder.npm("fA=="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("ezAw"), StringDecoder.npm("fg=="), StringDecoder.npm("eQ=="));
        AddCard(StringDecoder.npm("qbKQ6aOO5ZKS"), StringDecoder.npm("ezAw"), StringDecoder.npm("fg=="), StringDecoder.npm("eQ=="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("eTAw"), StringDecoder.npm("fQ=="), StringDecoder.npm("fjU="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("eTAw"), StringDecoder.npm("fQ=="), StringDecoder.npm("fjU="));
        // Shares its second and third literals with the next four cards but has a different
        // fourth.
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fjYwMA=="), StringDecoder.npm("fA=="), StringDecoder.npm("fTA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fjYwMA=="), StringDecoder.npm("fA=="), StringDecoder.npm("fDA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fjYwMA=="), StringDecoder.npm("fA=="), StringDecoder.npm("fDA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fjYwMA=="), StringDecoder.npm("fA=="), StringDecoder.npm("fDA="));
        AddCard(StringDecoder.npm("qbWB5YWJ6YCd6IqS5pap"), StringDecoder.npm("fjYwMA=="), StringDecoder.npm("fA=="), StringDecoder.npm("fDA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fDIwMA=="), StringDecoder.npm("ew=="), StringDecoder.npm("fDA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fDIwMA=="), StringDecoder.npm("ew=="), StringDecoder.npm("ejA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fDIwMA=="), StringDecoder.npm("ew=="), StringDecoder.npm("ejA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("fDIwMA=="), StringDecoder.npm("ew=="), StringDecoder.npm("ejA="));
        AddCard(StringDecoder.npm(""), StringDecoder.npm("ezAwMA=="), StringDecoder.npm("ew=="), StringDecoder.npm("eTA="));
        // Eighteen verb entries, most of them the same empty literal.
        AddVerbs(new string[]
        {
            StringDecoder.npm("pqOO5rSb5YmR"), StringDecoder.npm(""), StringDecoder.npm("qJu05pqu5YmR"), StringDecoder.npm(""),
            StringDecoder.npm("qKC05qOY5YiA"), StringDecoder.npm("qpCr57ud5YiA"), StringDecoder.npm(""), StringDecoder.npm(""),
            StringDecoder.npm(""), StringDecoder.npm("qLK+6ZKi5ouz5aWX"), StringDecoder.npm(""), StringDecoder.npm(""),
            StringDecoder.npm(""), StringDecoder.npm(""), StringDecoder.npm(""), StringDecoder.npm(""),
            StringDecoder.npm(""), StringDecoder.npm("")
        });
        // Ten suffix entries; no AddCardsToTier lists follow, unlike the other decks.
        AddSuffixes(new string[]
        {
            StringDecoder.npm(""), StringDecoder.npm("p5uH6IOG6YWS"), StringDecoder.npm("qIuu5b+D6YWS"), StringDecoder.npm(""),
            StringDecoder.npm(""), StringDecoder.npm(""), StringDecoder.npm(""), StringDecoder.npm(""),
            StringDecoder.npm(""), StringDecoder.npm("")
        });
    }

    /// <summary>
    /// Levels 0 to 5 each have a case; the default returns the same literal as level 0, so a level
    /// of 6 or -1 shows the level-0 subtitle.
    /// </summary>
    public override string GetSubtitle()
    {
        switch (Owner.GetCurrentCity().GetProLevel())
        {
            case 0:
                return StringDecoder.npn("hqKG6ZifXzEwMA==");
            case 1:
                return StringDecoder.npn("");
            case 2:
                return StringDecoder.npn("iqCC5Li7XzgwMA==");
            case 3:
                return StringDecoder.npn("hpiB5Li7XzIwMDA=");
            case 4:
                return StringDecoder.npn("iq6X5Li7XzUwMDA=");
            case 5:
                return StringDecoder.npn("irKb5Li7XzEwMDAw");
            default:
                return StringDecoder.npn("hqKG6ZifXzEwMA==");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup so the same level-to-label mapping can be used without an
        // instance.
        return LookupTierLabel(Owner.GetCurrentCity().GetProLevel());
    }

    /// <summary>
    /// Covers levels 0 to 7; only levels 1, 3 and 4 pass non-empty literals, and the rest,
    /// including the default, pass the same empty literal.
    /// </summary>
    public static string LookupTierLabel(int level)
    {
        switch (level)
        {
            case 0:
                return StringDecoder.npo("");
            case 1:
                return StringDecoder.npo("+qKG6Zif");
            case 2:
                return StringDecoder.npo("");
            case 3:
                return StringDecoder.npo("9qCC5Li7");
            case 4:
                return StringDecoder.npo("+piB5Li7");
            case 5:
                return StringDecoder.npo("");
            case 6:
                return StringDecoder.npo("");
            case 7:
                return StringDecoder.npo("");
            default:
                return StringDecoder.npo("");
        }
    }
}
