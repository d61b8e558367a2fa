/*
 * A concrete CardDeck whose constructor adds its fixed data after the base constructor has already
 * built Lines and Extras. That data is a title, fifteen catalog entries, verb and suffix lists,
 * and three reward tiers for RollRewards. GetSubtitle and GetTooltip then choose text from the
 * owner's current city level.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class EnemyCardDeck : CardDeck
{

    public EnemyCardDeck(GameScreen screen, string key, Card.CardKind kind)
        : base(screen, key, kind)
    {
        base.SetTitle("楼兰蛇女派");
        // Catalog order follows these calls, and several entries share the same category, price
        // and effect values.
        base.AddCard("定神", StringDecoder.nqe("ZjAw"), StringDecoder.nqe("ZA=="), StringDecoder.nqe("Zw=="));
        base.AddCard(StringDecoder.nqe("s4eV5Zue6Zeq"), StringDecoder.nqe("ZjAw"), StringDecoder.nqe("ZA=="), StringDecoder.nqe("Zw=="));
        base.AddCard("日月密术", StringDecoder.nqe("YDAw"), StringDecoder.nqe("ZQ=="), StringDecoder.nqe("Yg=="));
        base.AddCard("鬼魅舞步", StringDecoder.nqe("ZTAwMA=="), StringDecoder.nqe("ZQ=="), StringDecoder.nqe("Yg=="));
        base.AddCard("身子不疲惫", StringDecoder.nqe("ZTAwMA=="), StringDecoder.nqe("Zg=="), StringDecoder.nqe("ZTU="));
        base.AddCard("心经", StringDecoder.nqe("ZTIwMA=="), StringDecoder.nqe("Zg=="), StringDecoder.nqe("ZjA="));
        base.AddCard("Уз", StringDecoder.nqe("ZTIwMA=="), StringDecoder.nqe("Zg=="), StringDecoder.nqe("ZjA="));
        base.AddCard("▓ред╞►", StringDecoder.nqe("ZTYwMA=="), StringDecoder.nqe("Zw=="), StringDecoder.nqe("ZzA="));
        base.AddCard("无重紧身", StringDecoder.nqe("ZTYwMA=="), StringDecoder.nqe("Zw=="), StringDecoder.nqe("ZzA="));
        base.AddCard("躯干歌水", StringDecoder.nqe("ZTYwMA=="), StringDecoder.nqe("Zw=="), StringDecoder.nqe("YDA="));
        base.AddCard("▓дтф╦еть", StringDecoder.nqe("ZzIwMA=="), StringDecoder.nqe("YA=="), StringDecoder.nqe("ZzA="));
        base.AddCard("豹脊蛇部", StringDecoder.nqe("ZzIwMA=="), StringDecoder.nqe("YA=="), StringDecoder.nqe("YTA="));
        base.AddCard("呼吸精通", StringDecoder.nqe("ZzIwMA=="), StringDecoder.nqe("YQ=="), StringDecoder.nqe("YjA="));
        base.AddCard("恒定技巧", StringDecoder.nqe("YDUwMA=="), StringDecoder.nqe("YQ=="), StringDecoder.nqe("YjA="));
        base.AddCard("龙身合一", StringDecoder.nqe("YTAwMA=="), StringDecoder.nqe("YQ=="), StringDecoder.nqe("YjA="));

        // The verb and suffix arrays are passed in this order, mixing StringDecoder results with
        // literals.
        base.AddVerbs(new string[]{"ÐĂ", "ÐÞ", StringDecoder.nqe("vaOO5q6H5YmR"), StringDecoder.nqe("vZuq6Iie5YiA"), StringDecoder.nqe("sqKF55eV5YiA"), StringDecoder.nqe("speg5b+D5YiA"),"Ðĉ®","ÐĂ¶","Ðڸ","Ðûí","ÐðĘ", "Ðëáҍ", "Ðծ°",
            "ë˥", "Ðϯ", StringDecoder.nqe("vL276KGM6KGj"), "ÐĂ²","ÐĂÞ"});
        base.AddSuffixes(new string[]{ StringDecoder.nqe("vJuH6IOG6YWS"), "ëѬӧ", StringDecoder.nqe("s4aK6IOG6YWS"),"ÐĂ±","ÐĂ£","ÐĂ³", "ÐÙ(ë̫)", "Ðѯ", "Ðڴ","Ðשи", "ÐݺĻºÇ"});

        // Tier 1 holds six entries, tier 2 seven with two empty, and tier 3 eight with five empty.
        // Empty entries are drawn like any other, so a tier 3 draw is empty with chance 5/8.
        AddCardsToTier(1, "ÐÞˢüëÐĂԯÐߵףéڣéǣÐÐÐÐÐвíÐÞÙ", "ÐëČ˩", "ÐáÆŶ", StringDecoder.nqe("s4eV5Zue6Zeq"), "Ðæا۲ԯ", "ÐõÍ㲵ԯ");
        AddCardsToTier(2, "ÐÞˢüëÐĂԯÐǣéǣéǣéǣéǣÐÐÐçéўéǣéǣ", "ÐïÖ×ԯ", "ÐáÆŶ", "ÐÐÐÐëČ˩", "ÐÐÐÐÐÐÐÐÐÐÐ", "", "");
        AddCardsToTier(3, "ÐÞˢüëÐĂԯÐǣéǣéǣéǣéǣÐÐÐçéўéǣéǣ", "ÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐÐ", "ÐÐÐÐÐÐÐÐÐÐÐÐ", "", "", "", "", "");

    }

    public override string GetSubtitle()
    {
        // Levels 0 to 4 each have a subtitle, and level 5 and above, or any negative level, falls
        // to the default.
        switch (Owner.GetCurrentCity().GetProLevel())
        {

            case 0:
                return StringDecoder.nqf("baKG6ZifXzEwMA==");
            case 1:
                return "ëǣçççççççççççççççççççç";
            case 2:
                return StringDecoder.nqf("YaCC5Li7XzgwMA==");
            case 3:
                return StringDecoder.nqf("bZiB5Li7XzIwMDA=");
            case 4:
                return "ÐǣéʺԪԯؔؔؔØ";
            default:
                return StringDecoder.nqf("Yo6M6ZeoXzEwMDAw");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup so the level name is also available without an instance.
        return GetNameForLevel(Owner.GetCurrentCity().GetProLevel());
    }

    public static string GetNameForLevel(int level)
    {
        // Levels 0, 5 and 6 return an empty string; 7 and above, and negatives, use the default.
        switch (level)
        {
            case 0:
                return "";
            case 1:
                return StringDecoder.nqg("YKKG6Zif");
            case 2:
                return "ʰ";
            case 3:
                return StringDecoder.nqg("bKCC5Li7");
            case 4:
                return StringDecoder.nqg("YJiB5Li7");
            case 5:
                return "";
            case 6:
                return "";
            default:
                return StringDecoder.nqg("b46M6Zeo");
        }
    }
}
