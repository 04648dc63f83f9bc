/*
 * Static helpers for the book feature. Per-level experience comes from a level table scaled by a
 * quality factor, and sums of it give cumulative, current and maximum experience. The class also
 * maps quality to colors and effect paths, holds a chance table, compares two items and builds
 * talk lines mostly from localization. GetWarcraftAdvancedExp and GetWarcraftTotalExp sum the same
 * per-level costs, so experience that WarcraftUIItemData splits off on load is added back here.
 */
using UnityEngine;
using System;
using LinKingLib;
using SelleTra.Warcraft;

public class WarcraftCommon
{
    public static int TotalExp { get; set; }
    public const int Vip12Cost = 500;

    /// <summary>
    /// Base experience times quality factor; for example, lv 3 at quality 4 gives 2000 * 3 = 6000.
    /// </summary>
    internal static int GetLevelExp(int lv, int quality)
    {
        int exp = 0;
        exp = GetLevelBaseExp(lv) * GetLevelBaseFactor(quality);
        return exp;
    }

    private static int GetLevelBaseExp(int lv)
    {
        // Levels of zero or below cost nothing, and levels above 6 use the level-6 value.
        if(lv <= 0)
        {
            return 0;
        }
        if (lv > 6)
        {
            lv = 6;
        }
        else if (lv <= 1)
        {
            lv = 1;
        }
        int[] exps = new int[6]
        {
            500, 1000, 2000, 5000, 8000, 10000,
        };
        return exps[lv - 1];
    }

    private static int GetLevelBaseFactor(int quality)
    {
        // Qualities up to 5 keep their value, 6 maps to 5, and anything higher maps to 6. So
        // quality 6 gets factor 5, and quality 7 or more gets factor 10.
        quality = ShowFindQuality(quality);

        if (quality > 6)
        {
            quality = 6;
        }
        else if (quality < 1)
        {
            quality = 1;
        }
        int[] factors = new int[6]
        {
            1, 1, 2, 3, 5, 10,
        };
        return factors[quality - 1];
    }

    private static int ShowFindQuality(int quality)
    {
        int my_quality = quality;
        if (quality <= 5)
        {
            my_quality = quality;
        }
        else if (quality <= 6)
        {
            my_quality = 5;
        }
        else
        {
            my_quality = 6;
        }
        return my_quality;
    }

    /// <summary>
    /// Qualities below 2, exactly 2, exactly 3, 4-5, 6-8, and 9 or above each get one color.
    /// </summary>
    public static Color GetPinjieColor(int quality)
    {
        if (quality < 2)
        {
            return new Color(0.99f, 0.97f, .88f);
        }
        else if (quality < 3)
        {
            return new Color(1.0f, 0.87f, 0.22f);
        }
        else if(quality < 4)
        {
            return new Color(0.705f, 0.99f, 0.34f);
        }
        else if(quality < 6)
        {
            return new Color(0.36f, 0.815f, 1.0f);
        }
        else if (quality < 9)
        {
            return new Color(1.0f, 0.4f, 0.83f);
        }
        else
        {
            return new Color(1.0f, 0.52f, 0.0f);
        }
    }

    public static string GetPinjieColorStr(int quality)
    {
        string str = "FFFFFF";
        Color color = GetPinjieColor(quality);
        // Each channel becomes two lowercase hex digits; quality 2 gives (255, 221, 56) and so
        // "ffdd38".
        str = GetColorStr(color.r);
        str += GetColorStr(color.g);
        str += GetColorStr(color.b);
        return str;
    }

    private static string GetColorStr(float r)
    {
        // Truncates rather than rounds; 0.0 gives "0", which is padded to "00".
        int color = (int)(r * 255);
        string cl = Convert.ToString(color, 16);
        if (cl.Length < 1)
        {
            cl = "00";
        }
        else if (cl.Length < 2)
        {
            cl = string.Format("0{0}", cl);
        }
        return cl;
    }

    internal static int GetWarcraftRoleChance(int num)
    {
        int percent = 0;
        int[] percents = { 30, 40, 70, 100, 100};
        // num is 1-based: 1 to 5 map to 30, 40, 70, 100 and 100, and anything else returns 0.
        --num;
        if (num < 0 || num >= percents.Length)
        {
            return percent;
        }
        percent = percents[num];
        return percent;
    }

    internal static int GetWarcraftAdvancedExp(int lv, int quality)
    {
        int exp = 0;
        int thisLvExp = 0;
        // Sums levels lv down to 1; for example, lv 2 at quality 1 gives 1000 + 500 = 1500.
        for (int i = lv; i > 0; i--)
        {
            thisLvExp = GetLevelExp(i, quality);
            exp += thisLvExp;
        }
        return exp;
    }

    internal static int GetWarcraftTotalExp(WarcraftUIItemData uiItemData)
    {
        // Requires ConfigItem. Adds base_exp, the progress within the current level, and the cost
        // of every completed level below mLevel; level 3 at quality 1 adds 1000 + 500.
        int exp = uiItemData.ConfigItem.base_exp + uiItemData.mExp;
        int quality = uiItemData.ConfigItem.Quality;
        int mLevel = uiItemData.mLevel;
        int level = mLevel - 1;
        for (int i = level; i > 0; i--)
        {
            exp += GetLevelExp(i, quality);
        }
        return exp;
    }

    internal static bool IsHighLevel(WarcraftUIItemData itemOne, WarcraftUIItemData itemOther)
    {
        bool isHighLevel = false;
        // Quality 6 or higher wins outright. Otherwise higher quality wins, and failing that a
        // higher level wins even when itemOne's quality is lower, so quality 3 level 5 beats
        // quality 4 level 2.
        if(itemOne.ConfigItem.Quality >= 6)
        {
            return true;
        }
        if(itemOne.ConfigItem.Quality > itemOther.ConfigItem.Quality)
        {
            return true;
        }
        if(itemOne.mLevel > itemOther.mLevel)
        {
            return true;
        }
        return isHighLevel;
    }

    internal static string GetTalkContent(int index)
    {
        string str = string.Empty;
        // Entries 1 and 3 join their two localized parts with an ideographic comma; the fifth
        // entry is a literal and is not localized.
        string[] content = {
                               string.Format("{0}{1}{2}", LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_0"), LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_1"), ""),
                               string.Format("{0}、{1}{2}", LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_2"), LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_3"), ""),
                               string.Format("{0}{1}{2}", LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_4"), LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_5"), ""),
                               string.Format("{0}、{1}{2}", LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_6"), LocalizationManager.Instance.GATData.Get("WarcraftCommon.cs_7"), ""),
                               "見たところあんたは天賦の才を持っておる。これ一冊差し上げよう！"
                           };

        // Indexes outside 0-4 return an empty string.
        if (index >= 0 && index < content.Length)
        {
            str = content[index];
        }
        return str;
    }

    internal static int GetWarcraftMaxExp(WarcraftUIItemData uiItemData)
    {
        int exp = uiItemData.ConfigItem.base_exp;
        int quality = uiItemData.ConfigItem.Quality;
        // Same sum as GetWarcraftTotalExp, but it runs up to Max_level and adds no current
        // progress.
        int mLevel = uiItemData.ConfigItem.Max_level;
        int level = mLevel - 1;
        for (int i = level; i > 0; i--)
        {
            exp += GetLevelExp(i, quality);
        }
        return exp;
    }

    internal static string GetEffectpinjie(int quality)
    {
        // Qualities outside 1-12 keep this default path.
        string effect = "UIEft/UI_jiemian_eff_0014";
        switch (quality)
        {                
            case 1:
                effect = "UIEft/UI_jiemian_eff_0014";
                break;
            case 2:
                effect = "UIEft/UI_jiemian_eff_0017";
                break;
            case 3:
                effect = "UIEft/UI_jiemian_eff_0013";
                break;
            case 4:
                effect = "UIEft/UI_jiemian_eff_0012";
                break;
            case 5:
                effect = "UIEft/UI_jiemian_eff_0012";
                break;
            case 6:
            case 7:
            case 8:
                effect = "UIEft/UI_jiemian_eff_0015";
                break;
            case 9:
            case 10:
            case 11:
            case 12:
                effect = "UIEft/UI_jiemian_eff_0016";
                break;
        }
        return effect;
    }
}
