/*
 * Shop button whose action starts a RetryStage flow after previous.
 */
using UnityEngine;

public class PrimaryStateFactory : ShopItemButton {
    public override DialogFlow GetAction(DialogFlow previous = null) {
        return new RetryStage(owner, this, previous);
    }
}
