/*
 * Keeps a lazily created, shared list of two entries with an index into it, builds a name from the
 * current entry, and maps a place string to the dialog flow or stage that handles it. Each entry
 * is split on '|': the text before it plus a separator and Revision forms the name, and the text
 * after it is the suffix. TrrigerPlot puts a conditional, random check in front of CreateHandler
 * for one city and place pair. CreateHandler compares the place against a chain of names and falls
 * back to a welcome stage.
 */
using System.Collections.Generic;
using UnityEngine;


public class LevelTracker
{
    /// <summary>
    /// Only the constructor fills this list, so it holds two entries and CurrentIndex must be 0 or
    /// 1 for the accessors below.
    /// </summary>
    private List<string> entries = new List<string>();
    /// <summary>
    /// This field is public and writable, so code outside GetInstance can replace or clear the
    /// shared tracker.
    /// </summary>
    public static LevelTracker Instance;

    /// <summary>
    /// BuildCurrentName and GetCurrentSuffix both index entries with this value; anything outside
    /// 0..1 throws ArgumentOutOfRangeException there.
    /// </summary>
    public int CurrentIndex;
    /// <summary>
    /// Appended as a number to the built name; starts at 1.
    /// </summary>
    public int Revision = 1;

    /// <summary>
    /// The constructor is private, so only code inside LevelTracker, in practice GetInstance, can
    /// create a tracker.
    /// </summary>
    LevelTracker()
    {
        this.entries.Add(StringDecoder.nzy("uKeV7aWz5aWz5aWz5aWz5aWz5aWzIOeyn+Wus+WuseWuseWuseWuseWuseWusuWuseWus+WusuWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWus+WusuWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWus+WusuWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWus+WusuWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWuseWus+WusuWuseWuseWuseWuseWuseWuseWus+WusuWuseWuseWuseWus+WusOWusOWus+WusOWusOWusOWusOWus+WusiBeX15e|uK+z5aWz5aWuuKeSwK+3wK+gwK+kwK+kwK+kwK+kwK+gwK+kwK+gwK+kwK+kwK+gwK+kwK+kwK+kwK+kwK+gwK+kwK+gwK+kwK+gwK+kwK+gwK+kwK+kwK+gwK+kwK+kwK+kwK+igwK+gwK+kwK+kwK+kwK+kwK+kwK+kwK+gwK+kwK+kwK+kwK+gwK+gwK+igwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+kwK+kwK+kwK+kwK+kwK+kwK+igwK+kwK+kwK+kwK+kwK+kwK+kwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+kwK+kwK+kwK+kwK+kwK+kwK+kwK+gwK+kwK+gwK+kwK+kwK+gwK+kwK+gwK+gwK+igwK+gwK+kwK+igwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+kwK+gwK+gwK+gwK+gwK+gwK+kwK+kwK+kwK+gwK+gwK+gwK+kwK+kwK+gwK+kwK+gwK+kwK+igwK+gwK+kwK+igwK+gwK+kwK+gwK+kwK+gwK+kwK+kwK+kwK+kwK+kwK+kwK+gwK+kwK+kwK+kwK+gwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+kwK+gwK+gwK+kwK+gwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+kwK+gwK+kwK+gwK+gwK+kwK+gwK+kwK+kwK+gwK+gwK+kwK+kwK+kwK+kwK+kwK+kwK+igwK+kwK+igwK+gwK+mwK+gwK+gwK+gwK+gwK+mwK+kwK+gwK+gwK+mwK+kwK+igwK+kwK+kwK+kwK+kwK+gwK+kwK+kwK+gwK+kwK+kwK+igwK+igwK+kwK+kwK+gwK+kwK+kwK+kwK+mwK+kwK+gwK+kwK+kwK+gwK+gwK+igwK+gwK+gwK+gwK+kwK+kwK+kwK+gwK+gwK+gwK+gwK+gwK+gwK+gwK+kwK+kwK7gwK+gwK+gwK+gwK+gwK+gwK+kwK+gwK7kwK+gwK+kwK+kwK+gwK+uwK+kwK+uwK+uwK+kwK+kwK+kwK+kwK+gwK+gwK+gwK+gwK+gwK+kwK+kwK+kwK+kwK+gwK+gwK+gwK+kwK+gwK+gwK+gwK+gwK+gwK+gwK+gwK+igwK+kwK+gwK+kwK+gwK+gwK+gwK+gwK+kwK+gwK+gwK+gwK+kwK+gwK+gwK+gwK+gwK+gwK+gwK+igwK+kwK+gwK+kwK+igwK+gwK+gwK+gwK+kwK+kwK+gwK+gwK+kwK+gwK+gwK+gwK+kwK+kwK+gwK+gwK+gwK+gwK+gwK+socSwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwrCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwhCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsLCwsK"));
        this.entries.Add(StringDecoder.nzy("kLDE5bGM5Lm+67ei54ub55m+StavvuWFueU92YW515m+5paouWlh+eXhueCueeVoeWPkeWzqEzFvOS4jeiDnTFXZW9i5byg5LiN55Sf6ImH5bGs5Lmw6buE6b2i6Z6I54aL5p2M5Yux5aaO5aW+5aOa5bel5bGL5LmQ6LSh56Wo5biC5rmz5Yy66ZyA6KaB549P55+z54ya52OaTjxf55+z546L6LSk5LmJ"));
	}
    /// <summary>
    /// Creates the tracker on the first call and returns the same object on later calls, unless
    /// Instance has been reassigned.
    /// </summary>
    public static LevelTracker GetInstance()
    {
        if (Instance == null) {
            Instance = new LevelTracker();
        }
        return Instance;
    }
	
	
	/// <summary>
	/// Takes the text before the first '|' of the current entry, then appends a decoded separator
	/// and Revision. For an entry "abc|xyz" with Revision 2, the result is "abc", then the
	/// separator, then "2". An entry with no '|' is used whole.
	/// </summary>
	public string BuildCurrentName(){
        string str = this.entries[this.CurrentIndex];
        return str.Split('|')[0] + StringDecoder.nzz("DA==") + this.Revision;
    }
	/// <summary>
	/// Returns the text between the first and second '|'. An entry without '|' makes index 1 throw
	/// IndexOutOfRangeException.
	/// </summary>
	public string GetCurrentSuffix(){
        return this.entries[this.CurrentIndex].Split('|')[1];
    }

    /// <summary>
    /// Returns true only when a handler was created: both the city and the place must match, the
    /// team must not already contain the named member, and the random roll must pass. Every other
    /// path returns false. When the roll fails, a message is also added to flow, so flow must be
    /// non-null on that path.
    /// </summary>
    public bool TrrigerPlot(MainScreen screen, ShopItemButton button, string place, DialogFlow flow) {
        string cityId = button.GetCityId();
        // Both conditions are required; any other city or place goes straight to false.
        if(cityId == StringDecoder.oaa("ZbSb5bee") && place == StringDecoder.oaa("ZbKJ6aao5YS/"))
        {
            // Once that member is on the current team, this check stops the event from firing
            // again.
            if (screen.GetCurrentTeam().FindMember(StringDecoder.oaa("7WFtZQ==")) != null) { return false; }
            // The int overload of Random.Range excludes its upper bound, so it yields 0 to 9. Only
            // 7, 8 and 9 pass, a chance of 3 in 10.
            if(UnityEngine.Random.Range(0, 10) > 6)
            {
                this.CreateHandler(screen, button, place, flow);
                return true;
            }
            else
            {
                flow.AddMessage(StringDecoder.oaa(""), StringDecoder.oaa(""), null);
            }
        }
        return false;
    }
    
    /// <summary>
    /// Compares place against each decoded name in order, returns the first match and passes flow
    /// on as its parent. StageNavigator is the only branch built without a parent. A place that
    /// matches none of the names, including null, yields a WelcomeStage.
    /// </summary>
    public DialogFlow CreateHandler(MainScreen screen, ShopItemButton button, string place, DialogFlow flow = null) {
        if (place == StringDecoder.oab("EbmQ55yf5rS+"))
            return new TownStage(screen, button, flow);
        if (place == StringDecoder.oab("M5Ce5bGx"))
            return new ForestStage(screen, button, flow);
        if (place == StringDecoder.oab("MJSuRWbvu5g="))
            return new ForestStage2(screen, button, flow);
        if (place == StringDecoder.oab("MZSu5raM"))
            return new ProductTierTwo(screen, button, flow);
        if (place == StringDecoder.oab("iLaU5Li3"))
            return new PlainsStage(screen, button, flow);
        if (place == StringDecoder.oab("HZyA6YGT5YmR6Zeo"))
            return new ProductTierThree(screen, button, flow);
        if (place == StringDecoder.oab("PJSu5Yak"))
            return new ReturnStage(screen, button, flow);
        if (place == StringDecoder.oab("EoeV5a2Q6Zeo"))
            return new ProductTierFour(screen, button, flow);
        if (place == StringDecoder.oab("y7iO6Y2k"))
            return new BasicTrainingStage(screen, button, flow);
        if (place == StringDecoder.oab("PJSu5Yas"))
            return new CaveStage(screen, button, flow);
        if (place == StringDecoder.oab("PJSu5b2n"))
            return new AdvancedStage(screen, button, flow);
        if (place == StringDecoder.oab("PJSu6LWi"))
            return new ArenaStage(screen, button, flow);
        if (place == StringDecoder.oab("ELen5qKw6Zeo"))
            return new ProductTierOne(screen, button, flow);
        if (place == StringDecoder.oab("ipqr5raI6Zeo"))
            return new StageNavigator(screen, button);
        return new WelcomeStage(screen, button, flow);
    }
	
}
