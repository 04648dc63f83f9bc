/*
 * Static cost formulas build PlayerCost values from building and hero config rows, from levels and
 * from the player's level. They match the formulas in Const, except that skill upgrades here use
 * only the single cubic formula.
 */
using GameData;
using UnityEngine;

public static class CostGenHelp
{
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
			// Advanced refining charges a flat 1000 ingots and no gold, whatever the level.
			cost.Ingot = 1000;
		}
		else
		{
			cost.Gold = level * 1000;
		}
		return cost;
    }

    public static PlayerCost GetPvPSearchCost()
    {
        var cost = new PlayerCost();
        // The search cost grows with the player's level, read from the shared PlayerData, so level
        // 20 costs 300 gold.
        cost.Gold = PlayerData.Lv * 15;
        return cost;
    }

    public static PlayerCost GetUpgradeUnitCost(int level)
    {
        var cost = new PlayerCost();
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

    public static PlayerCost GetSkillUpgradeCost(int lv)
    {
        // Level 1 gives 0.3+20+80 = 100.3, which the cast truncates to 100 gold.
        return new PlayerCost
        {
            Gold = (int)(0.3f * Mathf.Pow(lv, 3) + 20 * lv + 80)
        };
    }
}
