/// <summary>
/// Builds a configured Building, or an effect subclass of it, for each SkillKind. The two by-name
/// methods turn a string into a kind through ActionLookup.FindAction and pass it to
/// BuildSettingsByKind; a null name instead returns one shared default object held in a static
/// field. BuildSettingsByKind creates a fresh object and calls Initialize with a per-kind float,
/// the caller's num and mulType, and a trailing integer. It then attaches IntSource lambdas that
/// derive each lettered output from the level, sets Owner or Category and Label, and registers a
/// TextSource that formats those outputs into display text. Every result leaves with Visuals set to
/// its kind and exp filled from BaseRate when zero, while the school predicates and GetSourceLabel
/// are standalone lookups.
/// </summary>
public class ItemFactory
{
    /// <summary>
    /// Shared default returned for null names. It is static, so one instance serves the whole
    /// process, and it stays null until the first call to GetDisplaySettings... GetDefaultSettings
    /// creates it.
    /// </summary>
    private static Building FishPool;
    /// <summary>
    /// Returns true for exactly five schools: Blade, Sword, Spear, Staff and Firearm. Hidden,
    /// Ranged, Summon and Universal, which also appear as owners in BuildSettingsByKind, all return
    /// false here.
    /// </summary>
    public static bool IsSpecialSchool(SkillSchool p)
    {
        return p == SkillSchool.Blade || p == SkillSchool.Sword || p == SkillSchool.Spear || p == SkillSchool.Staff || p == SkillSchool.Firearm;
    }
    /// <summary>
    /// Returns true only for Hidden and Ranged. No value is in both this set and the set of
    /// IsSpecialSchool, so no school satisfies both predicates. Summon and Universal satisfy
    /// neither.
    /// </summary>
    public static bool IsSpecialSchoolPair(SkillSchool p)
    {
        return p == SkillSchool.Hidden || p == SkillSchool.Ranged;
    }
    /// <summary>
    /// Every call returns the same object. Any change a caller makes to it is seen by every later
    /// caller that gets the default, including callers of both by-name methods when they pass null.
    /// This object is never passed through BuildSettingsByKind, so it never receives Visuals or the
    /// exp fallback applied there.
    /// </summary>
    public static Building GetDefaultSettings()
    {
        // The object is created on the first call only; later calls skip straight to the return.
        if (FishPool == null)
        {
            FishPool = new Building();
            // BaseRate is set to zero once, at creation. If a caller later changes it on the
            // returned object, the changed value persists for everyone.
            FishPool.BaseRate = 0;
        }
        return FishPool;
    }
    /// <summary>
    /// Resolves a skill name and builds it with mulType fixed at 0 and num defaulting to 1. A null
    /// name short-circuits to the shared default instead of a new object. Any non-null name goes
    /// through FindAction, and whatever kind comes back is built. Kinds that have no case in the
    /// switch fall to its default branch and produce a bare Building.
    /// </summary>
    public static Building BuildSettingsByName(string fType, int num = 1)
    {
        if (fType == null)
        {
            return GetDefaultSettings();
        }
        else
        {
            // The name is resolved to a SkillKind here; BuildSettingsByKind never sees the string.
            SkillKind type = ActionLookup.FindAction(fType);
            // The third argument is the mulType, always zero on this path; use
            // BuildSettingsByNameLevel to pass a different one.
            return BuildSettingsByKind(type, num, 0);
        }
    }
    /// <summary>
    /// Counterpart of BuildSettingsByName that fixes num at 1 and lets the caller choose mulType. A
    /// null name still yields the shared default rather than a new object.
    /// </summary>
    public static Building BuildSettingsByNameLevel(string fType, int mulType)
    {
        if (fType == null)
        {
            return GetDefaultSettings();
        }
        else
        {
            SkillKind type = ActionLookup.FindAction(fType);
            // num is always 1 on this path and mulType is the caller's value.
            return BuildSettingsByKind(type, 1, mulType);
        }
    }
    /// <summary>
    /// Each case creates a new object and calls Initialize with a name, a per-kind float, num,
    /// mulType and a trailing integer. That integer is 12 for the skill cases, 1 for Cleanse and
    /// SwapStats, and 30 for the General cases. The case then attaches output formulas and
    /// descriptive fields. num and mulType are read only as Initialize arguments; this method does
    /// no arithmetic with them. The common steps after the switch run for every kind, including
    /// unknown ones.
    /// </summary>
    public static Building BuildSettingsByKind(SkillKind fType, int num, int mulType)
    {
        // Every case, including default, assigns a new object, so the lines after the switch never
        // dereference null.
        Building fishResult = null;
        switch (fType)
        {
            case SkillKind.Tide:
                fishResult = new Building();
                // In the skill cases Initialize runs before any output source or display text is
                // attached. The float is the value that varies most between cases, here 1f.
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                // Each IntSource lambda captures the local fishResult, so GetLevel is read when
                // the source is invoked, not when it is attached. A level change after
                // construction changes every derived value. A and J share the formula 10 + 4 per
                // level, while B grows 10 per level. At level 3: A = 22, B = 50, J = 22.
                fishResult.GetOutputA(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputB(new IntSource(() => { return 20 + fishResult.GetLevel() * 10; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Label = StringDecoder.nxr("");
                // Tide through Duel are all owned by Sword, which IsSpecialSchool accepts.
                fishResult.Owner = SkillSchool.Sword;
                // The display lambda reads outputs back through the same accessors called with
                // null when the text is produced. The arguments go to string.Format in the order
                // A, B, so reordering them changes which value fills which slot.
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nss(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Weaken attaches F before A, but the display passes A first and F second; attachment
            // order does not decide argument order. At level 2: F = 10 + 16 = 26, A = 10 + 20 =
            // 30, J = 18.
            case SkillKind.Weaken:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 10 + fishResult.GetLevel() * 8; }));
                fishResult.GetOutputA(new IntSource(() => { return 10 + fishResult.GetLevel() * 10; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nst("Noul5L2/55So5YmR5pS75Ye75pe277yM6ZmE5Yqg5YaF5YqbezB9JeeahOS8pOWus++8jOmAoOaIkOS8pOWus+WQjuiDveWHj+WwkeaVjOS6unsxfeeCueaUu+WHuw=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Combo uses integer division for I, so it steps once every four levels. Levels 0 to 3
            // give 1, and levels 4 to 7 give 2. A grows through BonusForLevel at 2 per bonus point
            // from a base of 10, and J grows 3 per level.
            case SkillKind.Combo:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xJa+6aOO5YmR5rOV"), 2f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return fishResult.GetLevel() / 4 + 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsu("1L2/55So5YmR5pS75Ye75pe277yM6ZmE5Yqg6YCf5bqmezB9JeeahOS8pOWus++8jOiLpeS9v+eUqOWJkemAoOaIkOaatOWHu++8jOiDveWGjeaUu+WHu+ivpeebruagh++8jOacgOWkmnsxfeasoQ=="), fishResult.GetOutputA(null), fishResult.GetOutputI(null)); }));
                break;
            // Rage runs Initialize with 3f. D grows 5 per raw level (level 4 gives 60), while A
            // and F scale through BonusForLevel. If the bonus is 2, A = 49 and F = 18. Three
            // arguments reach the display, in the order A, D, F.
            case SkillKind.Rage:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 40 + fishResult.GetLevel() * 5; }));
                fishResult.GetOutputA(new IntSource(() => { return 25 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputF(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsv(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // Mirror has only A and J. A rises 10 per bonus point from 25, so a bonus of 3 gives
            // 55. Only A is passed to the display text. J is set but not shown in it.
            case SkillKind.Mirror:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 25 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("y5yA6YGT5YmR6ZeofOihgOW9seaVmQ==");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsw(""), fishResult.GetOutputA(null)); }));
                break;
            // D falls as the level rises: 62 - 4 × level gives 42 at level 5 and 2 at level 15,
            // and turns negative from level 16. F = level/3 + 2 and I = level/3 + 1, so F is
            // always exactly I + 1. The display's I + 1 argument therefore always equals the F
            // argument shown beside it.
            case SkillKind.bcw:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 62 - 4 * fishResult.GetLevel(); }));
                fishResult.GetOutputE(new IntSource(() => { return 30 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 3 + 2; }));
                fishResult.GetOutputI(new IntSource(() => { return fishResult.GetLevel() / 3 + 1; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsx(""), fishResult.GetOutputD(null), fishResult.GetOutputI(null) + 1, fishResult.GetOutputE(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Guard:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 25 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputB(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsy(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Curse mixes two scalers. D and F use BonusForLevel, with F halved by integer
            // division so a bonus of 5 gives 2. G and H use ScaleByTier, and both gain 10 per tier
            // step, so G is always 30 above H. All four values reach the display in the order D,
            // F, G, H.
            case SkillKind.Curse:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 6; }));
                fishResult.GetOutputF(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()) / 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 50 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputH(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nsz("1oul5L2/55So5YmR5pS75Ye777yM5pyJezB9JeeahOWHoOeOh+e7meebruagh+a3u+WKoHsxfeS4quihgOWNsOiusO+8jOebruagh+i6q+S4iuavj+acieS4gOS4qui0n+mdouWNsOiusO+8jOS9oOeahOS8pOWus+WinuWKoHsyfeeCue+8jOiLpemAoOaIkOaatOWHu+S8pOWus+WImeS8muWHj+Wwkeebruagh3szfeeCueaUu+WHuw=="), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputH(null)); }));
                break;
            // bdb's A has no base term, so it is 0 whenever BonusForLevel returns 0. B adds 20 to
            // the same product, so B is always A + 20. This case sets no J.
            case SkillKind.bdb:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputB(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nta(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Whirlwind uses 4f. B is a constant 13 and G a constant 3, F doubles the raw level,
            // and A rises 20 per bonus point. The display argument order is A, G, F, B, which
            // differs from the order in which the sources are attached; edit the format arguments,
            // not the attachment lines, to change what the text shows.
            case SkillKind.Whirlwind:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 20; }));
                fishResult.GetOutputB(new IntSource(() => { return 13; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() * 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 3; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntb("sL2/55So5YmR5pS75Ye75pe277yM6ZmE5Yqg6YCf5bqmezB9JeeahOS8pOWus++8jOavj3sxfeeCuemAn+W6puaPkOWNh3syfeWRveS4re+8jOmAoOaIkOS8pOWus+WQju+8jOivpeS8pOWus+S8mueUsei/nOWIsOi/keS8oOmAkue7meWFqOWcuuWNleS9je+8jOmBh+WIsOaVjOS6uuS8mumAoOaIkOetiemHj+S8pOWus++8jOmBh+WIsOmYn+WPi+aIluiHquW3seS8muWbnuWkjeetiemHj+eUn+WRve+8jOS8pOWus+avj+asoeihsOWHj3szfSU="), fishResult.GetOutputA(null), fishResult.GetOutputG(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null)); }));
                break;
            // Desperation's two formulas cross. A = 50 + 20 × bonus and B = 30 + 30 × bonus are
            // both 90 when BonusForLevel returns 2. Below that A is larger, above it B is larger.
            // J grows 6 per level from 20.
            case SkillKind.Desperation:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 50 + 20 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 30 + 30 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntc(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Pin has I = level/2 + 1 and F = level/2 + 2, so F is always I + 1. The display's
            // first argument, I + 1, and its third argument, F, are therefore always equal. At
            // level 5 both are 4. D in the middle is 30 + 4 × bonus.
            case SkillKind.Pin:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return fishResult.GetLevel() / 2 + 1; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 2 + 2; }));
                fishResult.GetOutputD(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntd(""), fishResult.GetOutputI(null) + 1, fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // bda scales A, B and F through BonusForLevel with different slopes: 10, 12 and 8 per
            // point. A bonus of 2 gives A = 40, B = 54 and F = 36. J grows 6 per raw level from
            // 20.
            case SkillKind.bda:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 10 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputF(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 8; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nte(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Inspire:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4.5f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 3; }));
                fishResult.GetOutputA(new IntSource(() => { return 70 - (int)(GameUtils.BonusForLevel(fishResult.GetLevel()) * 2.5f); }));
                fishResult.GetOutputB(new IntSource(() => { return 6 + fishResult.GetLevel() / 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 2; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntf(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            case SkillKind.Gamble:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 6; }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputB(new IntSource(() => { return 120 - GameUtils.BonusForLevel(fishResult.GetLevel()) * 6; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntg(""), fishResult.GetOutputI(null) + 1, fishResult.GetOutputB(null), fishResult.GetOutputA(null)); }));
                break;
            // Shatter truncates B after multiplying by 1.5f. A tier value of 3 gives 4.5, then 4,
            // so B = 34. D rises 16 per bonus point from 40 and A rises 10 per point from 30. The
            // display order is D, A, B.
            case SkillKind.Shatter:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 40 + 16 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputB(new IntSource(() => { return 30 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.5f); }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nth(""), fishResult.GetOutputD(null), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            case SkillKind.bcy:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 3 + fishResult.GetLevel() / 4; }));
                fishResult.GetOutputA(new IntSource(() => { return 50 - GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputI(new IntSource(() => { return 50; }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nti("TYul5L2/55So5YmR5pS75Ye777yM5Lyk5a6z5LiL6ZmNezB9Je+8jOiDveS4gOebtOaUu+WHu+maj+acuuaVjOS6uu+8jOebtOiHs+mAoOaIkHsxfeasoeaatOWHu++8jOS9oOeahOeUn+WRveeZvuWIhuavlOi2iuS9jui2iumrmOWHoOeOh+mAoOaIkOecn+S8pA=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Duel uses 6.8f. D grows 40 per raw level from 100, so level 2 gives 180. A is the
            // bonus times 2.5f truncated: a bonus of 3 gives 7. D is passed to the display first,
            // then A.
            case SkillKind.Duel:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.8f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return (int)(GameUtils.BonusForLevel(fishResult.GetLevel()) * 2.5f); }));
                fishResult.GetOutputD(new IntSource(() => { return 100 + 40 * fishResult.GetLevel(); }));
                fishResult.Owner = SkillSchool.Sword;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntj(""), fishResult.GetOutputD(null), fishResult.GetOutputA(null)); }));
                break;
            // First Blade-owned case. Gust through Fury belong to Blade. A rises 12 per bonus
            // point from 20 and J rises 4 per level. Only A is displayed.
            case SkillKind.Gust:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xZeL6aOO5pap"), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntk(""), fishResult.GetOutputA(null)); }));
                break;
            // Flat has one displayed value. F = 50 + 40 × ScaleByTier, so a tier value of 2 gives
            // 130. J follows the common 10 + 4 per level pattern.
            case SkillKind.Flat:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 50 + 40 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntl(""), fishResult.GetOutputF(null)); }));
                break;
            // bew's F uses (level - 1)/3 + 1 with C# integer division, which truncates toward
            // zero. Levels 1 to 3 give 1 and levels 4 to 6 give 2. Level 0 also gives 1, because
            // -1/3 is 0. D grows 6 per raw level from 40, and A grows 10 per bonus point from 20.
            case SkillKind.bew:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xbWB5YWJ5pap"), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 1; }));
                fishResult.GetOutputD(new IntSource(() => { return 40 + fishResult.GetLevel() * 6; }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntm(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // Slow's A grows 2 per raw level from 13, so level 4 gives 21. F grows 15 per bonus
            // point from 20. Both A and F go into the text.
            case SkillKind.Slow:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 13 + fishResult.GetLevel() * 2; }));
                fishResult.GetOutputF(new IntSource(() => { return 20 + 15 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntn(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Momentum:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 45 - GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputB(new IntSource(() => { return 50 + 8 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nto(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Blaze's F is level/2 + 2, so level 5 gives 4. G is 60 + 15 × ScaleByTier. Both go
            // into the display, in the order F, G.
            case SkillKind.Blaze:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xbWB5YWJ6YCd6IqS5pap"), 4f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 2 + 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 60 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 15; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntp(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // Bleed holds F at 4. G steps every six levels from 3: levels 0 to 5 give 3 and levels
            // 6 to 11 give 4. A is 30 + 10 × ScaleByTier. The display takes A, F, G in that order.
            case SkillKind.Bleed:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputF(new IntSource(() => { return 4; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() / 6 + 3; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntq("aYul5L2/55So5YiA5pS75Ye777yM6ZmE5Yqg5YaF5YqbezB9JeeahOS8pOWus++8jOebruagh+avj+aciXsxfeS4queBq+WNsOiusO+8jOiDveaUu+WHu+WkmuS4gOasoe+8iOWPkei1t+aUu+WHu+WJjeWIpOWumu+8ie+8jOW9k+aVjOS6uuWcqOacgOWQjuS4gOasoeaUu+WHu+WPl+WIsOS8pOWus+aXtuS8mua3u+WKoHsyfeS4queBq+WNsOiusA=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // Frost's F is evaluated left to right as (level × 2) / 3 + 3, so level 4 gives 8/3 =
            // 2, then 5. Writing level × (2/3) would always add 0, because 2/3 is integer zero. J
            // climbs 10 per level from 30.
            case SkillKind.Frost:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5.7f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 15 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() * 2 / 3 + 3; }));
                fishResult.GetOutputJ(new IntSource(() => { return 30 + fishResult.GetLevel() * 10; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntr(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Fury's A is 15 plus ScaleByTier × 1.5f truncated: a tier value of 5 gives 7.5, then
            // 7, so A = 22. J rises 30 per level from 50, so level 3 gives 140. Only A is
            // displayed.
            case SkillKind.Fury:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.8f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 15 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.5f); }));
                fishResult.GetOutputJ(new IntSource(() => { return 50 + fishResult.GetLevel() * 30; }));
                fishResult.Owner = SkillSchool.Blade;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nts(""), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.Sacrifice:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputA(new IntSource(() => { return 10; }));
                fishResult.GetOutputB(new IntSource(() => { return 50 - GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntt(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Sweep's F is the raw level itself, and D adds 6 per level to 40. G grows 30 per tier
            // step from 50 and A grows 20 per bonus point from 20. The display order A, G, D, F
            // differs from the attachment order.
            case SkillKind.Sweep:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 20; }));
                fishResult.GetOutputD(new IntSource(() => { return 40 + fishResult.GetLevel() * 6; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel(); }));
                fishResult.GetOutputG(new IntSource(() => { return 50 + 30 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 8; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntu(""), fishResult.GetOutputA(null), fishResult.GetOutputG(null), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // Ricochet has four displayed values, with F first: F = level/4 + 2, so level 8 gives
            // 4. A, G and H all scale through BonusForLevel; with a bonus of 2 they are 40, 20 and
            // 150. J grows 10 per level.
            case SkillKind.Ricochet:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + 5 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 4 + 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputH(new IntSource(() => { return 50 + 50 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 10; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntv(""), fishResult.GetOutputF(null), fishResult.GetOutputA(null), fishResult.GetOutputG(null), fishResult.GetOutputH(null)); }));
                break;
            // Siphon multiplies the bonus by 3.3f before truncating: a bonus of 3 gives 9.9, then
            // 9, so A = 39. Here Owner and Label are written before J is attached, unlike most
            // cases. J grows 15 per level from 20.
            case SkillKind.Siphon:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + (int)(3.3f * GameUtils.BonusForLevel(fishResult.GetLevel())); }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 15; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntw("lb2/55So5p6q5pS75Ye75pe277yM6IO95pS75Ye75YWo5L2T5pWM5Lq677yM6IO95YG35Y+W5pWM5Lq6ezB9JeeahOmYsuW+oeWIsOS9oOeahOaUu+WHu+S4iu+8jOW9k+WJjemYsuW+oeavlOS9oOS9jueahOaVjOS6uuWPr+inhuS4uuecn+S8pO+8jOaUu+WHu+e7k+adn+WQjuW9kui/mOmYsuW+oe+8jOW9kui/mOWQjuS9oOeahOaUu+WHu+iLpeS9juS6juWfuuehgOaUu+WHu+WImemHjee9ruaUu+WHuw=="), fishResult.GetOutputA(null)); }));
                break;
            // ShieldBash adds 5 per bonus point to A from 30 and 15 per point to F from 15. A
            // bonus of 2 gives A = 40 and F = 45. J grows 4 per level.
            case SkillKind.ShieldBash:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputF(new IntSource(() => { return 15 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 15; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntx(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Crush's A and F both scale through BonusForLevel, at 10 and 8 per point from a base
            // of 20. J grows 5 per level from 10, so level 4 gives 30.
            case SkillKind.Crush:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputF(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 8; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 5; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nty("Xb2/55So5p6q5pS75Ye75pe277yM6IO96ZmE5Yqg55uu5qCH6Ziy5b6hezB9JeeahOS8pOWus++8jOmAoOaIkOS8pOWus+WQjuiDvei9rOenu+ebruagh3sxfeeCuemYsuW+oeWIsOiHquW3seeahOmYsuW+oeS4ig=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Flurry's G reads F through GetOutputF(null) when G is evaluated, so G always equals
            // F + 3 for whatever source F holds at that moment. F = level/5 + 1, so level 5 gives
            // F = 2 and G = 5. Replacing F's source later also moves G.
            case SkillKind.Flurry:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3.5f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 5 + 1; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetOutputF(null) + 3; }));
                fishResult.GetOutputA(new IntSource(() => { return 40 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 7; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 2; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.ntz(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputA(null)); }));
                break;
            // DoubleStrike displays only A, which is 40 + 8 × bonus; a bonus of 2 gives 56. J
            // grows 4 per level.
            case SkillKind.DoubleStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1.8f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 40 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 8; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nua(""), fishResult.GetOutputA(null)); }));
                break;
            // Cleave's D grows 5 per raw level from 40 and F grows 15 per bonus point from 20. J
            // starts at 18 rather than 10 and adds 5 per level, so level 2 gives 28.
            case SkillKind.Cleave:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 40 + fishResult.GetLevel() * 5; }));
                fishResult.GetOutputF(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 15; }));
                fishResult.Owner = SkillSchool.Spear;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 18 + fishResult.GetLevel() * 5; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nub("Goul5L2/55So5p6q5pS75Ye777yM5pyJezB9JeWHoOeOh+aUu+WHu+WFqOS9k+aVjOS6uu+8m+iLpeS9oOmYsuW+oeavlOaVjOS6uumrmO+8jOiDveWHj+WwkeaVjOS6unsxfeeCueihjOWKqOWAvOWSjHsyfeeCuemAn+W6pg=="), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.bfm:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 - GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return fishResult.GetLevel() / 2 + 1; }));
                fishResult.GetOutputF(new IntSource(() => { return 100 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 70; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Hidden;
                fishResult.Label = StringDecoder.nxr("y6GA5b2x5pWZfOeZvue/juiwtw==");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuc(""), fishResult.GetOutputI(null), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Volley:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xbyr5aSp6Iqx6Zuo"), 5.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 6; }));
                fishResult.GetOutputI(new IntSource(() => { return fishResult.GetLevel() + 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Hidden;
                fishResult.Label = StringDecoder.nxr("y6GA5b2x5pWZfOeZvue/juiwtw==");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nud(""), fishResult.GetOutputI(null), fishResult.GetOutputA(null)); }));
                break;
            // First Firearm-owned case. Hex through Inferno belong to Firearm. F is (level - 1)/3
            // + 1, and G doubles F by reading it back through its accessor. Level 4 gives F = 2
            // and G = 4, and levels 1 to 3 give F = 1 and G = 2.
            case SkillKind.Hex:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 1; }));
                fishResult.GetOutputG(new IntSource(() => { return 2 * fishResult.GetOutputF(null); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 6; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nue("RIul5L2/55So5ouz5aWX6YCg5oiQ5Lyk5a6z77yM6ZmE5Yqg5YaF5YqbezB9JeeahOS8pOWus++8jOS8mua3u+WKoHsxfeS4quS8pOWNsOiusO+8jOiLpeebruagh+acieecqeWNsOiusO+8jOa3u+WKoHsyfeS4quS8pOWNsOiusA=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // Overpower displays A alone: 50 + 30 × bonus, so a bonus of 2 gives 110. J grows 4
            // per level.
            case SkillKind.Overpower:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("yoeR5Yia5ouz"), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 50 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 30; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuf(""), fishResult.GetOutputA(null)); }));
                break;
            // FlatBonus displays only F, which starts at 80 and gains 50 per bonus point. J
            // follows 10 + 4 per level.
            case SkillKind.FlatBonus:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("yoCa6IeC5ouz"), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 80 + 50 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nug(""), fishResult.GetOutputF(null)); }));
                break;
            // ShieldStrike's A rises 12 per bonus point from 30, so a bonus of 3 gives 66. Only A
            // is formatted into the text.
            case SkillKind.ShieldStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xZK85bGx5ouz"), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuh(""), fishResult.GetOutputA(null)); }));
                break;
            // Rampage chains H to G: H is G + 4, read through the accessor. At level 3: F = 3 + 1
            // = 4, G = 0 + 1 = 1, H = 5. A = 10 + (int)7.5 = 17, and B = 15 + (int)16.5 = 31. All
            // five values reach the display, in the order F, G, H, A, B.
            case SkillKind.Rampage:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("yoaJ5ouz"), 4.7f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 3 + fishResult.GetLevel() / 2; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() / 4 + 1; }));
                fishResult.GetOutputH(new IntSource(() => { return fishResult.GetOutputG(null) + 4; }));
                fishResult.GetOutputA(new IntSource(() => { return 10 + (int)(fishResult.GetLevel() * 2.5f); }));
                fishResult.GetOutputB(new IntSource(() => { return 15 + (int)(fishResult.GetLevel() * 5.5f); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nui(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputH(null), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Scorch halves the bonus with integer division for B: a bonus of 5 gives 5 + 2 = 7. A
            // is 20 + 2 × bonus. J grows 15 per level from 30.
            case SkillKind.Scorch:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputB(new IntSource(() => { return 5 + GameUtils.BonusForLevel(fishResult.GetLevel()) / 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 30 + fishResult.GetLevel() * 15; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuj(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Chain displays only A, which is 40 + 10 × bonus. J grows 10 per level from 20, so
            // level 3 gives 50.
            case SkillKind.Chain:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 40 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 10; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuk("rYul5L2/55So5ouz5aWX5pS75Ye777yM5L2g55qE5pS75Ye75Lya5ZKM5YaF5Yqb5a+56LCD77yM5Lyk5a6z6ZmE5Yqg5YaF5Yqb55qEezB9Je+8jOmAoOaIkOS8pOWus+WQju+8jOivpeS8pOWus+S8muazouWPiuWIsOemu+aUu+WHu+ebruagh+acgOi/keeahOS4gOS4quWNleS9je+8jOiLpeivpeWNleS9jeaYr+aVjOS6uu+8jOWImeS8muWPl+WIsOivpeS8pOWus+WQjOetieeahOecn+WunuS8pOWus++8jOiLpeivpeWNleS9jeaYr+iHquW3seaIluiAhemYn+WPi+WImeWbnuWkjeivpeS8pOWus+eahOWQjOetieihgOmHjw=="), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.Inferno:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.3f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 50; }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 2; }));
                fishResult.GetOutputA(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Firearm;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nul(""), fishResult.GetOutputF(null), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // ChargeStrike through CombinedStrike assign no Owner, so whatever Owner a new
            // Building starts with is kept. I = (level - 1)/3 + 2, and the display shows I + 1:
            // level 4 gives I = 3 and displays 4. A is 26 + 4 × bonus.
            case SkillKind.ChargeStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 26 + 4 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 2; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.num("mr+R6Lqr5q2m5Zmo5pS75Ye75pe277yM6ZmE5Yqg5pS75Ye7ezB9JeeahOS8pOWus++8jOacieWHoOeOh+aUu+WHu+WQjOS4gOS4quebruagh3sxfeasoe+8jOeUn+WRveWAvOi2iuS9juWHoOeOh+i2iumrmA=="), fishResult.GetOutputA(null), fishResult.GetOutputI(null) + 1); }));
                break;
            case SkillKind.PowerStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4.1f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nun(""), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.ExecuteStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 2 + 1; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuo("Ib+R6Lqr5q2m5Zmo5pS75Ye75pe277yM5L2g55qE5Lyk5a6z6ZmE5Yqg5b2T5YmN5o2f5aSx55Sf5ZG9ezB9JeeahOS8pOWus++8jOmAoOaIkOS8pOWus+WQju+8jOiLpeWFqOWcuuihgOmHj+acgOS9jueahOWNleS9jeaYr+aVjOS6uuWImeiDveWGjeaUu+WHu+S4gOasoeivpeWNleS9je+8jOW5tuS4uuebruagh+a3u+WKoHsxfeS4quihgOWNsOiusA=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.FlatStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.GetOutputF(new IntSource(() => { return 40 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 35; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nup(""), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Longinus:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 4; }));
                fishResult.GetOutputF(new IntSource(() => { return 45 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 15; }));
                fishResult.GetOutputJ(new IntSource(() => { return 30 + fishResult.GetLevel() * 6; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuq(""), fishResult.GetOutputI(null) + 1, fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.TimedStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 100 + 30 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 15 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nur(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.BloodedSickle:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nus(""), fishResult.GetOutputA(null)); }));
                break;
            // Multiplier's F is a constant 4, and A grows 4 per bonus point from 50. A goes into
            // the text first, then F. J grows 3 per level from 20.
            case SkillKind.Multiplier:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5.3f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 4; }));
                fishResult.GetOutputA(new IntSource(() => { return 50 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 3; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nut("RL+R6Lqr5q2m5Zmo5pS75Ye75pe277yM5L2g55qE5Lyk5a6z5LmY5LulezB9Je+8jOiDveS4gOebtOaUu+WHu+maj+acuuaVjOS6uu+8jOebtOiHs+aUu+WHu+WIneWni+aMh+Wumuebruagh3sxfeasoQ=="), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // CombinedStrike's F falls 5 per bonus point from 200. A adds the bonus × 3.5f
            // truncated: a bonus of 3 gives 10.5, then 10, so A = 40. The display order is F, A.
            case SkillKind.CombinedStrike:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.3f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 200 - 5 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 30 + (int)(GameUtils.BonusForLevel(fishResult.GetLevel()) * 3.5f); }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + fishResult.GetLevel() * 8; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuu(""), fishResult.GetOutputF(null), fishResult.GetOutputA(null)); }));
                break;
            // Summon owner, which neither school predicate accepts. B is 8 plus the raw level,
            // while A and D scale through BonusForLevel at 5 and 2 per point from 30. The display
            // order A, D, B differs from attachment.
            case SkillKind.Arsenal:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.8f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputB(new IntSource(() => { return 8 + fishResult.GetLevel(); }));
                fishResult.GetOutputD(new IntSource(() => { return 30 + 2 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 30 + fishResult.GetLevel() * 5; }));
                fishResult.Owner = SkillSchool.Summon;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuv(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null), fishResult.GetOutputB(null)); }));
                break;
            // First Staff-owned case. bdz through WaterBobby belong to Staff. A is 3 + bonus and F
            // is level/2 + 1, so level 4 gives 3.
            case SkillKind.bdz:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 3 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 2 + 1; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuw(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // beb gives F and G the identical formula level/3 + 2, so they are always equal: level
            // 6 gives 4 for both. A rises 5 per bonus point from 30.
            case SkillKind.beb:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 3 + 2; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() / 3 + 2; }));
                fishResult.GetOutputA(new IntSource(() => { return 30 + 5 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nux(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // bdy's F steps every three levels from 1, so level 6 gives 3. A rises 10 per bonus
            // point from 30.
            case SkillKind.bdy:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 3 + 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 30 + 10 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuy(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // bec's F is level/2 + 1 and G is 50 + 5 × ScaleByTier. Both are displayed, F first.
            case SkillKind.bec:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 2 + 1; }));
                fishResult.GetOutputG(new IntSource(() => { return 50 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 5; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nuz(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            case SkillKind.bef:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 10 + 2 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 2; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nva(""), fishResult.GetOutputA(null)); }));
                break;
            // bee derives J from BonusForLevel (20 + 10 × bonus) instead of the raw level used by
            // most cases. F grows 6 per tier step from 30 and is the only displayed value.
            case SkillKind.bee:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 30 + 6 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvb(""), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.beg:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 60 + 30 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return 5; }));
                fishResult.GetOutputA(new IntSource(() => { return 40 + 6 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvc(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // bed's A rises 12 per bonus point from 30, so a bonus of 2 gives 54. J grows 6 per
            // level.
            case SkillKind.bed:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 12; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 6; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvd(""), fishResult.GetOutputA(null)); }));
                break;
            // bea writes A as bonus × 5 + 10, so a bonus of 4 gives 30. J follows 10 + 4 per
            // level.
            case SkillKind.bea:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()) * 5 + 10; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nve(""), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.PiercingLance:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 6 + 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 50 - GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputB(new IntSource(() => { return 5 + GameUtils.BonusForLevel(fishResult.GetLevel()) / 2; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvf(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null)); }));
                break;
            // WaterBobby ties both outputs to ScaleByTier. A = 10 + 4t and F = 48 + 12t, so F
            // always equals 3 × A + 18. A tier value of 2 gives A = 18 and F = 72.
            case SkillKind.WaterBobby:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 10 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 4; }));
                fishResult.GetOutputF(new IntSource(() => { return 48 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 12; }));
                fishResult.GetOutputI(new IntSource(() => { return 3; }));
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Staff;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvg(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // First Ranged-owned case, which IsSpecialSchoolPair accepts. Swift through Drain
            // belong to Ranged. D grows 10 per tier step from 30 and A grows 7 per bonus point
            // from 20. No J is attached.
            case SkillKind.Swift:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 7; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvh(""), fishResult.GetOutputD(null), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.Mark:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 50 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputH(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 2; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 2; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvi(""), fishResult.GetOutputG(null), fishResult.GetOutputH(null)); }));
                break;
            // ArmorBreak's F is (level - 2)/2 + 1, with truncation toward zero. Level 1 gives -1/2
            // = 0, then 1; levels 2 and 3 also give 1; level 4 gives 2. A is 20 + 5 × ScaleByTier.
            case SkillKind.ArmorBreak:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 5 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 2) / 2 + 1; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvj(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Ignite shares ArmorBreak's A formula, but its F steps every three levels: (level -
            // 1)/3 + 1 gives 1 for levels 1 to 3 and 2 for levels 4 to 6.
            case SkillKind.Ignite:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr("xZuc54Sw566t"), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 5 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 1; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 4; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvk(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            case SkillKind.Barrage:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 12 + (int)(1.5f * GameUtils.BonusForLevel(fishResult.GetLevel())); }));
                fishResult.GetOutputD(new IntSource(() => { return 150; }));
                fishResult.GetOutputE(new IntSource(() => { return 10; }));
                fishResult.GetOutputI(new IntSource(() => { return 10 + 2 * fishResult.GetLevel(); }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvl(""), fishResult.GetOutputD(null), fishResult.GetOutputE(null), fishResult.GetOutputA(null), fishResult.GetOutputI(null)); }));
                break;
            // LongShot displays only A, which grows 15 per tier step from 10, so a tier value of 2
            // gives 40. J grows 5 per level.
            case SkillKind.LongShot:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 2.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 10 + 15 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 5; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvm(""), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.Echo:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 50 + 70 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 15 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.3f); }));
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetOutputJ(new IntSource(() => { return 10 + fishResult.GetLevel() * 3; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvn(""), fishResult.GetOutputF(null), fishResult.GetOutputA(null)); }));
                break;
            // Execute attaches only A, which is 20 + 2 × ScaleByTier, and passes it to the
            // display. There is no J here.
            case SkillKind.Execute:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 5.7f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 2; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvo("MpSo5byT5pS75Ye75pe277yM5Lyk5a6z6ZmE5Yqg55uu5qCH5Zub5bGe5oCn5LmL5ZKMezB9JeeahOecn+WunuS8pOWus++8jOW5tuacieS4gOWumuWHoOeOh+aXoOinhue7neaKgO+8iOivpeWHoOeOhz3kvaDnmoTln7rnoYDpgJ/luqbDt++8iOebruagh+eahOWfuuehgOmAn+W6psOXMu+8ie+8iQ=="), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.Pierce:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 15 + 5 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 9 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputJ(new IntSource(() => { return 14 + GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputI(new IntSource(() => { return 7; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvp(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            case SkillKind.Drain:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 15 + 4 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 1 + fishResult.GetLevel() / 2; }));
                fishResult.GetOutputC(new IntSource(() => { return 10 + GameUtils.ScaleByTier(fishResult.GetLevel()) / 2; }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 2) / 2 + 1; }));
                fishResult.GetOutputI(new IntSource(() => { return 9; }));
                fishResult.Owner = SkillSchool.Ranged;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvq(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null), fishResult.GetOutputC(null)); }));
                break;
            case SkillKind.WaterSpirit:
                fishResult = new Building();
                fishResult.Initialize(StringDecoder.nxr(""), 6.8f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 2) / 2 + 1; }));
                fishResult.GetOutputI(new IntSource(() => { return 2; }));
                fishResult.GetOutputH(new IntSource(() => { return 5 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputA(new IntSource(() => { return 40 + (int)(2.5f * GameUtils.ScaleByTier(fishResult.GetLevel())); }));
                fishResult.GetOutputJ(new IntSource(() => { return 40 + fishResult.GetLevel() * 3; }));
                fishResult.Owner = SkillSchool.Universal;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvr(""), fishResult.GetOutputF(null), fishResult.GetOutputA(null), fishResult.GetOutputH(null)); }));
                break;
            // The remaining cases create subclasses of Building; assigning them to fishResult
            // requires that they derive from it. From here on the cases set Category instead of
            // Owner. ShareDamage's D and A grow 3 and 2 per level from 25 and 20. B and G are
            // constants 10 and 4, and F is 20 + 3 × tier. The display order F, D, G, A, B differs
            // from attachment.
            case SkillKind.ShareDamage:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6.5f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 25 + 3 * fishResult.GetLevel(); }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + 2 * fishResult.GetLevel(); }));
                fishResult.GetOutputB(new IntSource(() => { return 10; }));
                fishResult.GetOutputF(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputG(new IntSource(() => { return 4; }));
                // Secondary is the category given to every effect case from here to Plague except
                // Cleanse.
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvs(""), fishResult.GetOutputF(null), fishResult.GetOutputD(null), fishResult.GetOutputG(null), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // DistanceBonus's only output, A, equals BonusForLevel directly, so it is zero
            // wherever the bonus is zero.
            case SkillKind.DistanceBonus:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvt(""), fishResult.GetOutputA(null)); }));
                break;
            // LowHealthEvasion uses a TargetCheckEffect with a single output, D = 20 + 7 × bonus;
            // a bonus of 2 gives 34.
            case SkillKind.LowHealthEvasion:
                fishResult = new TargetCheckEffect();
                fishResult.Initialize(StringDecoder.nxr("xIeV5Zue6Zeq"), 1f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 20 + 7 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvu(""), fishResult.GetOutputD(null)); }));
                break;
            // DistanceGuard's B halves the tier value with integer division before adding 12: a
            // tier value of 5 gives 14. A is 2 + bonus.
            case SkillKind.DistanceGuard:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xIeV56a76KGM"), 6.5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 2 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 12 + GameUtils.ScaleByTier(fishResult.GetLevel()) / 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvv(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // SlowingStrike's F is 3 × ScaleByTier with no base, so it is zero when the tier value
            // is zero. G is 20 + 10 × tier.
            case SkillKind.SlowingStrike:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return GameUtils.ScaleByTier(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputG(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvw(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // DigitSumDefense holds A at 5. D grows 3 per bonus point from 25, F is 2 × tier, and
            // B grows 4 per bonus point from 20. All four are displayed, in the order A, D, F, B.
            case SkillKind.DigitSumDefense:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 5; }));
                fishResult.GetOutputD(new IntSource(() => { return 25 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputF(new IntSource(() => { return GameUtils.ScaleByTier(fishResult.GetLevel()) * 2; }));
                fishResult.GetOutputB(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvx(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null)); }));
                break;
            // Regenerate builds a plain SkillEffect with A = 4 + bonus, so a bonus of 3 gives 7.
            case SkillKind.Regenerate:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("xpue5aSp6K+A"), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 4 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvy(""), fishResult.GetOutputA(null)); }));
                break;
            // Vanguard adds the full level plus half of it, with integer division, to 5. Level 5
            // gives 5 + 5 + 2 = 12, and level 1 gives 6.
            case SkillKind.Vanguard:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("xbiF6aOO6K+A"), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 5 + fishResult.GetLevel() + fishResult.GetLevel() / 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nvz(""), fishResult.GetOutputA(null)); }));
                break;
            case SkillKind.TurnStartAttack:
                fishResult = new TurnParityEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputI(new IntSource(() => { return 1; }));
                fishResult.GetOutputA(new IntSource(() => { return 7 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputD(new IntSource(() => { return 15 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwa(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null)); }));
                break;
            // StealSpeedAndHealth's G always equals 4 × F + 40, since F = 40 + 10t and G = 200 +
            // 40t. A tier value of 2 gives F = 60 and G = 280. A is a constant 25.
            case SkillKind.StealSpeedAndHealth:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5.8f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 40 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputG(new IntSource(() => { return 200 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 40; }));
                fishResult.GetOutputA(new IntSource(() => { return 25; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwb(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputA(null)); }));
                break;
            // GrowingShield's A is 3 + bonus.
            case SkillKind.GrowingShield:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 3 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwc("Nr2g5q+P5Y+X5Yiw5LiA5qyh5Lyk5a6z77yM5oqX5Lyk6IO95Yqb5aKe5YqgezB9Je+8iOacgOmrmDQwJe+8ie+8jOebtOWIsOS9oOeahOWbnuWQiOW8gOWni+aXtuaKl+S8pOiDveWKm+W9kjA="), fishResult.GetOutputA(null), fishResult.GetOutputD(null)); }));
                break;
            // Thorns's D grows 3 per level from 45 and A grows 2 per bonus point from 5. The
            // display takes A before D.
            case SkillKind.Thorns:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 45 + fishResult.GetLevel() * 3; }));
                fishResult.GetOutputA(new IntSource(() => { return 5 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwd(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null)); }));
                break;
            // RandomDebuff's single output, F, is 10 × ScaleByTier with no base term.
            case SkillKind.RandomDebuff:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return GameUtils.ScaleByTier(fishResult.GetLevel()) * 10; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwe(""), fishResult.GetOutputF(null)); }));
                break;
            // DesperateArmor's F is 1 + (level - 1)/3, so levels 1 to 3 give 1. G is 10 × level. A
            // is 20 plus the tier value × 1.5f truncated: a tier value of 3 gives 24.
            case SkillKind.DesperateArmor:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6.2f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 1 + (fishResult.GetLevel() - 1) / 3; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() * 10; }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.5f); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwf(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputA(null)); }));
                break;
            // HealthScaledArmor shares DesperateArmor's A formula but uses G = level and F = 2 +
            // level/3, so level 6 gives F = 4 and G = 6.
            case SkillKind.HealthScaledArmor:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 7f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 2 + fishResult.GetLevel() / 3; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel(); }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.5f); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwg(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputA(null)); }));
                break;
            // bgn's A grows 15 per bonus point from 30, and D grows 4 per level from 30, so level
            // 5 gives D = 50.
            case SkillKind.bgn:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6.2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 15; }));
                fishResult.GetOutputD(new IntSource(() => { return fishResult.GetLevel() * 4 + 30; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwh(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null)); }));
                break;
            // ExecuteLifesteal's A and B add the same truncated bonus × 1.5f to 10 and to 8, so A
            // is always B + 2. In this and several later cases the display text is registered
            // before Category is set.
            case SkillKind.ExecuteLifesteal:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xIuC5pq0"), 8f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 10 + (int)(GameUtils.BonusForLevel(fishResult.GetLevel()) * 1.5f); }));
                fishResult.GetOutputB(new IntSource(() => { return 8 + (int)(GameUtils.BonusForLevel(fishResult.GetLevel()) * 1.5f); }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwi(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // MissingHealthBonus scales both outputs with the raw level and no base: level 3 gives
            // A = 15 and B = 12, and level 0 gives zeros.
            case SkillKind.MissingHealthBonus:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xZKV6KOC"), 7f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 5 * fishResult.GetLevel(); }));
                fishResult.GetOutputB(new IntSource(() => { return 4 * fishResult.GetLevel(); }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwj(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // RoundScaling's F grows 2 per level from 3. G and H are constants 70 and 3. All three
            // are displayed, in the order F, G, H.
            case SkillKind.RoundScaling:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xpec6KGA"), 7f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 3 + fishResult.GetLevel() * 2; }));
                fishResult.GetOutputG(new IntSource(() => { return 70; }));
                fishResult.GetOutputH(new IntSource(() => { return 3; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwk(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null), fishResult.GetOutputH(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // RoundParity's only output, F, is twice the level.
            case SkillKind.RoundParity:
                fishResult = new TurnParityEffect();
                fishResult.Initialize(StringDecoder.nxr("yoeO5oCn"), 3.5f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() * 2; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwl(""), fishResult.GetOutputF(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // DrainResourceA's G is always 4 × F, since F = 10 × level and G = 40 × level. Level 2
            // gives F = 20, G = 80 and D = 38. DrainResourceBC below uses identical formulas and
            // differs only in its Initialize name and format text.
            case SkillKind.DrainResourceA:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() * 10; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() * 40; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwm("UICg5oiQ5Lyk5a6z5ZCO77yM5pyJezB9JeeahOWHoOeOh+WBt+WPluaVjOS6unsxfeWIsHsyfemTtuS4pO+8iOaVjOS6uueahOebuOW6lOi1hOa6kOW/hemhu+Wkp+S6jjDvvIk="), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // Same three formulas as DrainResourceA. Only the Initialize name literal and the
            // format text differ.
            case SkillKind.DrainResourceBC:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xoG35qGD54iq"), 2f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() * 10; }));
                fishResult.GetOutputG(new IntSource(() => { return fishResult.GetLevel() * 40; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwn("YICg5oiQ5Lyk5a6z5ZCO77yM5pyJezB9JeeahOWHoOeOh+WBt+WPluaVjOS6unsxfeWIsHsyfeeahOmjn+eJqeaIluiNr+iNie+8iOaVjOS6uueahOebuOW6lOi1hOa6kOW/hemhu+Wkp+S6jjDvvIk="), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // BerserkBonus's A is 7 per level with no base, so level 4 gives 28.
            case SkillKind.BerserkBonus:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return fishResult.GetLevel() * 7; }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwo(""), fishResult.GetOutputA(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // TurnModules uses 10f. F is 1 plus half the bonus with integer division, so a bonus
            // of 5 gives 3, and D is 13 + 2 × bonus.
            case SkillKind.TurnModules:
                fishResult = new TurnParityEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 10f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 1 + GameUtils.BonusForLevel(fishResult.GetLevel()) / 2; }));
                fishResult.GetOutputD(new IntSource(() => { return 13 + 2 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwp(""), fishResult.GetOutputF(null), fishResult.GetOutputF(null), fishResult.GetOutputD(null)); }));
                break;
            // Cleanse's trailing Initialize integer is 1, not 12, it attaches no outputs, and it
            // sets the only Primary category in the switch. string.Format is called with no
            // arguments, so any numbered placeholder in its text would throw a FormatException
            // when rendered.
            case SkillKind.Cleanse:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 1);
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxp("")); }));
                fishResult.Category = BuildingCategory.Primary;
                break;
            // HighHealthEvasion's D grows 10 per level from 30, and A equals the raw level. At
            // level 4: D = 70 and A = 4.
            case SkillKind.HighHealthEvasion:
                fishResult = new TargetCheckEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + 10 * fishResult.GetLevel(); }));
                fishResult.GetOutputA(new IntSource(() => { return fishResult.GetLevel(); }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwq(""), fishResult.GetOutputD(null), fishResult.GetOutputA(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // bhf's single output A grows 9 per level from 15, so level 2 gives 33.
            case SkillKind.bhf:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xZq054OI"), 6f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 15 + 9 * fishResult.GetLevel(); }));
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwr(""), fishResult.GetOutputA(null)); }));
                fishResult.Category = BuildingCategory.Secondary;
                break;
            // Haste's D is 6 + 6 × level, so it is always 6 × (level + 1); level 3 gives 24. F
            // grows 20 per tier step from 70.
            case SkillKind.Haste:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("xbKQ6aOO5ZKS"), 2f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 70 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 20; }));
                fishResult.GetOutputD(new IntSource(() => { return 6 + fishResult.GetLevel() * 6; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nws(""), fishResult.GetOutputF(null), fishResult.GetOutputD(null)); }));
                break;
            // bfw's single output D is 20 + 2 × bonus.
            case SkillKind.bfw:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("xoeA54G16K+A"), 3f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 20 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwt("PTB9JeeahOWHoOeOh+WFjeeWq+i0n+mdouWNsOiusOeahOa3u+WKoA=="), fishResult.GetOutputD(null)); }));
                break;
            // StealDefense's D and F add the same 3 × bonus to 30 and 10, so D is always F + 20.
            // The display passes D first.
            case SkillKind.StealDefense:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr("yoeR5Yia5oqk6K+A"), 3f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 10 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputD(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("yr6Z5ZW45bSW");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwu(""), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // DigitSumAttack sets five outputs. D and A grow with the raw level, by 2 and 3 per
            // level. F is 2 + bonus and C is 140 + 10 × bonus. B adds a third of the tier value,
            // with integer division, to 8: a tier value of 6 gives 10. The display order is D, A,
            // F, B, C.
            case SkillKind.DigitSumAttack:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6.5f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 25 + 2 * fishResult.GetLevel(); }));
                fishResult.GetOutputF(new IntSource(() => { return 2 + GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + fishResult.GetLevel() * 3; }));
                fishResult.GetOutputB(new IntSource(() => { return 8 + GameUtils.ScaleByTier(fishResult.GetLevel()) / 3; }));
                fishResult.GetOutputC(new IntSource(() => { return 140 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwv(""), fishResult.GetOutputD(null), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null), fishResult.GetOutputC(null)); }));
                break;
            // PeriodicHeal's F grows 40 per bonus point from 60. G is a constant 2 and is not
            // passed to the display.
            case SkillKind.PeriodicHeal:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr("xYqk5b+D5ZKS"), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 60 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 40; }));
                fishResult.GetOutputG(new IntSource(() => { return 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nww(""), fishResult.GetOutputF(null)); }));
                break;
            // HealToAttack's D is always A + 20, since A is the tier value and D adds 20 to it.
            case SkillKind.HealToAttack:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr("xbS76KGA5pyv"), 4f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwx("j72T5oGi5aSN55Sf5ZG95YC85pe277yM5pyJezB9JeeahOWHoOeOh+iuqeaBouWkjeWAvOeahHsxfSXkvJrpmYTliqDliLDmlLvlh7vkuIo="), fishResult.GetOutputD(null), fishResult.GetOutputA(null)); }));
                break;
            // Frenzy's A starts at -50 and rises 3 per bonus point, so it stays negative for bonus
            // values up to 16 (16 gives -2) and reaches 1 at 17. B grows 4 per point from 45.
            case SkillKind.Frenzy:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return -50 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputB(new IntSource(() => { return 45 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 4; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwy(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // RangedMarkOnHit's F steps every three levels from 1, and D grows 3 per bonus point
            // from 30.
            case SkillKind.RangedMarkOnHit:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr("xbes5q+S"), 5f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 30 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 3; }));
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 3 + 1; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nwz(""), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // FireStackBonus's A grows 2 per level from 3, so level 4 gives 11.
            case SkillKind.FireStackBonus:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 3 + 2 * fishResult.GetLevel(); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxa(""), fishResult.GetOutputA(null)); }));
                break;
            // MarkAttacker's F is level/3 + 1, and D is 25 + 2 × bonus.
            case SkillKind.MarkAttacker:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return fishResult.GetLevel() / 3 + 1; }));
                fishResult.GetOutputD(new IntSource(() => { return 25 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxb("e4+X5Yiw5Lyk5a6z5pe277yM5pyJezB9JeeahOWHoOeOh+e7meS8pOWus+adpea6kOa3u+WKoHsxfeS4quecqeWNsOiusA=="), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // GenderBonus's B falls 4 per level from 75: level 5 gives 55, level 18 gives 3 and
            // level 19 gives -1. A rises 4 per bonus point from 20.
            case SkillKind.GenderBonus:
                fishResult = new StatModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 4 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 75 - fishResult.GetLevel() * 4; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxc(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Reflect's A and B are 10 × bonus and 7 × bonus with no base, so both are zero when
            // the bonus is zero.
            case SkillKind.Reflect:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("xoWI6KGM5ZKS"), 1f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 10 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 7 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxd(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // Snare's F is 1 + level/2 and D is 45 + 3 × bonus. The display passes D then F.
            case SkillKind.Snare:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 45 + 3 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return 1 + fishResult.GetLevel() / 2; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxe("vpWM5pa55Zue5ZCI5byA5aeL5pe277yM5pyJezB9JeeahOWHoOeOh+a3u+WKoHsxfeS4quW5u+WNsOiusA=="), fishResult.GetOutputD(null), fishResult.GetOutputF(null)); }));
                break;
            // SplashHeal's D is a constant 50 that is not displayed. B adds level × 1.3f truncated
            // to 5: level 4 gives 5.2, then 5, so B = 10. A is 50 + 7 × bonus.
            case SkillKind.SplashHeal:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 50; }));
                fishResult.GetOutputA(new IntSource(() => { return 50 + 7 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 5 + (int)(fishResult.GetLevel() * 1.3f); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxf(""), fishResult.GetOutputA(null), fishResult.GetOutputB(null)); }));
                break;
            // DamageCap passes A and also A/2 to the display, with integer division: A = 9 gives
            // 4. A adds a third of the tier value to 8, B is 20 + tier, and C adds tier × 1.5f
            // truncated to 25.
            case SkillKind.DamageCap:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 6.3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 8 + GameUtils.ScaleByTier(fishResult.GetLevel()) / 3; }));
                fishResult.GetOutputB(new IntSource(() => { return 20 + GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputC(new IntSource(() => { return 25 + (int)(GameUtils.ScaleByTier(fishResult.GetLevel()) * 1.5f); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxg(""), fishResult.GetOutputA(null), fishResult.GetOutputA(null) / 2, fishResult.GetOutputB(null), fishResult.GetOutputC(null)); }));
                break;
            // AgilityBlock's D = 25 + 4 × level and E = 45 + 3 × level are equal at level 20, both
            // 105. D is smaller below that and larger above it. A is 20 + 5 × bonus.
            case SkillKind.AgilityBlock:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 5f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 5 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputD(new IntSource(() => { return 25 + 4 * fishResult.GetLevel(); }));
                fishResult.GetOutputE(new IntSource(() => { return 45 + 3 * fishResult.GetLevel(); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxh(""), fishResult.GetOutputA(null), fishResult.GetOutputD(null), fishResult.GetOutputE(null)); }));
                break;
            // StealFromNeighbor's B is a constant 10. F grows 5 per tier step from 30 and A grows
            // 2 per bonus point from 20. The display order is A, F, B.
            case SkillKind.StealFromNeighbor:
                fishResult = new DamageReflectEffect();
                fishResult.Initialize(StringDecoder.nxr("yoCN6YGl5YWt6Jma5Yqf"), 6.5f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 30 + 5 * GameUtils.ScaleByTier(fishResult.GetLevel()); }));
                fishResult.GetOutputA(new IntSource(() => { return 20 + 2 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputB(new IntSource(() => { return 10; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxi(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputB(null)); }));
                break;
            // WeakenAttack's single output F grows 4 per level from 10.
            case SkillKind.WeakenAttack:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 10 + 4 * fishResult.GetLevel(); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxj(""), fishResult.GetOutputF(null)); }));
                break;
            // FlatEvasion's F runs on the bonus: (bonus - 2)/2 + 1. A bonus of 0 gives -1 + 1 = 0,
            // a bonus of 1 gives 0 + 1 = 1 (because -1/2 truncates to 0), and a bonus of 4 gives
            // 2. D grows 10 per point from 50, and G grows 15 per tier step from 50.
            case SkillKind.FlatEvasion:
                fishResult = new TargetCheckEffect();
                fishResult.Initialize(StringDecoder.nxr("xoal5q+S5ZKS"), 6f, num, mulType, 12);
                fishResult.GetOutputD(new IntSource(() => { return 50 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 10; }));
                fishResult.GetOutputF(new IntSource(() => { return (GameUtils.BonusForLevel(fishResult.GetLevel()) - 2) / 2 + 1; }));
                fishResult.GetOutputG(new IntSource(() => { return 50 + GameUtils.ScaleByTier(fishResult.GetLevel()) * 15; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxk(""), fishResult.GetOutputD(null), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // LifeLink's A grows 4 per level from 45 and D grows 5 per level from 20. F is (level
            // - 1)/3 + 1, so level 4 gives 2.
            case SkillKind.LifeLink:
                fishResult = new DamageModifierEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 45 + fishResult.GetLevel() * 4; }));
                fishResult.GetOutputF(new IntSource(() => { return (fishResult.GetLevel() - 1) / 3 + 1; }));
                fishResult.GetOutputD(new IntSource(() => { return 20 + fishResult.GetLevel() * 5; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxl(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null), fishResult.GetOutputD(null)); }));
                break;
            // SwapStats uses trailing Initialize integer 1 and attaches no outputs. Its display
            // lambda returns the decoded text directly, not through string.Format, so braces in it
            // are not interpreted.
            case SkillKind.SwapStats:
                fishResult = new CombatActionEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 1);
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return StringDecoder.nxq(""); }));
                break;
            // Rally's F is 18 + 8 × bonus.
            case SkillKind.Rally:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr("yqOO6KGM6K+A"), 1f, num, mulType, 12);
                fishResult.GetOutputF(new IntSource(() => { return 18 + GameUtils.BonusForLevel(fishResult.GetLevel()) * 8; }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxm(""), fishResult.GetOutputF(null), fishResult.GetOutputG(null)); }));
                break;
            // SpeedEvasion's A is 5 × bonus with no base, and F is 30 + 8 × bonus.
            case SkillKind.SpeedEvasion:
                fishResult = new TargetCheckEffect();
                fishResult.Initialize(StringDecoder.nxr("xr2x6Iie"), 3f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 5 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.GetOutputF(new IntSource(() => { return 30 + 8 * GameUtils.BonusForLevel(fishResult.GetLevel()); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.Label = StringDecoder.nxr("");
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxn(""), fishResult.GetOutputA(null), fishResult.GetOutputF(null)); }));
                break;
            // Plague uses 10f. A grows 4 per level from 20, while B and C are 3 × level and 5 ×
            // level. The display order is A, C, B.
            case SkillKind.Plague:
                fishResult = new SkillEffect();
                fishResult.Initialize(StringDecoder.nxr(""), 10f, num, mulType, 12);
                fishResult.GetOutputA(new IntSource(() => { return 20 + 4 * fishResult.GetLevel(); }));
                fishResult.GetOutputB(new IntSource(() => { return 3 * fishResult.GetLevel(); }));
                fishResult.GetOutputC(new IntSource(() => { return 5 * fishResult.GetLevel(); }));
                fishResult.Category = BuildingCategory.Secondary;
                fishResult.GetDisplayText(new TextSource(() => { return string.Format(StringDecoder.nxo(""), fishResult.GetOutputA(null), fishResult.GetOutputC(null), fishResult.GetOutputB(null)); }));
                break;
            // The General cases from here on attach no output sources, display text or Label. Each
            // sets its category and a chain of named amounts, and some key literals recur from
            // case to case with different amounts.
            case SkillKind.bhr:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Each AddSetting call returns an object on which the next AddSetting is invoked,
                // so the six pairs are added in the order written.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 250).AddSetting(StringDecoder.nxr("xZS7"), 15).AddSetting(StringDecoder.nxr("ypiy"), 15).AddSetting(StringDecoder.nxr("yoCf"), 15).AddSetting(StringDecoder.nxr("xoaF"), 15).AddSetting(StringDecoder.nxr("xoWo"), 300);
                // In the General cases Initialize is called after the settings are added, the
                // reverse of the skill cases, and its trailing integer is 30.
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            case SkillKind.bhs:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Four pairs, and the smallest float among the General cases, 1f.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 80).AddSetting(StringDecoder.nxr("xZS7"), 6).AddSetting(StringDecoder.nxr("ypiy"), 6).AddSetting(StringDecoder.nxr("xoWo"), 50);
                fishResult.Initialize(StringDecoder.nxr(""), 1f, num, mulType, 30);
                break;
            case SkillKind.bht:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Four pairs with float 2f, the value used by most of the General cases below.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 100).AddSetting(StringDecoder.nxr("xZS7"), 9).AddSetting(StringDecoder.nxr("xoaF"), 8).AddSetting(StringDecoder.nxr("xoWo"), 100);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhu:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Five pairs. The last two keys appear again in bhz with the same amount, 150.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 80).AddSetting(StringDecoder.nxr("xZS7"), 6).AddSetting(StringDecoder.nxr("yoCf"), 5).AddSetting(StringDecoder.nxr("xZ6q"), 150).AddSetting(StringDecoder.nxr("xoiA"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhv:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Six pairs, ending with two keys at 150.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 70).AddSetting(StringDecoder.nxr("xZS7"), 3).AddSetting(StringDecoder.nxr("ypiy"), 3).AddSetting(StringDecoder.nxr("xoaF"), 6).AddSetting(StringDecoder.nxr("xryT"), 150).AddSetting(StringDecoder.nxr("xYmL"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhw:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Five pairs. The fourth key is shared with bhv and the fifth appears again in bhy
                // and bib.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 60).AddSetting(StringDecoder.nxr("xZS7"), 5).AddSetting(StringDecoder.nxr("xoaF"), 8).AddSetting(StringDecoder.nxr("xryT"), 150).AddSetting(StringDecoder.nxr("xomR"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhx:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Five pairs, and unlike most General cases this one has no pair for the first key
                // used in bhr.
                fishResult.AddSetting(StringDecoder.nxr("ypiy"), 5).AddSetting(StringDecoder.nxr("yoCf"), 5).AddSetting(StringDecoder.nxr("xoaF"), 5).AddSetting(StringDecoder.nxr("xYuz"), 150).AddSetting(StringDecoder.nxr("xYmL"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhy:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Six pairs, the last three at 150 each.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 50).AddSetting(StringDecoder.nxr("yoCf"), 8).AddSetting(StringDecoder.nxr("xoaF"), 6).AddSetting(StringDecoder.nxr("xomR"), 150).AddSetting(StringDecoder.nxr("xYuz"), 150).AddSetting(StringDecoder.nxr("xYmL"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bhz:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Four pairs, and the same final two keys as bhu.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 100).AddSetting(StringDecoder.nxr("ypiy"), 10).AddSetting(StringDecoder.nxr("xZ6q"), 150).AddSetting(StringDecoder.nxr("xoiA"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bia:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Seven pairs, the most of any case in this method.
                fishResult.AddSetting(StringDecoder.nxr("xZS7"), 4).AddSetting(StringDecoder.nxr("ypiy"), 4).AddSetting(StringDecoder.nxr("yoCf"), 8).AddSetting(StringDecoder.nxr("xoaF"), 4).AddSetting(StringDecoder.nxr("xZqX"), 150).AddSetting(StringDecoder.nxr("xYuz"), 150).AddSetting(StringDecoder.nxr("xYmL"), 150);
                fishResult.Initialize(StringDecoder.nxr(""), 2f, num, mulType, 30);
                break;
            case SkillKind.bib:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // bib through bif add only two or three pairs each, all with float 4f.
                fishResult.AddSetting(StringDecoder.nxr("xZS7"), 15).AddSetting(StringDecoder.nxr("xomR"), 200);
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            case SkillKind.bic:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Two pairs: 150 under the first shared key and 200 under the second.
                fishResult.AddSetting(StringDecoder.nxr("xJSf"), 150).AddSetting(StringDecoder.nxr("xoiA"), 200);
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            case SkillKind.bid:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Two pairs, the second worth 200.
                fishResult.AddSetting(StringDecoder.nxr("ypiy"), 15).AddSetting(StringDecoder.nxr("xYuz"), 200);
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            case SkillKind.bie:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Two pairs, the second worth 200.
                fishResult.AddSetting(StringDecoder.nxr("yoCf"), 15).AddSetting(StringDecoder.nxr("xYmL"), 200);
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            case SkillKind.bif:
                fishResult = new Building();
                fishResult.Category = BuildingCategory.General;
                // Three pairs, the last two at 200 each.
                fishResult.AddSetting(StringDecoder.nxr("xoaF"), 15).AddSetting(StringDecoder.nxr("xZ6q"), 200).AddSetting(StringDecoder.nxr("xryT"), 200);
                fishResult.Initialize(StringDecoder.nxr(""), 4f, num, mulType, 30);
                break;
            // Any kind without its own case, including whatever FindAction returns for a name it
            // does not resolve to a listed kind, gets a new Building with no Initialize call,
            // outputs or category.
            default:
                fishResult = new Building();
                break;
        }
        // Runs for every path out of the switch, including the default branch, so each returned
        // object records the kind it was built from.
        fishResult.Visuals = fType;
        // Whatever the case left in exp is kept unless it is zero, in which case exp copies
        // BaseRate.
        if (fishResult.exp == 0)
        {
            fishResult.exp = fishResult.BaseRate;
        }
        return fishResult;
    }

    /// <summary>
    /// Maps a category to its label through StringDecoder.nxs. Primary, Secondary and General each
    /// have their own literal, and any other value, including values not named here, falls to the
    /// default literal.
    /// </summary>
    public static string GetSourceLabel(BuildingCategory regionType)
    {
        switch (regionType)
        {
            case BuildingCategory.Primary:
                return StringDecoder.nxs("tIub5byP");
            case BuildingCategory.Secondary:
                return StringDecoder.nxs("tbud5oqA");
            case BuildingCategory.General:
                return StringDecoder.nxs("");
            default:
                return StringDecoder.nxs("t7y65YyW");
        }
    }
}
