/// <summary>
/// Builds item definitions on demand from a name. Find passes the name to CreateShopData, which
/// compares it in turn against decoded strings. On the first match it constructs a fresh UseItem
/// and fills its display text, visibility, rarity value and, for most entries, duration and
/// category. GetInstance lazily creates one shared catalog that holds no other state, so every
/// lookup is independent of the ones before it. A name that matches no branch yields null, and a
/// matched item always carries the lookup name in its name field.
/// </summary>
public class ConsumableCatalog
{
    /// <summary>
    /// Shared instance; stays null until the first GetInstance call and is never reset afterwards.
    /// </summary>
    private static ConsumableCatalog _instance;

    /// <summary>
    /// Creates the catalog on first use and hands back that same object on every later call, so all
    /// callers share one catalog.
    /// </summary>
    public static ConsumableCatalog GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ConsumableCatalog();
        }

        return _instance;
    }
    /// <summary>
    /// Returns a newly built object on every call, even for the same name, so callers may change
    /// the result without affecting later lookups; returns null for an unknown name.
    /// </summary>
    public ItemBase Find(string name)
    {
        return CreateShopData(name);
    }

    /// <summary>
    /// Each condition decodes its literal anew on every call and compares it with ordinal,
    /// case-sensitive string equality; evaluation stops at the first match, so a name near the end
    /// pays for decoding every earlier literal, and if two literals decode to the same text only
    /// the earlier branch is ever taken.
    /// </summary>
    private ItemBase CreateShopData(string name)
    {
        // Stays null when no branch matches, which both skips the naming step below and becomes
        // the return value.
        ItemBase shopData = null;
        // The first three entries set only text, visibility and a rarity value of 1000, with no
        // duration or category.
        if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetRarity(1000);
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetRarity(1000);
        }
        else if (name == StringDecoder.Decode("erq/57Si"))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetRarity(1000);
        }
        else if (name == StringDecoder.Decode(""))
        {
            // From here to the Owner entries, each item also gets a duration and a category, and
            // duration and rarity rise together: 200 with 40, 400 with 50, 500 with 80, 1000 with
            // 120, then 2000 and 2500 both with 200.
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(200);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(40);
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(400);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(50);
        }
        else if (name == StringDecoder.Decode("epm+6Iqx6bG8"))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(400);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(50);
        }
        else if (name == StringDecoder.Decode("eoKS6YeO5p2C"))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(500);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(80);
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(1000);
            shopData.Category = StringDecoder.Decode("e7C05p6cw5c1K+advuWtkMOXMyvon6DmoYPDlzIr6JyC6Jycw5cy");
            shopData.SetRarity(120);
        }
        else if (name == StringDecoder.Decode("eoOk6YeO6IKJ"))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(2000);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(200);
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
            shopData.SetDuration(2500);
            shopData.Category = StringDecoder.Decode("");
            shopData.SetRarity(200);
        }
        else if (name == StringDecoder.Decode(""))
        {
            // Entries from here set Owner to ItemOwner.Player and come in pairs of a lower and a
            // higher tier; this first pair uses rarity 2000 with duration 100, then 6000 with
            // duration 250.
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(2000);
            shopData.SetDuration(100);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("cryI5Y2g55SoMeS4quS4ueeUsO+8ieawuOS5heWinuWKoDEwMOeCueacgOWkp+eUn+WRvQ==");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(6000);
            shopData.SetDuration(250);
            shopData.Category = StringDecoder.Decode("eLCP5rS76KGA5Li5w5czK+eGiuiDhsOXMyvngbXku5nojYnDlzY=");
            shopData.DisplayText = StringDecoder.Decode("cryI5Y2g55SoMeS4quS4ueeUsO+8ieawuOS5heWinuWKoDI1MOeCueacgOWkp+eUn+WRvQ==");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            // The following pairs repeat the pattern with shorter durations, rarity 2000 with
            // duration 8 and 6000 with 16, so the higher tier triples the rarity value and doubles
            // the duration.
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(2000);
            shopData.SetDuration(8);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(6000);
            shopData.SetDuration(16);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(2000);
            shopData.SetDuration(8);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(6000);
            shopData.SetDuration(16);
            shopData.Category = StringDecoder.Decode("eLCP5YaF5b6h5Li5w5czK+eOhOatpuWyqcOXNg==");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(2000);
            shopData.SetDuration(8);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("cryI5Y2g55SoMeS4quS4ueeUsO+8ieawuOS5heWinuWKoDjngrnpgJ/luqY=");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(6000);
            shopData.SetDuration(16);
            shopData.Category = StringDecoder.Decode("eLCP56We6KGM5Li5w5czK+mjjue/juWPtsOXMTI=");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(2000);
            shopData.SetDuration(8);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("cryI5Y2g55SoMeS4quS4ueeUsO+8ieawuOS5heWinuWKoDjngrnlhoXlips=");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(6000);
            shopData.SetDuration(16);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("");
            shopData.IsHidden = false;
        }
        else if (name == StringDecoder.Decode(""))
        {
            // The last entry has the highest rarity value, 10000, and is the only one to call
            // SetMaxDuration, pairing a duration of 12 with a maximum of 200.
            shopData = new UseItem();
            shopData.Owner = ItemOwner.Player;
            shopData.SetRarity(10000);
            shopData.SetDuration(12);
            shopData.SetMaxDuration(200);
            shopData.Category = StringDecoder.Decode("");
            shopData.DisplayText = StringDecoder.Decode("cryI5Y2g55SoMeS4quS4ueeUsO+8iQrmsLjkuYXlop7liqAyMDDngrnmnIDlpKfnlJ/lkb0KK+awuOS5heWinuWKoDEy54K55pS75Ye7CivmsLjkuYXlop7liqAxMueCuemYsuW+oQor5rC45LmF5aKe5YqgMTLngrnpgJ/luqYKK+awuOS5heWinuWKoDEy54K55YaF5Yqb");
            shopData.IsHidden = false;
        }

        // Naming is applied once here instead of in each branch; the guard keeps an unmatched
        // lookup from dereferencing null.
        if (shopData != null)
        {
            // Stores the caller's string, which equals the matched decoded text, so the item
            // reports exactly the key it was looked up with.
            shopData.name = name;
        }
        return shopData;
    }

}
