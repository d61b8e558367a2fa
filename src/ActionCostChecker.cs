/*
 * Charges action costs against the session's primary stat and reports resource changes through a
 * single lazily created instance. TryPayCost either deducts a cost or shows a dialog and refuses,
 * and ApplyResourceChange shows a sign-dependent message and heals the current city.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActionCostChecker
{
    private static ActionCostChecker instance;

    private ActionCostChecker()
    {
    }

    public static ActionCostChecker Instance()
    {
        if (instance == null)
        {
            instance = new ActionCostChecker();
        }
        return instance;
    }

    /// <summary>
    /// The cost is "kind_amount", and only one kind charges anything, so any other kind returns
    /// true unchanged. A cost without '_' or with a non-integer amount makes parts[1] or int.Parse
    /// throw. Example: amount 5 with stat 7 leaves 2.
    /// </summary>
    public bool TryPayCost(GameScreen game, string cost)
    {
        string[] parts = cost.Split(new char[]
        {
            '_'
        });
        int amount = int.Parse(parts[1]);
        string kind = parts[0];
        if (kind == StringDecoder.nmy("VZO25Lik"))
        {
            if (game.GetSession().GetPrimaryStat() >= amount)
            {
                game.GetSession().AddPrimaryStat(-amount, true);
            }
            else
            {
                game.Dialog.ShowDialog(StringDecoder.nmy(""), true);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The message text depends on the sign, but Heal always receives the raw amount, and the
    /// method returns true every time.
    /// </summary>
    public bool ApplyResourceChange(GameScreen game, string name, int amount)
    {
        if (amount < 0)
        {
            game.Dialog.ShowDialog(name + StringDecoder.nmz("HueUn+WRvS0=") + amount, true);
        }
        else
        {
            game.Dialog.ShowDialog(name + StringDecoder.nmz("HueUn+WRvSs=") + amount, true);
        }
        game.GetCurrentCity().Heal(amount);
        return true;
    }
}
