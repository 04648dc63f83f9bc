/*
 * Helpers that read server PvP data: one maps each building type to its configured hit points, and
 * the other decrypts and parses a stored formation string.
 */
using System;
using System.Collections.Generic;
using GameData;
using LitJson;
using SerData;
using UnityEngine;

public static class DataHelp
{
    public static Dictionary<EmBuildType, int> GetBuildingInfo(this PvPData data)
    {
        var defHp = new Dictionary<EmBuildType, int>();
        if (data.build_levels != null)
            foreach (var build in data.build_levels)
            {
                var gType = Convert.ToInt32(build.Key);
                // The config key joins type and level, so type 3 at level 5 looks up "3_5"; levels
                // without a config are skipped.
                var key = build.Key + "_" + build.Value;
                var cfg = ConfigManager.GetConfig<BuildingConfigItem>(key);
                if (cfg != null)
                    defHp.Add((EmBuildType)gType, cfg.Hp);
            }
        return defHp;
    }

    public static PvPDefData GetFormationData(SerData.IFormation data)
    {
        // An empty formation yields a default PvPDefData, and no decryption is attempted.
        if (string.IsNullOrEmpty(data.Formation))
        {
            return new PvPDefData();
        }
        var json = NetComponent.Decrypt(data.Formation);
        Debug.Log(json);
        return JsonMapper.ToObject<PvPDefData>(json, true);
    }
}
