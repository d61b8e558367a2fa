/*
 * Holds a player's coins, score and zhanli, and loads them from a Hashtable by passing each
 * field's current value to ParseIntOrDefault. It derives a capped level from the current city's
 * GetPower instead of from its own fields.
 */
using System.Collections;

//角色类

public class PlayerStats
{

    public int zhanli; //战力
    public int Score; //分数

    public string name; //名字

    //获取当前等级（最高18级）
    public int GetLevel()
    {

        // Level is power / 4 + 1, capped at 18: power 20 gives 6, and power 80 gives 21, which
        // returns 18.
        int zhanliDengji = UnitCatalog.GetInstance().GetContext().GetCurrentCity().GetPower() / 4 + 1;

        if (zhanliDengji <= 18)
        {

            return zhanliDengji;
        }
        else
        {
            return 18;
        }





    }

    //获取已获得的砖石
    public int GetCoinsEarned()
    {

        // Coins start 550 above SignedOffsets[3], so a new player has 550 earned.
        return Coins - GameUtils.SignedOffsets[3];
    }

    //判断当前砖石是否满一万
    public bool HasEnoughCoins()
    {
        if (GetCoinsEarned() >= 10000)
        {
            return true;
        }
        return false;
    }

    //增加砖石
    public int AddCoins(int add)
    {
        this.Coins += add;
        return add;
    }

    //读档
    public static PlayerStats FromTable(Hashtable table)
    {
        // Null input returns null.
        if (table == null)
        {

            return null;
        }
        PlayerStats mySql = new PlayerStats();
        mySql.Coins = GameUtils.ParseIntOrDefault(table[StringDecoder.DecodeKey("sWdk")], mySql.Coins);
        mySql.Score = GameUtils.ParseIntOrDefault(table[StringDecoder.DecodeKey("o2Y=")], mySql.Score);
        mySql.zhanli = GameUtils.ParseIntOrDefault(table[StringDecoder.DecodeKey("")], mySql.zhanli);

        return mySql;
    }
    public int Coins = 550 + GameUtils.SignedOffsets[3];
    public PlayerStats()
    {
    }
}
