/*
 * A concrete CardDeck whose constructor adds its fixed data after the base constructor has built
 * Lines and Extras. That data is a title, twenty-three catalog entries, verb and suffix lists, and
 * three reward tiers drawn by RollRewards. GetSubtitle and GetTooltip choose text from the owner's
 * current city level.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

public class PlayerCardDeck : CardDeck
{
    public PlayerCardDeck(GameScreen screen, string key, Card.CardKind kind)
        : base(screen, key, kind)
    {
        // SetTitle keeps this title unless its city-level rule picks one of the fixed titles.
        base.SetTitle(StringDecoder.nqb("LYa354OI"));
        // Catalog order follows these calls; the last three entries have empty names, and a few
        // entries use a literal category instead of a StringDecoder result.
        base.AddCard("øыäsĵēĮą", StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard("øыä", StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard(StringDecoder.nqb("LpeL6aOO5pap"), StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard(StringDecoder.nqb("LLik6YCG5YmR6K+A"), StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard(StringDecoder.nqb("IYeR5Yia5ouz"), StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard("øыäľýĴę", StringDecoder.nqb("+jAw"), StringDecoder.nqb("+A=="), StringDecoder.nqb("+w=="));
        base.AddCard("øыä½éĀŬ", StringDecoder.nqb("/DAw"), StringDecoder.nqb("+Q=="), StringDecoder.nqb("/g=="));
        base.AddCard("øыäĉ┤ť½Ľ", StringDecoder.nqb("/DAw"), StringDecoder.nqb("+Q=="), StringDecoder.nqb("/g=="));
        base.AddCard("ø╫╞ь║ьЫё", StringDecoder.nqb("/DAw"), StringDecoder.nqb("+Q=="), StringDecoder.nqb("/g=="));
        base.AddCard("Ţğĺ½ġáșŠ", StringDecoder.nqb("/jAw"), StringDecoder.nqb("+g=="), StringDecoder.nqb("+TU="));
        base.AddCard("Ţšµę", StringDecoder.nqb("/jAw"), StringDecoder.nqb("+g=="), StringDecoder.nqb("+TU="));
        base.AddCard("Ʃ┬Ľ", StringDecoder.nqb("+TIwMA=="), StringDecoder.nqb("+g=="), StringDecoder.nqb("+jA="));
        base.AddCard("øń▒Ŭ│ÉÚş", StringDecoder.nqb("+TIwMA=="), StringDecoder.nqb("+g=="), StringDecoder.nqb("+jA="));
        base.AddCard("øń┬ůąĽāü", StringDecoder.nqb("+TIwMA=="), StringDecoder.nqb("+w=="), StringDecoder.nqb("+jA="));
        base.AddCard("øń┬┼ÔÄűŗ", StringDecoder.nqb("+TYwMA=="), StringDecoder.nqb("+w=="), StringDecoder.nqb("+jA="));
        base.AddCard("øπĆüąĪùë", "æü×ę", StringDecoder.nqb("+w=="), StringDecoder.nqb("+zA="));
        base.AddCard("øπĠüąĪ┬ş", "æü×ę", StringDecoder.nqb("+w=="), StringDecoder.nqb("+zA="));
        base.AddCard(StringDecoder.nqb("Lres5q+S"), "æü×ę", StringDecoder.nqb("+w=="), StringDecoder.nqb("/DA="));
        base.AddCard(StringDecoder.nqb("LYal5q+S5ZKS"), StringDecoder.nqb("+zIwMA=="), StringDecoder.nqb("/A=="), StringDecoder.nqb("/TA="));
        base.AddCard(StringDecoder.nqb("Lryr5aSp6Iqx6Zuo"), StringDecoder.nqb("+zIwMA=="), StringDecoder.nqb("/A=="), StringDecoder.nqb("/TA="));
        base.AddCard("", StringDecoder.nqb("+zIwMA=="), StringDecoder.nqb("/Q=="), StringDecoder.nqb("/TA="));
        base.AddCard("", StringDecoder.nqb("/TAwMA=="), StringDecoder.nqb("/Q=="), StringDecoder.nqb("/jA="));
        base.AddCard("", StringDecoder.nqb("/TAwMA=="), StringDecoder.nqb("/Q=="), StringDecoder.nqb("/jA="));


        // Both arrays are passed as built, and the suffix array ends with an empty entry.
        base.AddVerbs(new string[]{
                "øź┬Ľ","øřą", StringDecoder.nqb("IZy457ud5byT"), StringDecoder.nqb("IZuq6Iie5YiA"), StringDecoder.nqb("LqKF55eV5YiA"), StringDecoder.nqb("Lpeg5b+D5YiA"), "øź┬ć", "øź┬à", StringDecoder.nqb("LaSp6ZSB5omL5aWX"), "øřÙ", StringDecoder.nqb("II2G54OI5YmR"), StringDecoder.nqb("IaOO5q6H5YmR"), "øõ’╦", StringDecoder.nqb("IZO26ZOD5p6q"), "øźąöęĕ",
                StringDecoder.nqb("IL2v54ys55Sy"),"øĂćĽ","øźą┌"});
        base.AddSuffixes(new string[]{ StringDecoder.nqb("IJuH6IOG6YWS"), "øüðŘěđð", StringDecoder.nqb("L4aK6IOG6YWS"), "øźę¸úķù╟", "øź┬üĐ¡ÝĴ", "øÖĽô", "øÀÜú", "øŰÄċģÔ", "øŰĹőŢŤ", "øüćżŭă", "øŤĤ│ÐĐî", ""});


        // Tier 1 has nine entries with two empty, tier 2 has twelve with seven empty, and tier 3
        // has ten with five empty. A tier 2 draw is therefore empty with chance 7/12.
        AddCardsToTier(1, "øłąýđđĘ»ąĞʰřźąöęĕʰʰʰʰøő▒Ůßõ×▓ßđýę╠", "øżíČęńĘ»¡đú×┤", "øêĪûðŔď┴¡đú×┤", "øźą┌Éý¡ŹÄŻ", StringDecoder.nqb("LpeL6aOO5pap"), StringDecoder.nqb("LLik6YCG5YmR6K+A"), StringDecoder.nqb("IYeR5Yia5ouz"), "", "");
        AddCardsToTier(2, "øłąýđđĘ»ąĞʰʰʰʰʰøźąþʰùķʰùń÷Ĭóďú", "øś½Ã¡τŇñùķ­čť¡čóą×┤", "øėüüȬņŞŌų", "ʰʰʰʰøżíČʰóąð£¡Ű×┤", "ʰʰʰʰ", "", "", "", "", "", "", "");
        AddCardsToTier(3, "øłąýđđĘ»ąĞʰʰʰʰøźąþʰøބ¬æŚąüËŠ", "ʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰ", StringDecoder.nqb("Lres5q+S"), "", "", StringDecoder.nqb("LYal5q+S5ZKS"), StringDecoder.nqb("Lryr5aSp6Iqx6Zuo"), "", "", "");

    }

    public override string GetSubtitle()
    {
        // Levels 0 to 4 are handled one by one, with levels 1, 2 and 3 sharing the same literal;
        // higher or negative levels get the default.
        switch (Owner.GetCurrentCity().GetProLevel())
        {

            case 0:
                return StringDecoder.nqc("AqKG6ZifXzEwMA==");
            case 1:
                return "ʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰ";
            case 2:
                return "ʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰ";
            case 3:
                return "ʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰʰ";
            case 4:
                return StringDecoder.nqc("DYqk5rOVXzUwMDA=");
            default:
                return StringDecoder.nqc("DZWZ5Li7XzEwMDAw");
        }
    }

    public override string GetTooltip()
    {
        // Delegates to the static lookup so the name is also available without an instance.
        return GetNameForLevel(Owner.GetCurrentCity().GetProLevel());
    }

    public static string GetNameForLevel(int level)
    {
        // Every level from 0 to 6 has its own entry here, and any other value falls to the
        // default.
        switch (level)
        {
            case 0:
                return "╛Ѫ";
            case 1:
                return StringDecoder.nqd("eaKG6Zif");
            case 2:
                return StringDecoder.nqd("do6M5LqL");
            case 3:
                return StringDecoder.nqd("daCC5Li7");
            case 4:
                return StringDecoder.nqd("eIi15Li7");
            case 5:
                return StringDecoder.nqd("doqk5rOV");
            case 6:
                return StringDecoder.nqd("eaaW5bit5oqk5rOV");
            default:
                return StringDecoder.nqd("dpWZ5Li7");
        }
    }
}
