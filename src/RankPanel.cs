//军衔卡组类
public class RankPanel : CardDeck
{
    /// <summary>
    /// The constructor builds the whole deck: after the base setup it sets the title, adds three
    /// groups of cards, then verbs and suffixes, and last assigns names to tiers 1, 2 and 3, with
    /// every string passed through StringDecoder.DecodeCard.
    /// </summary>
    public RankPanel(GameScreen screen, string title, Card.CardKind kind) : base(screen, title, kind)
    {
        // SetTitle runs after the base constructor and sets the title again from a decoded
        // literal.
        SetTitle(StringDecoder.DecodeCard(""));

        //第一档卡牌
        AddCard(StringDecoder.DecodeCard("Eb+F6aOO566t"), StringDecoder.DecodeCard("yzAw"), StringDecoder.DecodeCard("yQ=="), StringDecoder.DecodeCard("yg=="));
        // Each AddCard takes four decoded strings with the name first. The first group's seven
        // cards form two runs with identical trailing arguments, so the cards within a run differ
        // only by name.
        AddCard(StringDecoder.DecodeCard("EKOO6KGM6K+A"), StringDecoder.DecodeCard("yzAw"), StringDecoder.DecodeCard("yQ=="), StringDecoder.DecodeCard("yg=="));
        AddCard(StringDecoder.DecodeCard("HIWI6KGM5ZKS"), StringDecoder.DecodeCard("yzAw"), StringDecoder.DecodeCard("yQ=="), StringDecoder.DecodeCard("yg=="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zTAw"), StringDecoder.DecodeCard("yA=="), StringDecoder.DecodeCard("zw=="));
        AddCard(StringDecoder.DecodeCard("EaOC6aqo566t"), StringDecoder.DecodeCard("zTAw"), StringDecoder.DecodeCard("yA=="), StringDecoder.DecodeCard("zw=="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zTAw"), StringDecoder.DecodeCard("yA=="), StringDecoder.DecodeCard("zw=="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zTAw"), StringDecoder.DecodeCard("yA=="), StringDecoder.DecodeCard("zw=="));

        //第二档卡牌
        AddCard(StringDecoder.DecodeCard("HIeA54G16K+A"), StringDecoder.DecodeCard("zzAw"), StringDecoder.DecodeCard("yw=="), StringDecoder.DecodeCard("zw=="));
        // In this second group of eight cards, the two non-empty name literals reappear in the
        // tier 2 list below.
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zzAw"), StringDecoder.DecodeCard("yw=="), StringDecoder.DecodeCard("yDU="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zzAw"), StringDecoder.DecodeCard("yw=="), StringDecoder.DecodeCard("yDU="));
        AddCard(StringDecoder.DecodeCard("HL2x6Iie"), StringDecoder.DecodeCard("yDAwMA=="), StringDecoder.DecodeCard("yw=="), StringDecoder.DecodeCard("yzA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yDIwMA=="), StringDecoder.DecodeCard("yw=="), StringDecoder.DecodeCard("yzA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yDYwMA=="), StringDecoder.DecodeCard("yg=="), StringDecoder.DecodeCard("yzA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yDYwMA=="), StringDecoder.DecodeCard("yg=="), StringDecoder.DecodeCard("yjA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yDYwMA=="), StringDecoder.DecodeCard("yg=="), StringDecoder.DecodeCard("yjA="));

        //第三档卡牌
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yzQwMA=="), StringDecoder.DecodeCard("zQ=="), StringDecoder.DecodeCard("zTA="));
        // This third group has five cards, and its one non-empty name literal is repeated in the
        // tier 3 list.
        AddCard(StringDecoder.DecodeCard("HbiD5pif6YCQ5pyI"), StringDecoder.DecodeCard("yjIwMA=="), StringDecoder.DecodeCard("zQ=="), StringDecoder.DecodeCard("zDA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yzgwMA=="), StringDecoder.DecodeCard("zA=="), StringDecoder.DecodeCard("zDA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("yjIwMA=="), StringDecoder.DecodeCard("zA=="), StringDecoder.DecodeCard("zzA="));
        AddCard(StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("zTAwMA=="), StringDecoder.DecodeCard("zA=="), StringDecoder.DecodeCard("zzA="));

        //动作
        AddVerbs(new string[]
        {
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("H7WB5pyo5byT"), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("EJy457ud5byT"),
            StringDecoder.DecodeCard("Eb276KGM6KGj"), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("")
        });

        //后缀
        AddSuffixes(new string[]
        {
            StringDecoder.DecodeCard("EZuH6IOG6YWS"), StringDecoder.DecodeCard("Houu5b+D6YWS"), StringDecoder.DecodeCard("HoaK6IOG6YWS"),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard("HLCP5Yqb6Ziz5Li5"), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("")
        });

        //分档
        AddCardsToTier(1, new string[]
        {
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("Eb+F6aOO566t"),
            StringDecoder.DecodeCard("EKOO6KGM6K+A"), StringDecoder.DecodeCard("HIWI6KGM5ZKS"), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard("EaOC6aqo566t"), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("")
        });
        // The tier lists repeat the AddCard name literals: all four non-empty names from the first
        // group appear in tier 1, and the second group's two appear here. A renamed card's literal
        // must change in both places to keep them matched.
        AddCardsToTier(2, new string[]
        {
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("HIeA54G16K+A"),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("HL2x6Iie"),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard("")
        });
        // Tier 3's single non-empty literal is the third group's named card, and tiers 1, 2 and 3
        // follow the order in which the groups were added.
        AddCardsToTier(3, new string[]
        {
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard(""), StringDecoder.DecodeCard("HbiD5pif6YCQ5pyI"), StringDecoder.DecodeCard(""),
            StringDecoder.DecodeCard("")
        });
    }

    //按当前军衔返回副标题
    public override string GetSubtitle()
    {
        // The subtitle follows the current city's GetProLevel: cases 0 to 4 each have their own
        // literal, and any other value, including 5, 6 and negatives, falls to the default.
        switch (Owner.GetCurrentCity().GetProLevel())
        {
            case 0:
                return StringDecoder.DecodeSubtitle("/aKG6ZifXzEwMA==");
            case 1:
                return StringDecoder.DecodeSubtitle("");
            case 2:
                return StringDecoder.DecodeSubtitle("");
            case 3:
                return StringDecoder.DecodeSubtitle("/ZiB5Li7XzIwMDA=");
            case 4:
                return StringDecoder.DecodeSubtitle("");
            default:
                // The default covers every level above 4, so levels 5 and 6 need their own cases
                // here if their subtitles are to differ from the top one.
                return StringDecoder.DecodeSubtitle("/LC35Li7XzEwMDAw");
        }
    }

    //返回当前军衔名称
    public override string GetTooltip()
    {
        // Tooltip and subtitle read the same GetProLevel value, but RankNameOf distinguishes
        // levels up to 6 while GetSubtitle distinguishes only up to 4.
        return RankNameOf(Owner.GetCurrentCity().GetProLevel());
    }

    //按军衔序号返回名称
    public static string RankNameOf(int rank)
    {
        // Maps 0 to 6 to their own decoded literals, and any other number goes to the default.
        // Being public and static, it lets callers name a rank without a panel instance.
        switch (rank)
        {
            case 0:
                return StringDecoder.DecodeRank("");
            case 1:
                return StringDecoder.DecodeRank("JaKG6Zif");
            case 2:
                return StringDecoder.DecodeRank("Ko6M5LqL");
            case 3:
                return StringDecoder.DecodeRank("KaCC5Li7");
            case 4:
                return StringDecoder.DecodeRank("JZiB5Li7");
            case 5:
                return StringDecoder.DecodeRank("");
            case 6:
                return StringDecoder.DecodeRank("");
            default:
                // This default literal is shared by all ranks above 6 and by negative input.
                return StringDecoder.DecodeRank("JLC35Li7");
        }
    }
}
