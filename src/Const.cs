/*
 * Static cost formulas turn a config row, a level or the player's level into a PlayerCost. Each
 * formula fills only the currencies it charges and leaves the others at zero. The class also holds
 * two string constants and a table of star pieces.
 */
using GameData;
using UnityEngine;

public static class Const
{
	public const string TOWNLEVEL = "Game_Town2";
	public const string BATTLELEVEL = "Game_Battle";

	/// <summary>
	/// Pieces needed for the next star, indexed by the current star level; it is read through
	/// GetNextStarPieces.
	/// </summary>
	public static readonly int[] SPiecesStar = new int[] { 0, 10, 20, 50, 120, 160 };

	/// <summary>
	/// 获取升级建筑花费
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public static PlayerCost GetUpgradeBuildingCost(BuildingConfigItem cfg)
	{
		var cost = new PlayerCost();
		cost.Gold = cfg.CostMoney;
		cost.Food = cfg.CostFood;
		return cost;
	}

	public static PlayerCost GetRefineCost(int level, bool advance)
	{
		var cost = new PlayerCost();
		if (advance)
		{
			cost.Ingot = 1000;
		}
		else
		{
			// Ordinary refining scales linearly with level, so level 3 costs 3000 gold.
			cost.Gold = level * 1000;
		}
		return cost;
    }

    public static PlayerCost GetPvPSearchCost()
    {
        var cost = new PlayerCost();
        cost.Gold = PlayerData.Lv*15;
        return cost;
    }

    public static PlayerCost GetUpgradeUnitCost(int level)
    {
        var cost = new PlayerCost();
        // The cost grows with the square of the level: level 2 costs 150*4+200 = 800 gold.
        cost.Gold = (int)(150 * Mathf.Pow(level, 2) + 200);
        return cost;
    }

    public static PlayerCost GetRecruitCost(HeroOpenConfigItem item)
    {
        return new PlayerCost
        {
            Food = item.RecruitFoodNeed,
            Gold = item.RecruitGoldNeed
        };
    }

    public static PlayerCost GetUnlockCost(HeroOpenConfigItem item)
    {
        return new PlayerCost
        {
            Food = item.UnlockFoodNeed,
            Gold = item.UnlockGoldNeed,
            Ingot = item.UnlockIngotNeed
        };
    }

    public static PlayerCost GetSkillUpgradeCost(int lv,bool isGodSkill=false)
    {
	    if (!isGodSkill)
	    {
		    return new PlayerCost
		    {
			    Gold = (int) (0.3f * Mathf.Pow(lv, 3) + 20 * lv + 80)
		    };
	    }
	    else
	    {
		    return new PlayerCost
		    {
			    Gold = (int) (3 * Mathf.Pow(lv, 2) + 1500 * lv + 10000)
		    };
	    }
    }

    public static int GetNextStarPieces(int starLevel)
    {
        // Star levels at or past the table's end, such as 6 or more, return 999 instead of
        // indexing out of range; a negative level still throws.
        return starLevel >= SPiecesStar.Length ? 999 : SPiecesStar[starLevel];
    }
}
