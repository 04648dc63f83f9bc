/*
 * One equipment slot of a HeroListControl entry. Its GameObject name, "0" to "5", picks which
 * equipment of the hero's HeroListConfigItem it stands for and which EquipmentDatas key it reads.
 * Show draws the equipped item's icon when that part is present. Otherwise chazhao decides whether
 * to show the state sprite, which CheckState chooses by comparing the hero's level with the item's
 * level. Hlc must be set, with Data, before Show runs.
 */
using System;
using UnityEngine;

public class HeroListEquip : MonoBehaviour
{
    #region Unity编辑器参数
    public UISprite Spr_equip;
    public UISprite Spr_state;
    #endregion
    public HeroListControl Hlc;

    #region 对应装备物品可合成的状态
    /// <summary>
    /// Returns 3 when propId is given and owned. Otherwise it counts the satisfied materials of the
    /// EquipCompoundConfigItem, and a missing second or third material counts as satisfied.
    /// Example: first and second owned in enough number with no third gives 1+1+1 = 3. First only,
    /// with a required second missing and no third, gives 2. An unknown recipe gives 0.
    /// </summary>
    private int chazhao(int id, string propId = "")
    {
        GameData.BagPropData data;
        if (propId != string.Empty)
        {
            data = PlayerData.GetOnePropByCfgID(propId);

            if (data != null)
            {
                return 3;
            }
        }
        int state = 0;
        EquipCompoundConfigItem cfg = ConfigManager.GetConfig<EquipCompoundConfigItem>(id);
        if (cfg == null)
        {
            return 0;
        }
        GameData.BagPropData data1, data2, data3;
        EquipmentConfigItem cfg1, cfg2;
        if (cfg.Equip1 == 0)
        {
            data1 = PlayerData.GetOnePropByCfgID(cfg.Equip1);
            if (data1 != null)
            {
                if (data1.Count >= cfg.Equip1_count)
                {
                    state++;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        else
        {
            // A first material not owned, or owned below Equip1_count, still counts if its own
            // recipe scores 3 in a recursive call without propId.
            data = PlayerData.GetOnePropByCfgID(cfg.Equip1);
            if (data == null)
            {
                cfg1 = ConfigManager.GetConfig<EquipmentConfigItem>(cfg.Equip1);

                if (chazhao(cfg1.CompoundId) == 3)
                {
                    state++;
                }
            }
            else
            {
                if (data.Count < cfg.Equip1_count)
                {
                    cfg2 = ConfigManager.GetConfig<EquipmentConfigItem>(cfg.Equip1);
                    if (chazhao(cfg2.CompoundId) == 3)
                    {
                        state++;
                    }
                }
                else
                {
                    state++;
                }
            }
        }

        // No second material means no third either, so both are credited at once.
        if (cfg.Equip2 == 0)
        {
            state+=2;
            return state;
        }
        data2 = PlayerData.GetOnePropByCfgID(cfg.Equip2);
        if (data2 != null && data2.Count >= cfg.Equip2_count)
        {
            state++;
        }

        if (cfg.Equip3 == 0)
        {
            state++;
            return state;
        }
        data3 = PlayerData.GetOnePropByCfgID(cfg.Equip3);
        if (data3 != null && data3.Count >= cfg.Equip3_count)
        {
            state++;
        }
        return state;
    }
    #endregion

    #region 装备品质状态
    /// <summary>
    /// Chooses sprite "8" when the hero's level reaches the item's PropConfigItem level and "7"
    /// below it. Owning the item at a usable level also lights the entry's red point.
    /// </summary>
    private void CheckState(int equipId)
    {
        GameData.BagPropData data = PlayerData.GetOnePropByCfgID(equipId);
        if (data == null)   //没有拥有的装备
        {
            PropConfigItem cfg = ConfigManager.GetConfig<PropConfigItem>(equipId);
            if ((int)Hlc.Data.BattleData.Level >= cfg.Level)
            {
                Spr_state.spriteName = "8";
                
            }
            else
            {
                Spr_state.spriteName = "7";
                
            }
        }
        else
        {
            PropConfigItem cfg = ConfigManager.GetConfig<PropConfigItem>(equipId);
            if ((int)Hlc.Data.BattleData.Level < cfg.Level)
            {
                Spr_state.spriteName = "7";
                
            }
            else
            {
                Spr_state.spriteName = "8";
                Hlc.Spr_redPoint.enabled = true;
                
            } 
        }
    }
    #endregion
    #region 四件装备common
    /// <summary>
    /// Slots named "0" to "4" map to Equip1 to Equip5; any other name falls to Equip6.
    /// </summary>
    private int GetEquipId(HeroListConfigItem cfg)
    {
        switch (name)
        {
            case "0":
                return cfg.Equip1;
            case "1":
                return cfg.Equip2;
            case "2":
                return cfg.Equip3;
            case "3":
                return cfg.Equip4;
            case "4":
                return cfg.Equip5;
            default:
                return cfg.Equip6;
        }
    }

    /// <summary>
    /// Maps the slot name to its EquipmentDatas key; as in GetEquipId, any other name takes the
    /// last value.
    /// </summary>
    private int GetPartId()
    {
        if (name == "0")
            return 9;
        else if (name == "1")
            return 1;
        else if (name == "2")
            return 2;
        else if (name == "3")
            return 5;
        else if (name == "4")
            return 7;
        else
            return 8;
    }
    #endregion
    public void Show()
    {
        // With no EquipmentDatas at all, the slot is treated as empty and the state check runs
        // directly.
        if (null == Hlc.Data.EquipmentDatas)
        {
            // The config key is the model ID and the quality joined by an underscore.
            HeroListConfigItem cfg = ConfigManager.GetConfig<HeroListConfigItem>(Hlc.Data.ModelData.ID + "_" + Hlc.Data.BattleData.Quality);
            EquipmentConfigItem eCfg = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(cfg));
            // propId is always non-empty here, so an owned item scores 3 at once. A score of 3
            // shows the state sprite, and anything less hides both sprites.
            if (chazhao(eCfg.CompoundId, GetEquipId(cfg).ToString()) == 3)    //显示缺少状态
            {
                Spr_state.enabled = true;
                Spr_equip.enabled = false;
                CheckState(GetEquipId(cfg));
            }
            else
            {
                Spr_state.enabled = false;
                Spr_equip.enabled = false;
            }
            return;
        }
        // An equipped part shows the icon of the PropConfigItem for its RealID.
        if (Hlc.Data.EquipmentDatas.ContainsKey(GetPartId()))
        {
            Spr_state.enabled = false;
            Spr_equip.enabled = true;
            PropConfigItem eCfg = ConfigManager.GetConfig<PropConfigItem>(Hlc.Data.EquipmentDatas[GetPartId()].RealID);
            Spr_equip.spriteName = eCfg.Icon;
        }
        else
        {
            // Same check as the case with no EquipmentDatas.
            HeroListConfigItem cfg = ConfigManager.GetConfig<HeroListConfigItem>(Hlc.Data.ModelData.ID + "_" + Hlc.Data.BattleData.Quality);
            EquipmentConfigItem eCfg = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(cfg));
            if (chazhao(eCfg.CompoundId, GetEquipId(cfg).ToString()) == 3)    //显示缺少状态
            {
                Spr_state.enabled = true;
                Spr_equip.enabled = false;
                CheckState(GetEquipId(cfg));

            }
            else
            {
                Spr_state.enabled = false;
                Spr_equip.enabled = false;
            }
        }
    }
}
