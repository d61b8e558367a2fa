/*
 * Registers one dialog message whose callback fills team arguments with entries drawn without
 * repeats from a nine-entry pool, then clears AppConfig.IsTutorialSkipped, advances the host's
 * ProgressTracker and dispatches Code20. The constructor picks a branch lambda by textCount and
 * chains the finishing lambda after it in popUp.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewardPanel2 : DialogFlow
{
    public string index1 = StringDecoder.ofp("");

    /// <summary>
    /// The constructor's switch reads this while it still holds the 0 from this initializer, which
    /// selects case 0.
    /// </summary>
    int textCount = 0;
    /// <summary>
    /// GetRandomText drains this pool; entries pass through StringDecoder.ofp once, when the
    /// instance is created.
    /// </summary>
    List<string> textArr = new List<string>() 
    {
        StringDecoder.ofp("Ultrasonic ranging module, the right wall of the screen will show the distance"),
        StringDecoder.ofp("between the current device and the object"),
        StringDecoder.ofp("current device and the object.distance _sensor1_ .sensor2_ .sensor3_ .sensor4_ is described by RGB value."),
        StringDecoder.ofp("Left automatically random base screen distance P .SENSOR."),
        StringDecoder.ofp("RandGbase distance = P = max_ n>0"),
        StringDecoder.ofp("Right base screen .SENSOR."),
        StringDecoder.ofp("P = _sensor1_ , P threatens input value translated to target_value."),
        StringDecoder.ofp("Pz = _sensor2_ = 0.1 indicates the weight of the base screen .SENSOR."),
        StringDecoder.ofp("If the wall distance is less than or equal to the screen faking distance: Body +40 Score."),

    };

    string firstSelected;
    string secondSelected;

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so the index lies between 0 and Count
    /// minus 1. Remove then drops the first equal entry, so that text is not returned again. On an
    /// empty list the index is 0 and the indexer throws.
    /// </summary>
    private string GetRandomText()
    {
        string text = textArr[Random.Range(0, textArr.Count)];
        textArr.Remove(text);
        return text;
    }

    // Start is called before the first frame update
    public RewardPanel2(MainScreen screen, ShopItemButton button, DialogFlow parent = null) : base(screen, button, parent)
    {
        MainScreen hintPopUp1 = this.host;
        // Starting from null, the first += simply creates the delegate.
        DialogueCallback popUp = null;
        switch (textCount)
        {
            case 0:
                popUp += (() =>
                {
                    // Draws happen when the callback runs, in argument order: two here and three
                    // in the next call. Nine entries cover one run, and a second run would throw
                    // on its fifth draw.
                    hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.ofw("cIKF6YC4"), GetRandomText(), GetRandomText() });
                    this.ShowAndRecordTeam(3, new string[] { GetRandomText(), GetRandomText(), GetRandomText() }).SetOptions(new string[] { StringDecoder.ofw(""), StringDecoder.ofw(""), StringDecoder.ofw("") });
                });
                break;
            case 1:
                popUp += (() =>
                {
                    hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.ofx("voKF6YC4"), GetRandomText(), GetRandomText() });
                    this.ShowAndRecordTeam(3, new string[] { GetRandomText(), GetRandomText(), GetRandomText() }).SetOptions(new string[] { StringDecoder.ofx("vo+N5Lyk55u+LemAmuWkqQ=="), StringDecoder.ofx("vbiF6aOO6ZWc"), StringDecoder.ofx("") });
                });
                break;
            case 2:
                popUp += (() =>
                {
                    hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.ofy("XIKF6YC4"), GetRandomText(), GetRandomText() });
                    this.ShowAndRecordTeam(3, new string[] { GetRandomText(), GetRandomText(), GetRandomText() }).SetOptions(new string[] { StringDecoder.ofy(""), StringDecoder.ofy(""), StringDecoder.ofy("") });
                });
                break;
            case 3:
                popUp += (() =>
                {
                    hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.ofz("rYKF6YC4"), GetRandomText(), GetRandomText() });
                    this.ShowAndRecordTeam(3, new string[] { GetRandomText(), GetRandomText(), GetRandomText() }).SetOptions(new string[] { StringDecoder.ofz(""), StringDecoder.ofz("rriF6aOO6ZWc"), StringDecoder.ofz("") });
                });
                break;
            default:
                popUp += (() =>
                {
                    hintPopUp1.GetCurrentTeam().PrepareActiveMembers(null, null, new string[] { StringDecoder.oga("r4KF6YC4"), GetRandomText(), GetRandomText() });
                    // This branch draws only twice and passes firstSelected and secondSelected as
                    // they stand when the callback runs.
                    this.ShowAndRecordTeam(3, new string[] { StringDecoder.oga("r4a354OI"), firstSelected, secondSelected }).SetOptions(new string[] { StringDecoder.oga(""), StringDecoder.oga("rLiF6aOO6ZWc"), StringDecoder.oga("") });
                });
                break;
        }
        // Added last, so it runs after whichever branch lambda was chosen.
        popUp += (() =>
        {
            AppConfig.IsTutorialSkipped = false;
            hintPopUp1.ProgressTracker.AdvanceLine();
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code20, null);
        });
        this.AddMessage(null, index1, popUp);
    }
}
