/*
 * Holds a loaded save record and converts game state to and from an encrypted JSON payload. The
 * four integer coordinates are stored with GameUtils.SignedOffsets[3] added, and every getter
 * subtracts it. Any direct write to those private fields must therefore already include the
 * offset. BuildSavePayload gathers the player name, current city table, the session's suicongs
 * list, level, bonus, a summed skill power and per-slot progress strings into a Hashtable,
 * serialises it with LitJson and encrypts it through SaveManager. LoadFromSave decrypts and parses
 * a payload, rebuilds a PlayerSave with its slot progress, and returns a GameSave whose Profile
 * comes from the city table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class GameSave
{
    public string nickName;

    public Combatant Profile;

    /// <summary>
    /// Each getter removes the offset that the matching setter adds. SetRowY(3) followed by
    /// GetRowY() returns 3 whatever the offset is.
    /// </summary>
    public int GetColumnX()
    {
        return this.columnX - (int)GameUtils.SignedOffsets[3];
    }

    public int GetRowY()
    {
        return this.rowY - (int)GameUtils.SignedOffsets[3];
    }

    public int GetDepthZ()
    {
        return this.depthZ - (int)GameUtils.SignedOffsets[3];
    }

    public int GetLevelIndex()
    {
        return this.levelIndex - (int)GameUtils.SignedOffsets[3];
    }

    public void SetColumnX(int value)
    {
        this.columnX = value + (int)GameUtils.SignedOffsets[3];
    }

    public void SetRowY(int value)
    {
        this.rowY = value + (int)GameUtils.SignedOffsets[3];
    }

    public void SetDepthZ(int value)
    {
        this.depthZ = value + (int)GameUtils.SignedOffsets[3];
    }

    public void SetLevelIndex(int value)
    {
        this.levelIndex = value + (int)GameUtils.SignedOffsets[3];
    }

    /// <summary>
    /// Needs a current city and a session on the screen.
    /// </summary>
    public static string BuildSavePayload(GameScreen screen, int bonus)
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add(StringDecoder.nbe("r24="), PlayerPrefs.GetString(StringDecoder.pby("H2lja05hbWU=")));
        hashtable.Add(StringDecoder.nbe("rXpIcg=="), JsonMapper.ToJson(screen.GetCurrentCity().ToTable(false)));
        hashtable.Add(StringDecoder.nbe("tHM="), JsonMapper.ToJson(screen.GetSession().suicongs));
        // Integers written to the payload carry the same offset the fields use, so a reader has to
        // subtract it.
        hashtable.Add(StringDecoder.nbe("tkx2"), screen.GetSession().GetWordLevel() + (int)GameUtils.SignedOffsets[3]);
        hashtable.Add("time1", bonus + (int)GameUtils.SignedOffsets[3]);
        int num = 0;
        // Each suicongs name is built into a card only to read its skill power, which costs one
        // CardFactory call per entry.
        using (List<string>.Enumerator enumerator = screen.GetSession().suicongs.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string text = enumerator.Current;
                Combatant member = CardFactory.GetInstance().CreateCard(text, 0, -1, false, 1f);
                num += member.GetSkillPower();
            }
        }
        // Total power is the members' sum plus twice the city's own power. For example, members at
        // 10 and 20 with a city at 15 give 60.
        num += screen.GetCurrentCity().GetSkillPower() * 2;
        hashtable.Add(StringDecoder.nbe("u2Y="), num + (int)GameUtils.SignedOffsets[3]);
        List<string> list = new List<string>();
        // Each slot becomes a pipe-separated string: exp first, then one field for each ActionKind
        // index from 0 to 4 that exists, in the order Attack, Magic, Defense, Speed, Luck. Enum
        // names past index 4 add nothing.
        foreach (HeroProgress progress in screen.GetSession().SectSlots)
        {
            string text2 = string.Concat(progress.exp);
            ActionKind kind = ActionKind.atk;
            int num2 = Enum.GetNames(kind.GetType()).Length;
            for (int i = 0; i < num2; i++)
            {
                switch (i)
                {
                    case 0:
                        text2 = text2 + "|" + progress.Attack;
                        continue;
                    case 1:
                        text2 = text2 + "|" + progress.Magic;
                        continue;
                    case 2:
                        text2 = text2 + "|" + progress.Defense;
                        continue;
                    case 3:
                        text2 = text2 + "|" + progress.Speed;
                        continue;
                    case 4:
                        text2 = text2 + "|" + progress.Luck;
                        break;
                }
            }
            list.Add(text2);
        }
        hashtable.Add("skill", JsonMapper.ToJson(list));
        return SaveManager.Encrypt(JsonMapper.ToJson(hashtable));
    }

    public static GameSave LoadFromSave(string data, int levelIndex)
    {
        // Integers are stored raw rather than through the setters, so the payload values are
        // expected to carry the offset already. A missing key keeps the offset default, which the
        // getter reads as 0.
        Hashtable hashtable = JsonMapper.ToObject<Hashtable>(SaveManager.Decrypt(data));
        GameSave save = new GameSave();
        PlayerSave player = new PlayerSave();
        save.columnX = GameUtils.ParseIntOrDefault(hashtable[StringDecoder.nbf("3Ux2")], save.columnX);
        // Mastery level is the column minus one, so a column of 1 adds 0.
        player.AddMasteryLevel(save.GetColumnX() - 1);
        string text = GameUtils.ToStringOrDefault(hashtable["skill"], null);
        // Slots are rebuilt only when a non-empty skill string is present. Otherwise the
        // PlayerSave keeps its own SectSlots.
        if (text != null && text != "")
        {
            save.PieceEntries = JsonMapper.ToObject<List<string>>(text);
            List<HeroProgress> list = new List<HeroProgress>();
            int num = 0;
            using (List<string>.Enumerator enumerator = save.PieceEntries.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string text2 = enumerator.Current;
                    string[] array = text2.Split(new char[]
                    {
                    '|'
                    });
                    HeroProgress progress = new HeroProgress(player);
                    // A slot's list position fixes its name and school: entries 0 to 5 map to
                    // Sword, Blade, Spear, Staff, Firearm and Ranged. A seventh or later entry
                    // gets neither.
                    switch (num)
                    {
                        case 0:
                            progress.name = StringDecoder.nbf("T4mR");
                            progress.Job = SkillSchool.Sword;
                            break;
                        case 1:
                            progress.name = StringDecoder.nbf("T4iA");
                            progress.Job = SkillSchool.Blade;
                            break;
                        case 2:
                            progress.name = StringDecoder.nbf("TJ6q");
                            progress.Job = SkillSchool.Spear;
                            break;
                        case 3:
                            progress.name = StringDecoder.nbf("TImL5aWX");
                            progress.Job = SkillSchool.Staff;
                            break;
                        case 4:
                            progress.name = StringDecoder.nbf("TIuz5aWX");
                            progress.Job = SkillSchool.Firearm;
                            break;
                        case 5:
                            progress.name = StringDecoder.nbf("T7yT");
                            progress.Job = SkillSchool.Ranged;
                            break;
                    }
                    // Field 0 is exp, and fields 1 to 5 map to Attack through Luck via i - 1,
                    // matching the order BuildSavePayload writes. Extra fields are ignored, and
                    // int.Parse throws on any non-numeric field.
                    for (int i = 0; i < array.Length; i++)
                    {
                        switch (i - 1)
                        {
                            case 0:
                                progress.Attack = int.Parse(array[i]);
                                continue;
                            case 1:
                                progress.Magic = int.Parse(array[i]);
                                continue;
                            case 2:
                                progress.Defense = int.Parse(array[i]);
                                continue;
                            case 3:
                                progress.Speed = int.Parse(array[i]);
                                continue;
                            case 4:
                                progress.Luck = int.Parse(array[i]);
                                break;
                        }
                    }
                    progress.exp = int.Parse(array[0]);
                    list.Add(progress);
                    num++;
                }
            }
            player.SectSlots = list;
        }
        save.nickName = GameUtils.ToStringOrDefault(hashtable[StringDecoder.nbe("r24=")], null);
        // The payload must hold the city table entry. It is parsed into the Profile combatant
        // bound to the rebuilt player.
        save.Profile = Combatant.FromTable(player, JsonMapper.ToObject<Hashtable>(hashtable[StringDecoder.nbe("rXpIcg==")].ToString()));
        // Labels are replaced only when the entry is non-empty. Otherwise the initial empty list
        // stays.
        string text3 = GameUtils.ToStringOrDefault(hashtable[StringDecoder.nbf("33M=")], null);
        if (text3 != null && text3 != "")
        {
            save.Labels = JsonMapper.ToObject<List<string>>(text3);
        }
        save.depthZ = GameUtils.ParseIntOrDefault(hashtable[StringDecoder.nbf("0GY=")], save.depthZ);
        // The caller's levelIndex is stored as given, and GetLevelIndex subtracts the offset from
        // it.
        save.levelIndex = levelIndex;
        return save;
    }

    public List<string> Labels = new List<string>();

    /// <summary>
    /// Every default equals the offset, so all four getters return 0 on a fresh instance.
    /// </summary>
    private int columnX = (int)GameUtils.SignedOffsets[3];

    private int rowY = (int)GameUtils.SignedOffsets[3];

    private int depthZ = (int)GameUtils.SignedOffsets[3];

    private int levelIndex = (int)GameUtils.SignedOffsets[3];

    /// <summary>
    /// Raw slot strings as read by the last LoadFromSave call.
    /// </summary>
    public List<string> PieceEntries = new List<string>();
}
