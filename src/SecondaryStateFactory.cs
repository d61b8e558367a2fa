/*
 * Shop button whose action opens a CityVisit flow after previous.
 */
using UnityEngine;

public class SecondaryStateFactory : ShopItemButton {
    public override DialogFlow GetAction(DialogFlow previous = null) {
        return new CityVisit(owner, this, previous);
    }
}
