using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Turns names or numeric ids into ItemBase objects by asking several catalog singletons. It also
/// holds four name tables in which an entry's position is its index. AssignIndex turns a name into
/// its table position, and ResolveByKind turns a numeric id back into a name through a table picked
/// by the kind string.
/// </summary>
public class ResourceResolver
{
    /// <summary>
    /// ResolveByTypes never tests Default; only Primary, Secondary and Tertiary turn on catalogs.
    /// So a call passing just Default has one entry, which is not "any kind", sets no flag and
    /// returns null without asking a single catalog.
    /// </summary>
    public enum SourceKind
    {
        Default,
        Primary,
        Secondary,
        Tertiary
    }

    /// <summary>
    /// Created lazily by GetInstance. The constructor is public, so instances made with new do not
    /// share this one's randomNames cache.
    /// </summary>
    private static ResourceResolver instance;

    /// <summary>
    /// Stays null until the first PickRandomName call fills it. Later calls reuse the same array.
    /// </summary>
    private string[] randomNames;

    /// <summary>
    /// An entry's position is the SlotIndex that AssignIndex writes and the index ResolveByKind
    /// reads, so inserting or reordering entries changes what stored indices point to. AssignIndex
    /// returns the first match, so a name found at several positions always gets the lowest one.
    /// </summary>
    public string[] ItemNames = new string[]
    {
        StringDecoder.ngh("\u001b"), StringDecoder.ngh("VrG8"), StringDecoder.ngh("\u001d"), StringDecoder.ngh("\u001e"),
        StringDecoder.ngh("\u001e"), StringDecoder.ngh("\u001e"), StringDecoder.ngh("!"), StringDecoder.ngh("Vrij6aOO55+z"),
        StringDecoder.ngh("VrKc6Iqx"), StringDecoder.ngh("WLSr5YWw6Iqx"), StringDecoder.ngh("WrGx6Iy26Iqx"), StringDecoder.ngh("\""),
        StringDecoder.ngh("\""), StringDecoder.ngh("\""), StringDecoder.ngh("V5uH55qu"), StringDecoder.ngh("V5uH6IOG"), StringDecoder.ngh("WIu855qu"),
        StringDecoder.ngh("WoW9562L"), StringDecoder.ngh("#"), StringDecoder.ngh("V5yC6Jyc"), StringDecoder.ngh("VrG86bOe55Om"),
        StringDecoder.ngh("WKWI5oS/55+z"), StringDecoder.ngh("WJCJ55KD55Om"), StringDecoder.ngh("$"), StringDecoder.ngh("Wa+S6JuH54mZ"),
        StringDecoder.ngh("V5uH562L"), StringDecoder.ngh("WoW96aqo"), StringDecoder.ngh("WIu854mZ"), StringDecoder.ngh("V5mO55qu"), StringDecoder.ngh("V7G555qu"),
        StringDecoder.ngh("WIyb5YW955qu"), StringDecoder.ngh("V7G554mZ"), StringDecoder.ngh("WIaK55qu"), StringDecoder.ngh("Wreo5YW96aqo"), StringDecoder.ngh("WbWB5pyo"),
        StringDecoder.ngh("WLSr5LiB6aaZ"), StringDecoder.ngh("$V8\b"), StringDecoder.ngh("$V;1&"), StringDecoder.ngh("%"), StringDecoder.ngh("V5+g5qGD"), StringDecoder.ngh("WL+h57+g"),
        StringDecoder.ngh("WLSr5pm2"), StringDecoder.ngh("%V& "), StringDecoder.ngh("%V\u000e 1&"), StringDecoder.ngh("&"), StringDecoder.ngh("&"), StringDecoder.ngh("&"),
        StringDecoder.ngh("Wreo5YW9562L"), StringDecoder.ngh("V5mO54iq"), StringDecoder.ngh("$V-%V"), StringDecoder.ngh("$V;-%"), StringDecoder.ngh("WIuu5b+D"), StringDecoder.ngh("WIaK5o6M"),
        StringDecoder.ngh("WIaK6IOG"), StringDecoder.ngh("$V&-\f"), StringDecoder.ngh("$V&-\r"), StringDecoder.ngh("VoeR5Yia55+z"), StringDecoder.ngh("VoeR55CJ55+z"), StringDecoder.ngh("$V(5\r"),
        StringDecoder.ngh("$V(5-*1%"), StringDecoder.ngh("WqSV6aKc6Iqx"), StringDecoder.ngh("("), StringDecoder.ngh("$V5-"), StringDecoder.ngh("("), StringDecoder.ngh("("),
        StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("),
        StringDecoder.ngh("WJm96JmO55qu"), StringDecoder.ngh("WJm96JmO54iq"), StringDecoder.ngh("$VV;-%"), StringDecoder.ngh("("), StringDecoder.ngh("VruR6LG555qu"), StringDecoder.ngh("$V8:2%"),
        StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("("), StringDecoder.ngh("WZat5YmR546J"), StringDecoder.ngh("$V84\""), StringDecoder.ngh("("), StringDecoder.ngh("("),
        StringDecoder.ngh("Wq+S546J6Iqx")
    };

    /// <summary>
    /// Searched by AssignIndex for one kind string and indexed by ResolveByKind for another.
    /// ResolveByKind tries ItemCatalog first and falls back to EquipmentCatalog for names taken
    /// from here. Position is significant, as with ItemNames.
    /// </summary>
    public string[] SkillNames = new string[]
    {
        StringDecoder.ngh("."), StringDecoder.ngh("."), StringDecoder.ngh("WbWB5pyo5byT"), StringDecoder.ngh("."), StringDecoder.ngh("Wryv5byT"), StringDecoder.ngh("."), StringDecoder.ngh("WJ+z6IWw5byT"),
        StringDecoder.ngh("Vpy457ud5byT"), StringDecoder.ngh("."), StringDecoder.ngh("VqOO5rSb5YmR"),
        StringDecoder.ngh("."), StringDecoder.ngh("WJu05pqu5YmR"), StringDecoder.ngh("VpiU5YmR"), StringDecoder.ngh("."), StringDecoder.ngh("."),
        StringDecoder.ngh("."), StringDecoder.ngh("VpOB5YiA"), StringDecoder.ngh("."), StringDecoder.ngh("WKC05qOY5YiA"),
        StringDecoder.ngh("WpCr57ud5YiA"), StringDecoder.ngh("Wryv5YiA"), StringDecoder.ngh("Vpuq6Iie5YiA"),
        StringDecoder.ngh("WaKF55eV5YiA"), StringDecoder.ngh("WZeg5b+D5YiA"), StringDecoder.ngh("VpOB5p6q"),
        StringDecoder.ngh("3)8\"V\u00051"), StringDecoder.ngh("3)8!V\u00051"), StringDecoder.ngh("95\u0001\u000e%\u000b\u0001V\u00051"),
        StringDecoder.ngh("?(\"\r\rV\u00051"), StringDecoder.ngh("-\"&V\u00051"), StringDecoder.ngh("\n-%\"1+V\u00051"),
        StringDecoder.ngh("-2\u001f&V\u00051"), StringDecoder.ngh("VpOB5ouz5aWX"), StringDecoder.ngh("WLK+6ZKi5ouz5aWX"), StringDecoder.ngh("WLSr6ZOc5ouz5aWX"),
        StringDecoder.ngh("!V/4.V\u00051"), StringDecoder.ngh("WJqu5ouz5aWX"), StringDecoder.ngh("WJuY6JuH5ouz5aWX"),
        StringDecoder.ngh("/%&V\u00051"), StringDecoder.ngh("-1+V\u00051"), StringDecoder.ngh("WriD5omL5aWX"), StringDecoder.ngh(".V\u00051"),
        StringDecoder.ngh("!V&+*V\u00051"), StringDecoder.ngh("1&V\u00051"), StringDecoder.ngh("WLqx5omL5aWX"),
        StringDecoder.ngh("7\b9\"V\u00051"), StringDecoder.ngh("-3/-89\tV\u00051"), StringDecoder.ngh("7V\u00051"), StringDecoder.ngh("WriD6KGj"),
        StringDecoder.ngh("V7276KGM6KGj"), StringDecoder.ngh("95\u0001V0*"), StringDecoder.ngh("95\u0001V00-+"), StringDecoder.ngh("%-V\u00051"),
        StringDecoder.ngh("%\u0001V\u00051"), StringDecoder.ngh("!\u0001\u0006V%!\b"), StringDecoder.ngh("\"4\u001a\u0001V\u00051"), StringDecoder.ngh("VpOB5oiY6ZOg"),
        StringDecoder.ngh("\u000f)\n\u0005%..V\u00051"), StringDecoder.ngh("!$\n0V\u00051"), StringDecoder.ngh("!V\u00051"), StringDecoder.ngh("VqOe6ZWW"),
        StringDecoder.ngh("&!-V\u00051"), StringDecoder.ngh("Vpy56Zuz5by5"), StringDecoder.ngh("!$2V\u00051"), StringDecoder.ngh("VpOB56CC57KJ"),
        StringDecoder.ngh("Wa+S6KKW6ZKI"), StringDecoder.ngh("2.)V\u00051"), StringDecoder.ngh("VoWS"), StringDecoder.ngh("\"./V\u00051"),
        StringDecoder.ngh("V5uH6IOG6YWS"), StringDecoder.ngh("WIuu5b+D6YWS"),
        StringDecoder.ngh("WIaK6IOG6YWS"), StringDecoder.ngh("Wa2i6KGA5Li5"), StringDecoder.ngh("-$7 V-%"), StringDecoder.ngh("WZiO55uu5Li5"),
        StringDecoder.ngh("(!-2V\u00071"), StringDecoder.ngh("1+V\u00051"), StringDecoder.ngh("7\f5V732.7\n"), StringDecoder.ngh(">&!.-2V&."),
        StringDecoder.ngh("1&V\u00051")
    };

    /// <summary>
    /// ResolveByKind passes the name at a numeric id's position to ConsumableCatalog. AssignIndex
    /// scans the table in order, so duplicate names resolve to the first position.
    /// </summary>
    public string[] CharacterNames = new string[]
    {
        StringDecoder.ngh("\"%2V"), StringDecoder.ngh("\"%2V"), StringDecoder.ngh("WLq/57Si"), StringDecoder.ngh("\"V\u00170?"),
        StringDecoder.ngh("&%-2.V\u0004.9-"), StringDecoder.ngh("&%-2.V8V;-%"), StringDecoder.ngh("WIKS6YeO5p2C"),
        StringDecoder.ngh("/*%(\tV\u0017.*+V20."), StringDecoder.ngh("WIOk6YeO6IKJ"),
        StringDecoder.ngh("VoeO54+N5rGk"), StringDecoder.ngh("':*&"), StringDecoder.ngh(".+):'."), StringDecoder.ngh("#+-(V':*&"),
        StringDecoder.ngh("(V15\u0001%7$V#+-(V':*&"), StringDecoder.ngh("&\"%"), StringDecoder.ngh("!/? "), StringDecoder.ngh("#5-%"),
        StringDecoder.ngh("95(>58$"), StringDecoder.ngh("-&$\"> "), StringDecoder.ngh("/!$V?2V)8$' $>"), StringDecoder.ngh("1'")
    };

    /// <summary>
    /// ResolveByKind wraps the entry at a numeric id's position in a TemplateItem through
    /// CreateLiteral. Because positions are indices, entries can't be removed or compacted without
    /// shifting every later index.
    /// </summary>
    public string[] MapNames = new string[]
    {
        StringDecoder.ngh("?!&V7 3-87"), StringDecoder.ngh("\t'7.<"), StringDecoder.ngh("<(4 &4.!(<"), StringDecoder.ngh("/?!"), StringDecoder.ngh("/>*-:'7"),
        StringDecoder.ngh("!(:V4'73\f2."), StringDecoder.ngh("VqOO6KGM6K+A"), StringDecoder.ngh("'9(7 %V518(!\"'"), StringDecoder.ngh("WoWI6KGM5ZKS"),
        StringDecoder.ngh(":2(.38!:7"), StringDecoder.ngh("2*-;9(0\t7.<"), StringDecoder.ngh("8!!\t7(/6(87"),
        StringDecoder.ngh("*+&!;V#('08$VV?2\t2'$92."), StringDecoder.ngh("9(&:'!(V+-!9(0("), StringDecoder.ngh("WZuc54Sw566t"),
        StringDecoder.ngh("8!!(0(6*\"'''\ta.:>4''\tb\b8!:7"), StringDecoder.ngh("!(:V4'73\"%     b (&!)"),
        StringDecoder.ngh("!(:V\f,+8>\"1`__"),
        StringDecoder.ngh("!(:V\f,+8>*c__"),
        StringDecoder.ngh("*-; /?!.'``"), StringDecoder.ngh("( $!(\"8!!(0(6*\"'''"),
        StringDecoder.ngh(""), StringDecoder.ngh("WoeA54G16K+A"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("Wr2x6Iie"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("Wbyr5aSp6Iqx6Zuo"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""),
        StringDecoder.ngh("WZeL6aOO5pap"), StringDecoder.ngh(""), StringDecoder.ngh("WbWB5YWJ5pap"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("WYqk5b+D5ZKS"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("WbWB5YWJ6YCd6IqS5pap"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("WbS76KGA5pyv"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""),
        StringDecoder.ngh("VoCa6IeC5ouz"), StringDecoder.ngh(""), StringDecoder.ngh("WZK85bGx5ouz"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("VoeR5Yia5ouz"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("VoeR5Yia5oqk6K+A"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("VoaJ5ouz"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""),
        StringDecoder.ngh("WbiF6aOO6K+A"), StringDecoder.ngh(""), StringDecoder.ngh("WbKQ6aOO5ZKS"), StringDecoder.ngh(""), StringDecoder.ngh("WJa+6aOO5YmR5rOV"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("Wpue5aSp6K+A"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("VoCN6YGl5YWt6Jma5Yqf"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("Wbes5q+S"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""),
        StringDecoder.ngh("Woal5q+S5ZKS"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("WIeV5Zue6Zeq"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("WIeV56a76KGM"),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""), StringDecoder.ngh(""),
        StringDecoder.ngh("")
    };

    /// <summary>
    /// Tries up to four catalogs in a fixed order: definitions, items, equipment, consumables. It
    /// returns the first non-null hit. Primary turns on two steps, the item and consumable lookups,
    /// which are not next to each other. For example, {Primary} asks ItemCatalog and then
    /// ConsumableCatalog, and {Tertiary, Secondary} asks DefinitionCatalog and then
    /// EquipmentCatalog whatever the argument order.
    /// </summary>
    public ItemBase ResolveByTypes(string name, params ResourceResolver.SourceKind[] types)
    {
        ItemBase result = null;
        // This counts entries, not distinct kinds. A call with no arguments, or with any four
        // entries (even four copies of Primary), searches every catalog. Passing Primary,
        // Secondary and Tertiary has the same effect through the three flags.
        bool anyKind = types.Length == 4 || types.Length == 0;
        bool wantsPrimary = this.HasKind(types, ResourceResolver.SourceKind.Primary);
        bool wantsSecondary = this.HasKind(types, ResourceResolver.SourceKind.Secondary);
        bool wantsTertiary = this.HasKind(types, ResourceResolver.SourceKind.Tertiary);
        if (anyKind || wantsSecondary)
        {
            result = DefinitionCatalog.GetInstance().FindDefinition(name);
            if (result != null)
            {
                // The object the catalog returned is renamed in place to the requested name before
                // it goes back to the caller. The same happens after each of the later lookups.
                result.name = name;
                return result;
            }
        }

        if (anyKind || wantsPrimary)
        {
            result = ItemCatalog.Instance().GetItem(name);
            if (result != null)
            {
                result.name = name;
                return result;
            }
        }

        if (anyKind || wantsTertiary)
        {
            result = EquipmentCatalog.GetInstance().Find(name);
            if (result != null)
            {
                result.name = name;
                return result;
            }
        }

        // This second Primary step runs only after the item and equipment lookups have missed. So
        // for a name present in both ItemCatalog and ConsumableCatalog, the item wins.
        if (anyKind || wantsPrimary)
        {
            result = ConsumableCatalog.GetInstance().Find(name);
            if (result != null)
            {
                result.name = name;
                return result;
            }
        }

        // Reached only when every enabled lookup missed, or none was enabled, so the result here
        // is null.
        return result;
    }

    /// <summary>
    /// Lazily creates the shared instance on first use and returns that same object afterwards.
    /// </summary>
    public static ResourceResolver GetInstance()
    {
        if (ResourceResolver.instance == null)
        {
            ResourceResolver.instance = new ResourceResolver();
        }

        return ResourceResolver.instance;
    }

    /// <summary>
    /// A linear scan that compares enum values. An empty array returns false, which ResolveByTypes
    /// handles through its Length == 0 check instead.
    /// </summary>
    private bool HasKind(ResourceResolver.SourceKind[] kinds, ResourceResolver.SourceKind kind)
    {
        foreach (ResourceResolver.SourceKind candidate in kinds)
        {
            if (kind == candidate)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns null for a null or empty name. Otherwise it returns a fresh TemplateItem built from
    /// the name, with no catalog lookup.
    /// </summary>
    public TemplateItem CreateLiteral(string name)
    {
        if (name == null || name.Length == 0)
            return null;
        TemplateItem literal = new TemplateItem(name);
        return literal;
    }

    public string RandomLabel()
    {
        // Unity's integer Random.Range excludes its upper bound, so the value is 0 to 4 and each
        // case is equally likely.
        switch (Random.Range(0, 5))
        {
            case 0:
                return StringDecoder.ngb("sImRLeawuOS5hQ==");
            case 1:
                return StringDecoder.ngb("\u0004XZ{^/#");
            case 2:
                return StringDecoder.ngb("s56qLeawuOS5hQ==");
            case 3:
                return StringDecoder.ngb("s4qk6IWVLeawuOS5hQ==");
            case 4:
                return StringDecoder.ngb("sIiALeawuOS5hQ==");
        }

        // The switch covers every possible value, so this return only meets C#'s rule that every
        // path returns a value. It repeats case 4.
        return StringDecoder.ngb("sIiALeawuOS5hQ==");
    }

    /// <summary>
    /// Maps a SkillSchool to a label, with an extra suffix appended only when withSuffix is true.
    /// Any school not listed returns null even when a suffix was requested, so callers must check
    /// for null.
    /// </summary>
    public string GetCategoryLabel(SkillSchool category, bool withSuffix = false)
    {
        // An empty string when no suffix is wanted, so the concatenations below add nothing.
        string suffix = withSuffix ? StringDecoder.ngc("geawuOS5hQ==") : "";
        switch (category)
        {
            case SkillSchool.Sword:
                return StringDecoder.ngc("SYmR") + suffix;
            case SkillSchool.Blade:
                return StringDecoder.ngc("SYiA") + suffix;
            case SkillSchool.Firearm:
                return StringDecoder.ngc("Soqk6IWV") + suffix;
            case SkillSchool.Staff:
                return StringDecoder.ngc("SomL5aWX") + suffix;
            case SkillSchool.Spear:
                return StringDecoder.ngc("Sp6q") + suffix;
            case SkillSchool.Ranged:
                return StringDecoder.ngc("Sbyp") + suffix;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns one entry from a seven-entry table picked uniformly at random. The table is built on
    /// the first call and cached in randomNames.
    /// </summary>
    public string PickRandomName()
    {
        if (this.randomNames == null)
        {
            this.randomNames = new string[]
            {
                StringDecoder.ngd("\u0004/# R_ox\u0002<:hx"), StringDecoder.ngd("\u0004/# hoox\u0002<:hx"),
                StringDecoder.ngd("\u0004/# Q[{oox\u0002<:hx"), StringDecoder.ngd("\u0004/# zx\\{oox\u0002<:hx"),
                StringDecoder.ngd("\u0004/# RZ_\\\\ox\u0002<:hx"), StringDecoder.ngd("\u0004/# px|W_ox\u0002<:hx"),
                StringDecoder.ngd("\u0004/# hX]{oox\u0002<:hx")
            };
        }

        // The upper bound excludes Length, so the index runs from 0 to Length - 1 and never goes
        // out of range.
        return this.randomNames[Random.Range(0, this.randomNames.Length)];
    }

    /// <summary>
    /// Writes into item.SlotIndex the position of item.name in the table that the kind string
    /// selects. A SlotIndex of -1 marks an item with no index yet. An unknown kind or a name
    /// missing from the table leaves it at -1. Item must not be null, because SlotIndex is read
    /// first.
    /// </summary>
    public void AssignIndex(string kind, ItemBase item)
    {
        // An index that is already set is never overwritten. Calling again with a different kind
        // has no effect once a match has been stored.
        if (item.SlotIndex != -1)
        {
            return;
        }

        if (kind == StringDecoder.nge("d2M="))
        {
            // String equality is ordinal and case-sensitive. The first matching position wins, so
            // duplicate names always map to the lowest index.
            for (int i = 0; i < this.ItemNames.Length; i++)
            {
                if (item.name == this.ItemNames[i])
                {
                    item.SlotIndex = i;
                    return;
                }
            }

            // Name not found: SlotIndex stays -1 and the other tables are not tried.
            return;
        }
        else if (kind == StringDecoder.nge("ZnRs"))
        {
            for (int i = 0; i < SkillNames.Length; i++)
            {
                if (item.name == SkillNames[i])
                {
                    item.SlotIndex = i;
                    return;
                }
            }

            return;
        }
        else if (kind == StringDecoder.nge("c3k="))
        {
            for (int i = 0; i < CharacterNames.Length; i++)
            {
                if (item.name == CharacterNames[i])
                {
                    item.SlotIndex = i;
                    return;
                }
            }

            return;
        }
        else if (kind == StringDecoder.nge("c3g="))
        {
            for (int i = 0; i < MapNames.Length; i++)
            {
                if (item.name == MapNames[i])
                {
                    item.SlotIndex = i;
                    return;
                }
            }

            return;
        }

        return;
    }

    /// <summary>
    /// Tests the value against the decoded regular expression. Regex.IsMatch throws
    /// ArgumentNullException for a null value. ResolveByKind passes any text this accepts straight
    /// to int.Parse, so the pattern has to accept only text that parses as an int.
    /// </summary>
    public static bool IsNumericId(string value)
    {
        string pattern = StringDecoder.ngf("9%%$");
        return Regex.IsMatch(value, pattern);
    }

    /// <summary>
    /// Resolves an id in one of two ways. Non-numeric ids are treated as names. Numeric ids are
    /// positions in the name table that the kind picks, and the name found there is looked up in
    /// one catalog. Unlike ResolveByTypes, this path does not rename the result. An index outside
    /// the chosen table throws IndexOutOfRangeException, and an unrecognised kind returns null.
    /// </summary>
    public ItemBase ResolveByKind(string kind, string id)
    {
        int index = -1;
        // Name path. For one kind the id text itself becomes a TemplateItem. Every other kind,
        // including unknown ones, searches all catalogs through ResolveByTypes with no type
        // filter.
        if (!ResourceResolver.IsNumericId(id))
        {
            // The same encoded argument appears in the numeric branch further down, so this kind
            // yields a TemplateItem either way: from the id text here, or from a MapNames entry
            // there.
            if (kind == StringDecoder.ngg("Mng="))
            {
                return this.CreateLiteral(id);
            }

            // No SourceKind arguments means types.Length is 0, so ResolveByTypes searches all four
            // catalogs.
            return this.ResolveByTypes(id);
        }
        else
        {
            // The value is used directly as an array index below, so a negative result or one past
            // a table's end throws rather than returning null.
            index = int.Parse(id);
        }

        // Each numeric kind goes to exactly one table and one catalog. There is no fallback to
        // ResolveByTypes, so a miss returns null.
        if (kind == StringDecoder.ngg("NmM="))
        {
            return DefinitionCatalog.GetInstance().FindDefinition(this.ItemNames[index]);
        }
        else if (kind == StringDecoder.ngg("J3Rs"))
        {
            // A single table feeds two catalogs. ItemCatalog is asked first, and EquipmentCatalog
            // only when that returns null.
            ItemBase item = ItemCatalog.Instance().GetItem(this.SkillNames[index]);
            if (item == null)
            {
                item = EquipmentCatalog.GetInstance().Find(this.SkillNames[index]);
            }

            return item;
        }
        else if (kind == StringDecoder.ngg("Mnk="))
        {
            // A numeric id for this kind reads CharacterNames and asks only ConsumableCatalog.
            return ConsumableCatalog.GetInstance().Find(this.CharacterNames[index]);
        }
        else if (kind == StringDecoder.ngg("Mng="))
        {
            // No catalog is asked. The table entry is wrapped by CreateLiteral, which returns null
            // when the entry is null or empty.
            return this.CreateLiteral(this.MapNames[index]);
        }

        // Reached only for a numeric id whose kind matches none of the four comparisons.
        return null;
    }

    /// <summary>
    /// Nothing to set up here. The field initializers run on every construction, so each new
    /// instance calls the decoder for every entry of all four name tables.
    /// </summary>
    public ResourceResolver()
    {
    }
}
