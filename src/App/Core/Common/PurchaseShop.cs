/*
 * Sells a fixed set of in-app products through Unity IAP and turns purchases into coins and saved
 * item ids. PurchaseShop builds the store in Start. Once OnInitialized stores the controller and
 * extensions, it restores earlier Apple transactions, and only a successful restore runs init,
 * which labels each button under ButtonContainer and wires it to BuyProduct. ProcessPurchase
 * handles both user purchases and restored ones: it records the product index in
 * SaveManager2.ItemIds, adds coins and saves. The static tier methods read the highest owned
 * index, and PeriodicTextUpdater uses one of them to grant coins every ten seconds.
 */
using System;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace App.Core.Common
{
    /// <summary>
    /// Adds coins on a fixed-step timer and shows the new coin total in Label; its owner must call
    /// FixedUpdate, because this class is not a MonoBehaviour.
    /// </summary>
    public class PeriodicTextUpdater
    {
        public Text Label;
        /// <summary>
        /// Seconds accumulated since the last grant, in fixedDeltaTime steps.
        /// </summary>
        float elapsed;

        public void FixedUpdate()
        {
            // The grant happens on the first tick at or past 10 seconds, and resetting to 0 drops
            // any overshoot, so with a 0.02 s step a grant comes about every 10.02 s.
            if (this.elapsed >= 10f)
            {
                this.elapsed = 0f;
                // A rebirth count of exactly 1 grants the highest owned tier amount, which is 1
                // when nothing is owned; any other count grants a fixed parsed amount.
                SaveManager2.GetInstance().AddCoins(SaveManager2.GetInstance().GetRebirthCount() == 1 ? PurchaseShop.GetHighestTierAmount() : GameUtils.ParseIntOrDefault(StringDecoder.nnq("jg==")));
                Label.text = StringDecoder.nnq("Wq6d55+zIA==") + SaveManager2.GetInstance().GetCoinCount();
            }
            else
            {
                this.elapsed += Time.fixedDeltaTime;
            }
        }
    }
}
public class PurchaseShop : PanelBase, IStoreListener
{
    /// <summary>
    /// Both are set only in OnInitialized, and IsInitialized requires both.
    /// </summary>
    IStoreController storeController;
    IExtensionProvider extensionProvider;
    //商品数组
    string[] productAmounts = { StringDecoder.nob("ojAwMA=="), StringDecoder.nob("pzAwMA=="), StringDecoder.nob("oTYwMDA="), StringDecoder.nob("ozAwMDA="), StringDecoder.nob("pTAwMDA="), StringDecoder.nob("oTUwMDAw"), StringDecoder.nob("pDAwMDAw"), StringDecoder.nob("oTAwMDAwMA==") };
    //本期活动中原本售价
    string[] originalPrices = { StringDecoder.nob("pA=="), StringDecoder.nob("pQ=="), StringDecoder.nob("pw=="), StringDecoder.nob("qQ=="), StringDecoder.nob("oTM="), StringDecoder.nob("ojM="), StringDecoder.nob("pDM="), StringDecoder.nob("oTAz") };
    //购买后获得的钻石
    string[] bonusAmounts = { StringDecoder.nob("oA=="), StringDecoder.nob("oA=="), StringDecoder.nob("ozA="), StringDecoder.nob("pDA="), StringDecoder.nob("pTA="), StringDecoder.nob("pjA="), StringDecoder.nob("qDA="), StringDecoder.nob("oTAw") };
    //价格对应的支付类型
    string[] productIds = { StringDecoder.nob("1lhIMQ=="), StringDecoder.nob(""), StringDecoder.nob(""), StringDecoder.nob("1lhINA=="), StringDecoder.nob("1lhINQ=="), StringDecoder.nob(""), StringDecoder.nob(""), StringDecoder.nob("1lhIOA==") };
    /// <summary>
    /// Child i of this container is the button for product index i in the four parallel arrays, so
    /// it must not have more children than the arrays have entries.
    /// </summary>
    public Transform ButtonContainer;
    /// <summary>
    /// Set only by a successful restore callback; once it is true, RestorePurchases does nothing
    /// and init has already run.
    /// </summary>
    bool restored;//恢复是否成功过
    /// <summary>
    /// True from BuyProduct until ProcessPurchase or OnPurchaseFailed; it tells a purchase the user
    /// started apart from a restored one.
    /// </summary>
    bool purchasing;//是否点击购买
    void Awake()
    {

    }
    public static void SetFrameRate()
    {
        Application.targetFrameRate = 60;
    }
    // Start is called before the first frame update
    void Start()
    {
        game.DialogPanel.ShowDialog(StringDecoder.nnr("PIid5aeL5YyW5LitLi4u"), true);
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Every index registers its productIds entry as NonConsumable, so owned items come back on
        // restore; productIds must be at least as long as productAmounts.
        for (int i = 0; i < productAmounts.Length; i++)
        {
            builder.AddProduct(productIds[i], ProductType.NonConsumable);
        }
        // Initialization is asynchronous, and the result arrives in OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    bool IsInitialized()
    {
        return storeController != null && extensionProvider != null;
    }
    /// <summary>
    /// Starts a purchase for product index a, which is also its button index. The checks run in
    /// order: store not ready, a purchase already pending, then already owned, where it returns
    /// without a dialog.
    /// </summary>
    public void BuyProduct(int a)
    {
        if (!IsInitialized())
        {
            game.DialogPanel.ShowDialog(StringDecoder.nns("vYid5aeL5YyW5LitLi4u"), true);
            return;
        }
        if (purchasing)
        {
            game.DialogPanel.ShowDialog(StringDecoder.nns("6K6i5Y2V5Ye65LqG6Zeu6aKY77yM6K+36YeN5p2g5bqU55So"), true);
            return;
        }
        if (SaveManager2.GetInstance().ItemIds.Contains(a))
        {
            return;
        }
        // Set before InitiatePurchase so that a second tap during the pending purchase is
        // rejected.
        purchasing = true;
        game.DialogPanel.ShowDialog(StringDecoder.nns("5q2j5Zyo5omT5byA5oGw5aSa56We56eY5ZWG5Z+O"), true);
        storeController.InitiatePurchase(productIds[a]);
    }
    /// <summary>
    /// Returns null when the id is unknown or not purchasable, and concatenating null in init adds
    /// nothing. It dereferences storeController, so it only works after OnInitialized.
    /// </summary>
    public string GetLocalizedPrice(string a)
    {
        string s = null;
        Product product = storeController.products.WithID(a);
        if (product != null && product.availableToPurchase)
        {
            s = storeController.products.WithID(a).metadata.localizedPriceString.ToString();
        }
        return s;
    }
    //内购初始化成功回调
    public void OnInitialized(IStoreController a, IExtensionProvider b)
    {
        storeController = a;
        extensionProvider = b;
        // Restore runs right after initialization; the button labels come from init, which only a
        // successful restore triggers.
        RestorePurchases();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // Until a restore has succeeded, every button shows a placeholder label in place of a
        // price.
        if (restored == false || extensionProvider == null)
        {
            for (int i = 0; i < ButtonContainer.childCount; i++)
            {
                ButtonContainer.GetChild(i).GetComponent<Button>().GetComponentInChildren<Text>().text = StringDecoder.nnt("vZL7iaPXu7DmnaXjnZ/jnaA=");
            }
        }
        // Tries again each time the panel is shown; RestorePurchases returns at once if already
        // restored or not yet initialized.
        RestorePurchases();
    }
    public void RestorePurchases()
    {
        if (restored)
        {
            return;
        }
        if (extensionProvider == null)
        {
            return;
        }
        game.DialogPanel.ShowDialog(StringDecoder.nnu("xYid5aeL5YyW5LitLi4u"), false);
        // On failure the callback calls RestorePurchases again, so it keeps retrying, showing the
        // dialog each time, until a restore succeeds.
        extensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((a) =>
        {
            game.DialogPanel.OnTap(null);
            if (a)
            {
                this.restored = true;
                this.init();
            }
            else
                RestorePurchases();
        });
    }
    public void init()
    {
        for (int i = 0; i < ButtonContainer.childCount; i++)
        {
            // Copying i gives each click listener its own index; capturing the loop variable would
            // hand every button the value left after the loop, which is past the last child.
            int p = i;
            var b = ButtonContainer.GetChild(p).GetComponent<Button>();
            var text = b.GetComponentInChildren<Text>();
            // Owned products get a fixed label and no price.
            if (SaveManager2.GetInstance().ItemIds.Contains(p))
            {
                text.text = StringDecoder.nnv("7LqU6LSt5q2k6YCJ6aG577yM6K+36YCJ5oupIA==");
            }
            else
            {
                // A bonusAmounts entry above zero adds the bonus text; indexes 7 and up also get
                // the s suffix.
                if (GameUtils.ParseIntOrDefault(bonusAmounts[p]) > 0)
                {
                    string s = p >= 7 ? StringDecoder.nnv("cAo=") : "";
                    text.text = GetLocalizedPrice(productIds[p]) + StringDecoder.nnv("AQ==") + productAmounts[p] + StringDecoder.nnv("5pyJ77yM5pu+5Y6fICA") + originalPrices[p] + StringDecoder.nnv("Aeemu+e6v+Wuneefs+aUtuebig==") + bonusAmounts[p] + StringDecoder.nnv("Lgo=") + s;
                }
                else
                    text.text = GetLocalizedPrice(productIds[p]) + StringDecoder.nnv("AQ==") + productAmounts[p] + StringDecoder.nnv("5pyJ77yM5pu+5Y6fICA") + originalPrices[p];
            }
            // Listeners are added each time init runs, and it runs after a successful restore.
            b.onClick.AddListener(() =>
            {
                BuyProduct(p);
            });
        }
    }
    /// <summary>
    /// Parses the table entry at the highest index in ItemIds, so ItemIds {2, 5} uses entry 5. With
    /// nothing owned it returns 1 when the rebirth count is exactly 1 and 0 otherwise. An id above
    /// 7 would index past the table.
    /// </summary>
    static public int GetHighestTierAmount()
    {
        string[] hitObjectsPerSet = { StringDecoder.nnw("fg=="), StringDecoder.nnw("fw=="), StringDecoder.nnw("fQ=="), StringDecoder.nnw("cw=="), StringDecoder.nnw("ezM="), StringDecoder.nnw("eDM="), StringDecoder.nnw("fjM="), StringDecoder.nnw("ezAz") };
        int max = -1;
        foreach (var tid in SaveManager2.GetInstance().ItemIds)
        {
            if (max < tid)
            {
                max = tid;
            }
        }
        if (max < 0)
        {
            if (SaveManager2.GetInstance().GetRebirthCount() != 1)
            {
                return 0;
            }
            else
                return (1);
        }
        return GameUtils.ParseIntOrDefault(hitObjectsPerSet[max]);
    }
    /// <summary>
    /// Uses the same highest-index lookup, but returns the amount scaled by the percentage entry
    /// and truncated: an amount of 30 with a percentage of 50 gives (int)(30 * 0.5) = 15. Nothing
    /// owned gives 0.
    /// </summary>
    static public int GetHighestTierBonus()
    {
        string[] hitObjectsPerSet = { StringDecoder.nnx("sw=="), StringDecoder.nnx("sg=="), StringDecoder.nnx("sA=="), StringDecoder.nnx("vg=="), StringDecoder.nnx("tjM="), StringDecoder.nnx("tTM="), StringDecoder.nnx("szM="), StringDecoder.nnx("tjAz") };
        string[] persentPerSet = { StringDecoder.nnx("tw=="), StringDecoder.nnx("tw=="), StringDecoder.nnx("tDA="), StringDecoder.nnx("szA="), StringDecoder.nnx("sjA="), StringDecoder.nnx("sTA="), StringDecoder.nnx("vzA="), StringDecoder.nnx("tjAw") };
        int max = -1;
        foreach (var tid in SaveManager2.GetInstance().ItemIds)
        {
            if (max < tid)
            {
                max = tid;
            }
        }
        if (max < 0)
        {
            return 0;
        }
        // Dividing by 100f keeps the percentage fractional; integer division would turn any value
        // under 100 into 0.
        return (int)(GameUtils.ParseIntOrDefault(hitObjectsPerSet[max]) * (GameUtils.ParseIntOrDefault(persentPerSet[max]) / 100f));
    }
    //内购初始化失败回调
    public void OnInitializeFailed(InitializationFailureReason a)
    {
        game.DialogPanel.ShowDialog(StringDecoder.nny("5Yid5aeL5YyW5aSx6LSlIA==") + a, true);
    }
    //内购购买成功回调
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs a)
    {
        // Maps the product id back to its index by linear search. When nothing matches, text stays
        // null and the purchase is completed without granting anything.
        int i = 0;
        Text text = null;
        for (int j = 0; j < productIds.Length; j++)
        {
            if (productIds[j] == a.purchasedProduct.definition.id)
            {
                i = j;
                text = ButtonContainer.GetChild(j).GetComponentInChildren<Text>();
                break;
            }
        }
        // An index that is already owned is also completed without a second grant, so a repeated
        // restore does not add coins twice.
        if (text == null || SaveManager2.GetInstance().ItemIds.Contains(i))
        {
            return PurchaseProcessingResult.Complete;
        }
        SaveManager2.GetInstance().ItemIds.Add(i);
        // When purchasing is set, the user started this purchase: it clears the flag, shows a
        // dialog and sends the amount with Code46. Otherwise it is a restored transaction, which
        // still adds coins but sends Code46 with null.
        if (purchasing)
        {
            purchasing = false;
            game.DialogPanel.ShowDialog(StringDecoder.nnz("hbSt5Lmw5oiQ5YqfCuWuneefsys=") + productAmounts[i], true);
            SaveManager2.GetInstance().AddCoins(GameUtils.ParseIntOrDefault(productAmounts[i]));
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, productAmounts[i]);
        }
        else
        {
            SaveManager2.GetInstance().AddCoins(GameUtils.ParseIntOrDefault(productAmounts[i]));
            EventBus.GetInstance().Dispatch(EventBus.EventKind.Code46, null);
        }
        text.text = StringDecoder.nnz("6LSt5LmwIA==");
        SaveManager2.GetInstance().SaveItemIds();
        SaveManager2.GetInstance().GrantBonusUnit(false);
        SaveManager2.GetInstance().SaveAll();
        // Returning Complete tells Unity IAP the transaction is finished, so it is not delivered
        // to ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }
    //内购购买失败回调
    public void OnPurchaseFailed(Product a, PurchaseFailureReason b)
    {
        // Only a purchase the user started shows the failure dialog and clears the flag.
        if (purchasing)
        {
            purchasing = false;
            game.DialogPanel.ShowDialog(StringDecoder.noa("6LSt5LmwIOWksei0pSA="), true);
        }
    }
    public void OnOpened()
    {

    }
    public void OnClosed()
    {

    }
}
