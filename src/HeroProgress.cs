//角色潜力类
public class HeroProgress
{
    /// <summary>
    /// Each stat starts at a SignedOffsets entry, and its bonus getter subtracts that same entry,
    /// so every bonus begins at zero.
    /// </summary>
    public int Defense = GameUtils.SignedOffsets[3];    //防御

    /// <summary>
    /// Magic uses index 4, and GetMagicBonus subtracts index 4 to match.
    /// </summary>
    public int Magic = GameUtils.SignedOffsets[4];//魔法

    public int Speed = GameUtils.SignedOffsets[3];//速度

    public int Luck = GameUtils.SignedOffsets[3];//幸运

    public int Attack = GameUtils.SignedOffsets[3];//攻击等级

    public static readonly int ExpPerLevel = 946;

    public int exp;
    public string name; //名字
    public SkillSchool Job;//职业

    private PlayerSave playerSave;//存档数据
    public HeroProgress(PlayerSave save)
    {
        this.playerSave = save;
    }

    //获取等级
    public int GetLevel()
    {

        // Level is exp / 946 + 1, clamped to the save's GetMaxEnergy, so exp 2000 gives level 3.
        int zhanliDengji = exp / ExpPerLevel + 1;

        if (zhanliDengji <= playerSave.GetMaxEnergy())
        {

            return zhanliDengji;
        }
        else
        {
            return playerSave.GetMaxEnergy();
        }



    }

    //获取当前等级进度（文本）
    public string GetProgressText()
    {
        // Percent through the current level: exp 473 gives 473 % 946 / 946 * 100 = 50.
        return (((float)(exp % ExpPerLevel) / (float)ExpPerLevel) * 100).ToString(StringDecoder.DecodeFormat("wzE="));
    }

    //经验满了可以升级
    public int AddExperience(int expCount)
    {
        // Zero or negative input changes nothing and reports no level gain.
        if (expCount <= 0)
        {
            return 0;
        }
        int preLevel = GetLevel();

        // The remainder plus bigLevelCount whole levels adds exactly expCount to exp.
        int leftExp = expCount % ExpPerLevel;
        int bigLevelCount = expCount / ExpPerLevel;
        //给当前经验添加
        exp += leftExp;
        //给经验表中增加经验
        if (bigLevelCount > 0)
        {
            for (int i = 0; i < bigLevelCount; i++)
            {
                exp += ExpPerLevel;
            }
        }
        if (GetLevel() >= playerSave.GetMaxEnergy())
        {
            // At the cap, exp is pinned to max * 946, so the progress text reads 0 while GetLevel
            // still clamps to max.
            exp = playerSave.GetMaxEnergy() * ExpPerLevel;
        }
        // Returns the levels gained: from exp 0, adding 2000 with a max of 5 gives 3 - 1 = 2.
        return GetLevel() - preLevel;
    }

    //获取防御加成
    public int GetDefenseBonus()
    {
        return this.Defense - GameUtils.SignedOffsets[3];
    }

    //获取幸运加成
    public int GetLuckBonus()
    {
        // The luck bonus is scaled by 15, so adding two luck points gives 30.
        return (this.Luck - GameUtils.SignedOffsets[3]) * 15;
    }

    //获取攻击加成
    public int GetAttackBonus()
    {
        return this.Attack - GameUtils.SignedOffsets[3];
    }

    //获取魔法加成
    public int GetMagicBonus()
    {
        return this.Magic - GameUtils.SignedOffsets[4];
    }

    //获取速度加成
    public int GetSpeedBonus()
    {
        return this.Speed - GameUtils.SignedOffsets[3];
    }

    //添加防御
    public int AddDefense(int add)
    {
        // The Add methods take any sign, apply no bound and return the new total.
        this.Defense += add;
        return this.Defense;
    }

    public int AddMagic(int add)
    {
        this.Magic += add;
        return this.Magic;
    }

    public int AddSpeed(int add)
    {
        this.Speed += add;
        return this.Speed;
    }

    public int AddLuck(int add)
    {
        this.Luck += add;
        return this.Luck;
    }

    public int AddAttack(int add)
    {
        this.Attack += add;
        return this.Attack;
    }
}
