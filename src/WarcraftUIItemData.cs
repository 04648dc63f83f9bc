/*
 * Holds one slot's state for the book UI: the config row, ids, level, progress within the level,
 * and flags for book, equipment and open cells. Each constructor and reset method sets a different
 * flag combination. When built from a WarCraftFetch, the config key is "warcraft_id_level" and
 * completed levels are subtracted from the cumulative experience;
 * WarcraftCommon.GetWarcraftTotalExp adds them back.
 */
using UnityEngine;
using LinKingLib;
using SelleTra.Warcraft;

public class WarcraftUIItemData
{
    public string mId = string.Empty;
    public string mUId = string.Empty;
    public WarcraftConfigItem ConfigItem;
    public bool mIsEqpment;
    public bool mIsOpenBookCell;
    public bool mIsOpenEqpCell;
    public int mLevel;
    public int mExp;

    /// <summary>
    /// An empty, open book cell at level 0; mIsOpenEqpCell stays at its default of false.
    /// </summary>
    public WarcraftUIItemData()
    {
        ConfigItem = null;
        mIsEqpment = false;
        mIsOpenBookCell = true;
        mId = string.Empty;
        mUId = string.Empty;
        mLevel = 0;
        mExp = 0;
    }

    public WarcraftUIItemData(bool isEqpment, bool isOpenBookCell)
    {
        ConfigItem = null;
        mIsEqpment = isEqpment;
        mIsOpenBookCell = isOpenBookCell;
        mId = string.Empty;
        mUId = string.Empty;
        mLevel = 1;
        mExp = 0;
    }

    public WarcraftUIItemData(WarCraftFetch data)
    {
        // For warcraft_id 12 at level 3, the key is "12_3".
        string key = string.Format("{0}_{1}", data.warcraft_id, data.level);
        ConfigItem = ConfigManager.GetConfig<WarcraftConfigItem>(key);
        mIsOpenEqpCell = false;
        mIsOpenBookCell = true;
        mIsEqpment = data.is_equipment == 1;
        mId = data.id;
        mUId = data.uid;
        mLevel = data.level;
        // Above level 1, ConfigItem must be found, because its Quality is read. Level 3 at quality
        // 1 subtracts 500 + 1000 from data.exp.
        if (data.level > 1)
        {
            mExp = data.exp - WarcraftCommon.GetWarcraftAdvancedExp(data.level - 1, ConfigItem.Quality);
        }
        else
        {
            mExp = data.exp;
        }
    }

    public WarcraftUIItemData(bool isOpenEqpCell)
    {
        ConfigItem = null;
        mIsEqpment = false;
        mIsOpenBookCell = false;
        mIsOpenEqpCell = isOpenEqpCell;
        mId = string.Empty;
        mUId = string.Empty;
        mLevel = 0;
        mExp = 0;
    }

    /// <summary>
    /// The config is always looked up at level 1, with zero progress.
    /// </summary>
    public WarcraftUIItemData(int warcraftId, string uid)
    {
        string key = string.Format("{0}_{1}", warcraftId, 1);
        ConfigItem = ConfigManager.GetConfig<WarcraftConfigItem>(key);
        mIsOpenEqpCell = false;
        mIsOpenBookCell = false;
        mIsEqpment = false;
        mId = string.Empty;
        mUId = uid;
        mLevel = 1;
        mExp = 0;
    }

    /// <summary>
    /// Copies the item into its equipment-cell form.
    /// </summary>
    public WarcraftUIItemData(WarcraftUIItemData itemData)
    {
        ConfigItem = itemData.ConfigItem;
        mIsEqpment = true;
        mIsOpenBookCell = false;
        mIsOpenEqpCell = true;
        mId = itemData.mId;
        mUId = itemData.mUId;
        mLevel = itemData.mLevel;
        mExp = itemData.mExp;
    }

    public WarcraftUIItemData(WarcraftUIItemData itemData, bool isOpenBookCell)
    {
        ConfigItem = itemData.ConfigItem;
        mIsEqpment = false;
        mIsOpenBookCell = isOpenBookCell;
        mIsOpenEqpCell = false;
        mId = itemData.mId;
        mUId = itemData.mUId;
        mLevel = itemData.mLevel;
        mExp = itemData.mExp;
    }

    /// <summary>
    /// Unlike ReSetData, this leaves the slot marked as an open book cell; neither reset touches
    /// mIsOpenEqpCell.
    /// </summary>
    public void ReSetWarcraftUIItemData()
    {
        ConfigItem = null;
        mIsEqpment = false;
        mIsOpenBookCell = true;
        mId = string.Empty;
        mUId = string.Empty;
        mLevel = 0;
        mExp = 0;
    }

    /// <summary>
    /// Same conversion as the WarCraftFetch constructor, but marks the slot as an open equipment
    /// cell instead of a book cell.
    /// </summary>
    internal void ReplaceWarcraftUIItemData(WarCraftFetch data)
    {
        string key = string.Format("{0}_{1}", data.warcraft_id, data.level);
        ConfigItem = ConfigManager.GetConfig<WarcraftConfigItem>(key);
        mIsOpenEqpCell = true;
        mIsOpenBookCell = false;
        mIsEqpment = data.is_equipment == 1;
        mId = data.id;
        mUId = data.uid;
        mLevel = data.level;
        if (data.level > 1)
        {
            mExp = data.exp - WarcraftCommon.GetWarcraftAdvancedExp(data.level - 1, ConfigItem.Quality);
        }
        else
        {
            mExp = data.exp;
        }
    }

    /// <summary>
    /// Copies the item fields and marks the slot as an open book cell, not equipment.
    /// </summary>
    internal void ReSetWarcraftUIItemData(WarcraftUIItemData itemData)
    {
        ConfigItem = itemData.ConfigItem;
        mIsEqpment = false;
        mIsOpenBookCell = true;
        mIsOpenEqpCell = false;
        mId = itemData.mId;
        mUId = itemData.mUId;
        mLevel = itemData.mLevel;
        mExp = itemData.mExp;
    }

    internal void ReSetData()
    {
        ConfigItem = null;
        mIsEqpment = false;
        mIsOpenBookCell = false;
        mId = string.Empty;
        mUId = string.Empty;
        mLevel = 0;
        mExp = 0;
    }
}
