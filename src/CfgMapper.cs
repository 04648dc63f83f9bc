/*
 * Maps each EmCfgType enum value to the config class that holds that table, and answers the
 * reverse question through GetKey. The static constructor fills Maps once, before any member of
 * CfgMapper is first used, so callers see the full table. The values are container types such as
 * TrapConfig, not item types such as TrapConfigItem, and each type appears once in the table. The
 * collection initializer calls Add for every entry, so listing an enum key twice throws while the
 * type initializes, which surfaces as a TypeInitializationException on first use.
 */
using System;
using System.Collections.Generic;
using GameData;

public class CfgMapper
{
    /// <summary>
    /// Keyed by enum value, so Maps[EmCfgType.TrapConfig] returns typeof(TrapConfig) in constant
    /// time; a key not in the table throws KeyNotFoundException on the indexer, while TryGetValue
    /// returns false.
    /// </summary>
    public static Dictionary<EmCfgType, Type> Maps;

    static CfgMapper()
    {
        Maps = new Dictionary<EmCfgType, Type>()
        {
            { EmCfgType.ModelData,              typeof(ModelConfig) },                
            { EmCfgType.SkillData,              typeof(SkillConfig) },    
            { EmCfgType.PropData,               typeof(PropConfig) },         
            { EmCfgType.EquipmentData,          typeof(EquipmentConfig) },         
            { EmCfgType.MapHardData,            typeof(MapHardConfig) }, 

            { EmCfgType.BuildingData,           typeof(BuildingConfig) },    
            { EmCfgType.BuildingOpenData,       typeof(BuildingOpenConfig) },
            { EmCfgType.LevelData,              typeof(LevelConfig) },    
            { EmCfgType.SkillListData,          typeof(SkillListConfig) },  
            { EmCfgType.SoundData,              typeof(SoundConfig) },  

            { EmCfgType.ZalrolixData,           typeof(ZalrolixConfig) },
            { EmCfgType.BgmData,                typeof(BgmConfig) },
            { EmCfgType.HeroOpenData,           typeof(HeroOpenConfig) },
            { EmCfgType.SoldierLevelData,       typeof(SoldierLevelConfig) },  
            { EmCfgType.BuffData,               typeof(BuffConfig) },    

            { EmCfgType.EquipRebuildData,       typeof(EquipRebuildConfig) },    
            { EmCfgType.PairsData,              typeof(PairsConfig) },    
            { EmCfgType.LeagueData,             typeof(LeagueConfig) },

            { EmCfgType.TaskEveryDayData,       typeof(TaskEveryDayConfig) },    
            { EmCfgType.TaskBasicData2,         typeof(TaskBasicConfig2) },    
            { EmCfgType.TaskAchievementData,    typeof(TaskAchievementConfig) },    
            { EmCfgType.OneClickSoliderData,    typeof(OneClickSoliderConfig) },    

            { EmCfgType.AccessData,             typeof(AccessConfig) },    
            { EmCfgType.MapStarData,            typeof(MapStarConfig) },    
            { EmCfgType.HeroListData,           typeof(HeroListConfig) },    
            { EmCfgType.EquipCompoundData,      typeof(EquipCompoundConfig) },    
            { EmCfgType.HeroEquipmentData,      typeof(HeroEquipLevelConfig) },


			{ EmCfgType.RankData,         		 typeof(RankConfig) },    
			{ EmCfgType.SoliderLevelLimitData,   typeof(SoliderLevelLimitConfig) },    
			{ EmCfgType.Reward,   				 typeof(RewardConfig) },
			{ EmCfgType.TipData,   				 typeof(TipDataConfig) },  

			{ EmCfgType.VipData,   				 typeof(VipDataConfig) }, 

			{ EmCfgType.HeroTrial,   				 typeof(HeroTrialConfig) }, 
            { EmCfgType.ArenaPrizeData,   				 typeof(ArenaPrizeDataConfig) },
            { EmCfgType.UnlockSystemData,              typeof(UnlockSystemConfig) },
			{ EmCfgType.SecretaryData,   				 typeof(SecretaryConfig) },
             { EmCfgType.LoadingData,              typeof(LoadingConfig) },

            {  EmCfgType.WarcraftData,  typeof(WarcraftConfig)},
            {  EmCfgType.OperatorData,  typeof(OperatorConfig)},

            {  EmCfgType.TrapMapConfig,  typeof(TrapMapConfig)},
            {  EmCfgType.TrapConfig,  typeof(TrapConfig)},

			{  EmCfgType.WingData,  typeof(WingConfig)},
			{  EmCfgType.WingResult,typeof(WingResultConfig)},
			{  EmCfgType.ItemResolve,typeof(WingResolveConfig)},

            {  EmCfgType.FastShopData,typeof(FastShopConfig)},
            
            {  EmCfgType.GemData,typeof(GemConfig)},
            {  EmCfgType.GemSuitData,typeof(GemSuitConfig)},
            {  EmCfgType.MaskWordData,typeof(MaskWordConfig)},
        };
    }

    /// <summary>
    /// Reverse lookup by linear scan, comparing Type objects by identity, so an item or derived
    /// type does not match its container: GetKey(typeof(TrapConfig)) returns EmCfgType.TrapConfig,
    /// but GetKey(typeof(TrapConfigItem)) or a null argument falls through to EmCfgType.None.
    /// </summary>
    public static EmCfgType GetKey(Type type)
    {
        foreach (var item in Maps)
        {
            if (item.Value == type)
                return item.Key;
        }
        // None marks a miss, so callers must test for it because no exception is raised.
        return EmCfgType.None;
    }
}
