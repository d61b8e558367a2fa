/*
 * Builds and manages the key lists a card deck draws from. The constructor gathers unit keys for
 * the deck's key, pads them with FillerCard and fills Extras through FillExtras and Lines through
 * AddLines, so both lists exist once construction ends. Subclasses then register catalog entries
 * with AddCard and reward pools with AddCardsToTier. BuildHand derives an upgrade list from the
 * owner's current city level. RollRewards draws from one tier's pool, tallies repeats, records
 * them on the city and shows a summary dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using LitJson;

/// <summary>
/// 宗门buff基类
/// </summary>
public class CardDeck : Card
{
    /// <summary>
    /// Padding key built once in the constructor from the deck key; every list here that falls
    /// short is topped up with repeated copies of it.
    /// </summary>
    protected string FillerCard;

    /// <summary>
    /// 强化属性Id与名称对应
    /// </summary>
    public List<CardInfo> Catalog = new List<CardInfo>();

    /// <summary>
    /// key:需求的诀技id (1,2,3...)
    /// value:可升级的诀技列表
    /// </summary>
    public Hashtable CardsByTier = new Hashtable();

    public CardDeck(GameScreen screen, string key, Card.CardKind kind)
        : base(screen, key, kind)
    {
        this.FillerCard = StringDecoder.npy("DF8=") + key + "˅@๊孮";
        List<string> units = new List<string>();
        List<string> mineSect = UnitCatalog.GetInstance().GetUnits(this.Key);
        if (mineSect != null)
        {
            units.AddRange(mineSect);
            GameUtils.ShuffleStringListIfMany(units);
        }
        // Pads to at least seven entries because FillExtras below reads exactly seven items from
        // the array.
        while (units.Count < 7)
        {
            units.Add(this.FillerCard);
        }

        string[] chosen = new string[units.Count];
        int fillers = 0;
        // While session time is under 10, the first three slots are forced to filler; e.g. at time
        // 5 with seven units, chosen holds three fillers and then units 3 to 6.
        for (int i = 0; i < units.Count; i++)
        {
            if (screen.GetSession().GetTime() < 10 && fillers < 3)
            {
                chosen[i] = this.FillerCard;
                fillers++;
            }
            else
            {
                chosen[i] = units[i];
            }
        }
        // AddLines reads the owner's current city, so Owner must already be usable when the base
        // constructor returns.
        FillExtras(7, false, chosen);
        AddLines(chosen);
    }

    public void SetTitle(string title)
    {
        // The label switches to one of two fixed titles, picked by the city's sex field, only when
        // the deck's key is the current city's menPai and its level has reached
        // GameTuning.DeckSize.
        if (GetKey() == Owner.GetCurrentCity().menPai && Owner.GetCurrentCity().GetProLevel() >= GameTuning.DeckSize)
        {
            this.Label = Owner.GetCurrentCity().sex == 0 ? "ÎŹÝ╝ющíñ╒╒é" : StringDecoder.npz("saWz5Li76KeS");
        }
        else
        {
            this.Label = title;
        }
    }

    protected override void AddLines(params string[] strs)
    {
        switch (Kind)
        {
            // Six fillers go ahead of the keys, and then only a prefix is shuffled, sized by
            // experience level: under 10 gives 5, under 30 gives 11, under 50 gives 15, and
            // otherwise the whole list. E.g. seven keys make 13 lines, and at level 20 the last
            // two stay in place.
            case Card.CardKind.Basic:
                {
                    Lines.Add(this.FillerCard);
                    Lines.Add(this.FillerCard);
                    Lines.Add(this.FillerCard);
                    Lines.Add(this.FillerCard);
                    Lines.Add(this.FillerCard);
                    Lines.Add(this.FillerCard);
                    foreach (string line in strs)
                    {
                        Lines.Add(line);
                    }
                    int count = 0;
                    if (Owner.GetCurrentCity().GetExperienceLevel() < 10)
                    {
                        count = 5;
                    }
                    else if (Owner.GetCurrentCity().GetExperienceLevel() < 30)
                    {
                        count = 11;
                    }
                    else if (Owner.GetCurrentCity().GetExperienceLevel() < 50)
                    {
                        count = 15;
                    }
                    else
                    {
                        count = 1000;
                    }

                    if (count > Lines.Count)
                    {
                        count = Lines.Count;
                    }
                    Shuffle(count);
                    break;
                }
            // Twelve fillers plus the keys, with the whole list shuffled; any other kind adds
            // nothing.
            case Card.CardKind.Standard:
                {
                    for (int i = 0; i < 12; i++)
                    {
                        Lines.Add(this.FillerCard);
                    }
                    foreach (string line in strs)
                    {
                        Lines.Add(line);
                    }
                    Shuffle(Lines.Count);
                    break;
                }
        }
    }

    /// <summary>
    /// Swaps each of the first count entries with a random position in [0, count), since the int
    /// form of Random.Range excludes its maximum; count must not exceed Lines.Count.
    /// </summary>
    protected void Shuffle(int count)
    {
        for (int i = 0; i < count; i++)
        {
            string str = Lines[i];
            int n = UnityEngine.Random.Range(0, count);
            Lines[i] = Lines[n];
            Lines[n] = str;
        }
    }

    /// <summary>
    /// 可升级的诀
    /// </summary>
    /// <returns></returns>
    public virtual List<string> BuildHand()
    {
        // The list holds 3 + 2 × city level keys, e.g. 7 at level 2. It walks the city's menPai
        // units from the end, creates a card for each and keeps those whose level is at most the
        // city level, inserting each at the front so catalog order is kept. The remainder is
        // front-padded with FillerCard. GetUnits must return a non-null list here.
        List<string> list = new List<string>();
        int num = 3 + Owner.GetCurrentCity().GetProLevel() * 2;
        List<string> list2 = UnitCatalog.GetInstance().GetUnits(Owner.GetCurrentCity().menPai);
        for (int j = list2.Count - 1; j >= 0; j--)
        {
            if (CardFactory.GetInstance().CreateCard(list2[j], 0, -1, false, 1f).GetProLevel() < Owner.GetCurrentCity().GetProLevel() + 1 && list.Count < num)
            {
                list.Insert(0, list2[j]);
            }
        }
        while (list.Count < num)
        {
            if (Owner.GetCurrentCity().GetProLevel() == 0)
            {
                list.Insert(0, FillerCard);
            }
            else
            {
                list.Insert(0, FillerCard);
            }
        }
        return list;
    }

    /// <summary>
    /// 强化属性Id与名称对应
    /// </summary>
    /// <param name="name">名称</param>
    /// <param name="category">诀技id</param>
    /// <param name="price">属性id</param>
    /// <param name="effect">属性值</param>
    public void AddCard(string name, string category, string price, string effect)
    {
        // Appended in call order with no duplicate check.
        CardInfo sect = new CardInfo();
        sect.name = name;
        sect.Category = category;
        sect.Price = price;
        sect.Effect = effect;
        Catalog.Add(sect);
    }

    /// <summary>
    /// Shuffles the source in place, then copies entries indexed by the current Extras count until
    /// count items exist, so strs needs at least count entries. Three fillers are added and the
    /// list is reshuffled; starting from an empty Extras with count 7, this gives ten entries.
    /// </summary>
    protected override void FillExtras(int count, bool flag, params string[] strs)
    {
        GameUtils.ShuffleStringArrayInPlace(strs);
        while (Extras.Count < count)
        {
            Extras.Add(strs[Extras.Count]);
        }

        Extras.Add(this.FillerCard);
        Extras.Add(this.FillerCard);
        Extras.Add(this.FillerCard);

        GameUtils.ShuffleStringListIfMany(Extras);
    }

    protected void AddCardsToTier(int tier, params string[] strs)
    {
        // Hashtable yields null for a missing key, so the first call for a tier creates its list
        // and later calls append to it, keeping duplicates and empty entries.
        if (CardsByTier[tier] == null)
        {
            CardsByTier.Add(tier, new List<string>());
        }
        List<string> list = (List<string>)CardsByTier[tier];
        foreach (string str in strs)
        {
            list.Add(str);
        }
    }

    /// <summary>
    /// Makes rounds × recruit-count random draws from a tier that must already hold a non-empty
    /// list; e.g. 2 rounds with 3 recruits gives 6 draws, and repeats raise one suffixed key's
    /// count. Each tally is added to the city's records and to the dialog text, which follows
    /// Hashtable order rather than draw order. Zero rounds shows an empty dialog.
    /// </summary>
    public void RollRewards(int tier, int rounds)
    {
        int num = Owner.GetSession().GetRecruitCount();
        List<string> list = (List<string>)CardsByTier[tier];
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i < rounds; i++)
        {
            for (int j = 0; j < num; j++)
            {
                string text = list[UnityEngine.Random.Range(0, list.Count)] + StringDecoder.nqa("Wq6L56ug");
                if (hashtable[text] == null)
                {
                    hashtable.Add(text, 1);
                }
                else
                {
                    hashtable[text] = (int)hashtable[text] + 1;
                }
            }
        }
        string text2 = "";
        foreach (DictionaryEntry dictionaryEntry in hashtable)
        {
            text2 = string.Concat(new object[]
            {
                text2,
                (string)dictionaryEntry.Key,
                StringDecoder.nqa("f5c="),
                (int)dictionaryEntry.Value,
                StringDecoder.nqa("tg==")
            });
            Owner.GetCurrentCity().records.AddItem((string)dictionaryEntry.Key, (int)dictionaryEntry.Value);
        }
        Owner.Dialog.ShowDialog(text2, true);
    }
    public void ClearHand()
    {
        // Clears Lines only; Extras, Catalog and the tier pools remain.
        Lines.Clear();
    }
}

/// <summary>
/// 宗门
/// </summary>
public class CardInfo
{
    /// <summary>
    /// Filled by CardDeck.AddCard, which stores its four arguments here unchanged.
    /// </summary>
    public string name;
    public string Price;
    public string Category;
    public string Effect;
}
