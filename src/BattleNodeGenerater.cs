/*
 * Builds BattleNodeData records for battle from several sources: buildings by type and level,
 * battle definition items, monster model configs, player heroes (RedHeroData), non-player heroes
 * (BlackHeroData) and PvP opponents. Each GetDataFrom overload creates the node and then fills it
 * through shared private helpers. AppendValueData writes the combat stats, AppendSkillData
 * resolves skills through GetSkillData, AppendSoundData attaches a sound config, and
 * SetCastleAtkArea gives castles an attack area. Config lookups go through
 * ConfigManager.GetConfig, which can return null, so several overloads return null or skip steps
 * when a lookup misses. Hero buff lists come from either CacheData or the PvP payload.
 */
using System.Collections.Generic;

using GameData;
using LinKingLib.ScriptCommon.Datas;
using SerData;

public static class BattleNodeGenerater
{
    /// <summary>
    /// The level is read from lvs by the enum's numeric value as a string, and the current HP from
    /// hps by the enum itself; a missing key leaves 0. With no building config, the node keeps
    /// MaxHp = HP = that hp and no attack. With a config, MaxHp and AtkMax come from config while
    /// HP stays the value from hps. Example: a type whose value is 5 at level 3 queries config id
    /// "5_3".
    /// </summary>
    public static BattleNodeData GetDataFrom(EmBuildType type, Dictionary<string, int> lvs, Dictionary<EmBuildType, int> hps)
    {
        string bid = ((int)type).ToString();
        int lv = 0;
        if (lvs.ContainsKey(bid))
            lv = lvs[bid];
        int hp = 0;
        if (hps.ContainsKey(type))
            hp = hps[type];
        var res = new BattleNodeData
        {
            Lv = lv,
            MaxHp = hp,
            HP = hp,
            HeroType = -1
        };
        string modelname = bid + "_" + lv;
        var mdata = ConfigManager.GetConfig<BuildingConfigItem>(modelname);
        if (mdata != null)
        {
            res.MaxHp = (int)mdata.Hp;
            res.HP = hp;
            res.AtkMax = (int)mdata.AtkMax;
            if (type == EmBuildType.Castle)
            {
                SetCastleAtkArea(res, mdata.AtkX);
            }
        }
        return res;
    }
    /// <summary>
    /// Builds a full-health node from the building config for the given level. Unlike the
    /// dictionary overload, it returns null when no config exists for "type_level".
    /// </summary>
    public static BattleNodeData GetDataFrom(EmBuildType emBuildType, int lv)
    {
        string bid = ((int)emBuildType).ToString();
        string modelname = bid + "_" + lv;
        var mdata = ConfigManager.GetConfig<BuildingConfigItem>(modelname);
        if (mdata != null)
        {
            var res = new BattleNodeData
            {
                Lv = lv,
                MaxHp = mdata.Hp,
                HP = mdata.Hp,
                HeroType = -1,
                AtkMax = (int)mdata.AtkMax
            };
            if (emBuildType == EmBuildType.Castle)
            {
                SetCastleAtkArea(res, mdata.AtkX);
            }
            return res;
        }
        return null;
    }

    /// <summary>
    /// The attack area width comes from the caller (config AtkX, or 6 for battle-definition
    /// castles). Depth is always 3 and the attack rate 0.5.
    /// </summary>
    static void SetCastleAtkArea(BattleNodeData res, float x)
    {
        res.AtkAreaX = x;
        res.AtkAreaY = 3;
        res.AtkRate = 0.5f;
    }

    /// <summary>
    /// Callers pass maxHp twice for a full-health node, or a separate hp to resume a hero at its
    /// current health.
    /// </summary>
    static void AppendValueData(int maxHp, int hp, int atkMax, int def, float dge, float crt, float hit,
        BattleNodeData nodeData)
    {
        nodeData.MaxHp = maxHp;
        nodeData.HP = hp;
        nodeData.AtkMax = atkMax;
        nodeData.Def = def;
        nodeData.Dge = dge;
        nodeData.Crt = crt;
        nodeData.Hit = hit;
    }

    static void AppendSoundData(string modelname, BattleNodeData nodeData)
    {
        var sound = ConfigManager.GetConfig<SoundConfigItem>(modelname);
        nodeData.Sound = sound;
    }

    /// <summary>
    /// ids and lvs are paired by index, so lvs must be at least as long as ids. A level of 0 skips
    /// that skill, and ids with no SkillConfigItem are dropped. Skills is replaced, not appended
    /// to. Example: ids {101, 202} with lvs {3, 0} yields only skill 101 at level 3.
    /// </summary>
    public static void AppendSkillData(BattleNodeData nodeData, int[] ids, int[] lvs)
    {
        var datas = new List<NodeSkillData>();
        for (int i = 0; i < ids.Length; i++)
        {
            int sklid = ids[i];
            int lv = lvs[i];
            if (lv == 0)
                continue;

            var sklData = GetSkillData(sklid, lv);
            if (sklData != null)
            {
                datas.Add(sklData);
            }
        }
        nodeData.Skills = datas;
    }

    #region 写入战车数据

    /// <summary>
    /// Adds the BuffId of each warcraft config cached for node.HeroID, so HeroID must be set first.
    /// Items go into the node's existing list, and nothing is added when the cache has no entry.
    /// </summary>
    public static void AppendWarcraftData(BattleNodeData node)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        Dictionary<string, WarcraftConfigItem> dic = cache.GetHeroWarcraftConfig(node.HeroID);
        if (dic == null)
            return;

        foreach (var warcraft in dic)
        {
            node.WarcraftBuffIDLst.Add(warcraft.Value.BuffId);
        }
    }

    #endregion

    #region 写入宝石数据

    /// <summary>
    /// First takes the positive buff ids of each cached gem (up to three per gem, with null gems
    /// skipped). Then it takes those of each cached gem suit (up to four per suit). Zero or
    /// negative slots are skipped and duplicate ids are kept.
    /// </summary>
    public static void AppendGemData(BattleNodeData node)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        Dictionary<int, GemConfigItem> gemDic = cache.GetHeroGemConfig(node.HeroID);
        if (gemDic == null)
            return;

        foreach (var item in gemDic)
        {
            if (item.Value == null)
                continue;

            if (item.Value.GemBuff01 > 0)
            {
                node.GemBuffIDLst.Add(item.Value.GemBuff01);
            }
            if (item.Value.GemBuff02 > 0)
            {
                node.GemBuffIDLst.Add(item.Value.GemBuff02);
            }
            if (item.Value.GemBuff03 > 0)
            {
                node.GemBuffIDLst.Add(item.Value.GemBuff03);
            }
        }

        List<GemSuitConfigItem> suitList = cache.GetGemSuitConfig(node.HeroID);
        if (suitList != null)
        {
            foreach (var gemSuit in suitList)
            {
                if (gemSuit.GemSuit01 > 0)
                {
                    node.GemBuffIDLst.Add(gemSuit.GemSuit01);
                }
                if (gemSuit.GemSuit02 > 0)
                {
                    node.GemBuffIDLst.Add(gemSuit.GemSuit02);
                }
                if (gemSuit.GemSuit03 > 0)
                {
                    node.GemBuffIDLst.Add(gemSuit.GemSuit03);
                }
                if (gemSuit.GemSuit04 > 0)
                {
                    node.GemBuffIDLst.Add(gemSuit.GemSuit04);
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// Copies one skill's config fields into a NodeSkillData at the given level. RowType becomes
    /// the area depth. Returns null when the id has no SkillConfigItem, and AppendSkillData drops
    /// that result.
    /// </summary>
    private static NodeSkillData GetSkillData(int sklid, int lv)
    {
        var skldata = ConfigManager.GetConfig<SkillConfigItem>(sklid);
        if (skldata == null)
            return null;

        var nodeSkillData = new NodeSkillData
        {
            AtkAreaX = skldata.X,
            AtkAreaY = skldata.RowType,
            BufferID = skldata.BufferID,
            CD = skldata.CD,
            CfgID = skldata.ID,
            SkillProb = skldata.Prob,
            TargetType = skldata.TargetType,
            SeachType = skldata.SeachType,
            SkillType = skldata.SkillType,
            Level = lv
        };


        return nodeSkillData;
    }

    // 获取战斗数据节点根据配置
    public static BattleNodeData GetDataFrom(BattleDefItem item, EmBuildType emBuildType)
    {
        // The node has no model or skills. Level, size and all stats come from the definition
        // item, at full health.
        var res = new BattleNodeData
        {
            Lv = item.Lv,
            Size = item.Size,
            IsBoss = false,
            HeroType = -1
        };
        if (emBuildType == EmBuildType.Castle)
        {
            SetCastleAtkArea(res, 6.0f);
        }
        AppendValueData(item.MaxHp, item.MaxHp, item.AtkMax, item.Def, item.Dge, item.Crt, item.Hit, res);
        return res;
    }

    // 生成怪物数据根据配置文件
    public static BattleNodeData GetDataFrom(BattleDefItem item)
    {
        // Returns null when the item's CfgID has no model config. Model ids, attack area, speed,
        // name and hero type come from that config, while stats, level and the boss flag come from
        // the definition item.
        var mdata = ConfigManager.GetConfig<ModelConfigItem>(item.CfgID);
        if (mdata == null)
            return null;

        var res = new BattleNodeData(item.Lv, item.Size, mdata.DefaultModel, mdata.DefaultModel,
            mdata.DefaultModel, item.CfgID, mdata.AtkX, mdata.AtkY, mdata.AtkRate, mdata.MoveSpeed,
            mdata.Name, -1, mdata.HeroType, 0, 0, mdata.AutoBigSkill, null ,null)
        {
            IsBoss = item.IsBoss,
        };

        AppendValueData(item.MaxHp, item.MaxHp, item.AtkMax, item.Def, item.Dge, item.Crt, item.Hit, res);

        // The big skill is always included. The first small skill unlocks at level 2 and the
        // second at level 30. Every collected skill uses item.Lv as its level, and the
        // three-element level array covers the longest list. Example: Lv 10 gives {Big, Lit} both
        // at level 10. Lv 0 adds no skills at all, because AppendSkillData skips level 0.
        List<int> sklids = new List<int>();
        sklids.Add(mdata.BigSkillID);
        if (item.Lv >= 2)
        {
            sklids.Add(mdata.LitSkillID);
        }
        if (item.Lv >= 30)
        {
            sklids.Add(mdata.LitSkillID2);
        }
        AppendSkillData(res, sklids.ToArray(), new[] { item.Lv, item.Lv, item.Lv });
        AppendSoundData(mdata.DefaultModel, res);

        return res;
    }

    public static BattleNodeData GetDataFrom(RedHeroData data)
    {
        // Starts the hero at its full HpMax with an sp of 0.
        return GetDataFrom(data, data.BattleData.HpMax, 0);
    }
    
    public static BattleNodeData GetDataFrom(RedHeroData data, int hp, int sp)
    {
        var battleData = data.BattleData;
        var mData = data.ModelData;
        var lv = battleData.Level;
        // A stored level of 0 is raised to 1, so the node's level and its stat and skill setup
        // never use 0.
        if (lv == 0) lv = 1;
        var res = new BattleNodeData(lv, 1f, data.ModelName, mData.DefaultModel, mData.DefaultModel, mData.ID,
            mData.AtkX, mData.AtkY, mData.AtkRate, mData.MoveSpeed, mData.Name, data.BattleData.GeneralID,
            mData.HeroType, data.wing, data.God_general_id, mData.AutoBigSkill, null, null);
        AppendValueData(battleData.HpMax, hp, battleData.Atk, battleData.Def, battleData.Dge,
            battleData.Crit, battleData.Hit, res);

        res.Angry = sp;

        // Skill ids unlock by quality (2 and 6) plus god-general status. Each id is collected
        // together with its own level.
        List<int> sklids = new List<int>();
        List<int> skllvs = new List<int>();
        sklids.Add(mData.BigSkillID);
        skllvs.Add(battleData.BigSkillLvl);
        if ((int)data.BattleData.Quality >= 2)
        {
            sklids.Add(mData.LitSkillID);
            skllvs.Add(battleData.SmallSkillLvl);
        }
        if ((int)data.BattleData.Quality >= 6)
        {
            sklids.Add(mData.LitSkillID2);
            skllvs.Add(battleData.SmallSkillLv2);
        }
        // God-general heroes get two more small skills with their own levels. An id whose level is
        // 0 is still dropped later by AppendSkillData.
        if(data.BattleData.God_general_id>0)
        {
            sklids.Add(mData.LitSkillID3);
            skllvs.Add(battleData.SmallSkillLv3);
            sklids.Add(mData.LitSkillID4);
            skllvs.Add(battleData.SmallSkillLv4);
        }

        // The hero's own Warcraft and GemEquipments collections only decide whether to look. The
        // buff ids themselves are read from CacheData config for res.HeroID.
        if (data.Warcraft != null && data.Warcraft.Count > 0)
        {
            AppendWarcraftData(res);
        }

        if (data.GemEquipments != null && data.GemEquipments.Count > 0)
        {
            AppendGemData(res);
        }
        // 加上技能数据
        AppendSkillData(res, sklids.ToArray(),
            skllvs.ToArray());
        AppendSoundData(data.Sound, res);

        return res;
    }

    /// <summary>
    /// Finds the general's serialized data by the definition item's ID as a string and returns null
    /// if absent. Otherwise it wraps the data as a BlackHeroData and builds through that overload.
    /// </summary>
    public static BattleNodeData GetDataFrom(IDefItem defitem, Dictionary<string, SerBlackHeroData> datas)
    {
        string idstr = defitem.ID.ToString();
        if (!datas.ContainsKey(idstr))
            return null;
        var attrdata = datas[idstr];
        var data = new BlackHeroData(new BlackHeroBattleData(attrdata));
        return GetDataFrom(data);
    }

    /// <summary>
    /// Builds a PvP opponent as a red hero at full HP, returning null when the target general is
    /// missing. Its warcraft and gem buffs come from the PvP payload instead of the local cache.
    /// </summary>
    public static BattleNodeData GetDataFrom(IDefItem defitem, PvPData pvpData,int? sex = null)
    {
        string idstr = defitem.ID.ToString();
        var targetGenerals = pvpData.targetGenerals;
        if (!targetGenerals.ContainsKey(idstr))
            return null;

        var attrdata = targetGenerals[idstr];
        var data = new RedHeroData(new RedHeroBattleData(attrdata),sex);
        var battleData = GetDataFrom(data);
        // For this config id, when a sex is given, the model is chosen from the sex and the
        // opponent's quality minus one.
        if (battleData.CfgID == 4999000.ToString() && sex != null)
        {
            battleData.ModelID = PlayerData.GetPlayerModel(sex.Value, attrdata.quality - 1);
        }

        if (attrdata.warcraft != null)
        {
            foreach (var item in attrdata.warcraft)
            {
                // Each warcraft entry's value is a key into pvpData.warcrafts, whose value is the
                // config id. Missing keys and ids without config add nothing.
                if (pvpData.warcrafts.ContainsKey(item.Value))
                {
                    var warcraft = ConfigManager.GetConfig<WarcraftConfigItem>(pvpData.warcrafts[item.Value]);
                    if (warcraft != null)
                        battleData.WarcraftBuffIDLst.Add(warcraft.BuffId);
                }
            }
        }

        // 宝石加成
        if (attrdata.gem_weapon != null)
        {
            List<GemConfigItem> gemlst = new List<GemConfigItem>();
            foreach (var item in attrdata.gem_weapon)
            {
                var gemConfig = ConfigManager.GetConfig<GemConfigItem>(item.Value);
                if (gemConfig != null)
                {
                    gemlst.Add(gemConfig);

                    if (gemConfig.GemBuff01 > 0)
                    {
                        battleData.GemBuffIDLst.Add(gemConfig.GemBuff01);
                    }
                    if (gemConfig.GemBuff02 > 0)
                    {
                        battleData.GemBuffIDLst.Add(gemConfig.GemBuff02);
                    }
                    if (gemConfig.GemBuff03 > 0)
                    {
                        battleData.GemBuffIDLst.Add(gemConfig.GemBuff03);
                    }
                }
            }

            // Suit bonuses are resolved only when at least one gem config was found. They are
            // looked up by the general id and the found gems.
            if (gemlst.Count > 0)
            {
                var cacheData = AppRoot.GetInstance<CacheData>();
                List<GemSuitConfigItem> gemSuitLst = cacheData.GetGemSuitConfig2(attrdata.general_id, gemlst);
                if (gemSuitLst != null) 
                {
                    foreach (var gemsuit in gemSuitLst)
                    {
                        if (gemsuit.GemSuit01 > 0)
                        {
                            battleData.GemBuffIDLst.Add(gemsuit.GemSuit01);
                        }
                        if (gemsuit.GemSuit02 > 0)
                        {
                            battleData.GemBuffIDLst.Add(gemsuit.GemSuit02);
                        }
                        if (gemsuit.GemSuit03 > 0)
                        {
                            battleData.GemBuffIDLst.Add(gemsuit.GemSuit03);
                        }
                        if (gemsuit.GemSuit04 > 0)
                        {
                            battleData.GemBuffIDLst.Add(gemsuit.GemSuit04);
                        }
                    }
                }
            }
        }
        return battleData;
    }

    public static BattleNodeData GetDataFrom(HeroData data)
    {
        // Picks the red or black path by IsHero. The cast requires data to actually be of that
        // runtime type.
        return data.IsHero ? GetDataFrom((RedHeroData)data) : GetDataFrom((BlackHeroData)data);
    }
    public static BattleNodeData GetDataFrom(BlackHeroData data)
    {
        var lv = data.BattleData.Level;
        if (lv == 0)
            lv = 1;
        var mdata = data.ModelData;
        var res = new BattleNodeData(lv, 1f, data.ModelName, mdata.DefaultModel, mdata.DefaultModel, mdata.ID,
            mdata.AtkX, mdata.AtkY, mdata.AtkRate, mdata.MoveSpeed, mdata.Name, data.BattleData.GeneralID,
            mdata.HeroType, 0, 0, mdata.AutoBigSkill, null, null);

        // 应该是加成公式
        var levelData = ConfigManager.GetConfig<SoldierLevelConfigItem>(lv);
        // Each stat is a per-level table value scaled by the model's multiplier and truncated.
        // Example: level HP 10.5 × model HP 20 gives 210.
        int hp = (int)(levelData.HP*mdata.HP);
        int atk = (int)(levelData.Atk* mdata.AtkMax);
        int def = (int)(levelData.Def*mdata.Def);
        int dge = (int)(levelData.Dge * mdata.Dge);
        int crt = (int)(levelData.Crit * mdata.Crit);
        int hit = (int)(levelData.Hit * mdata.Hit);

        AppendValueData(hp,hp, atk, def, dge,crt,hit, res);

        // This path adds no skills, only the sound config of the default model.
        AppendSoundData(mdata.DefaultModel, res);

        return res;
    }

    /// <summary>
    /// Builds a node straight from a model config with explicit skill levels. HeroType 0 uses
    /// linear growth (base + lv × growth), while other types use the soldier level table, as the
    /// black-hero path does. Example: lv 5, GrowHp 12, HP 100 gives 160.
    /// </summary>
    public static BattleNodeData GetDataFrom(ModelConfigItem mdata, int lv, int id,int skilllv1,int skilllv2,int skilllv3)
    {
        if(lv==0)
        {
            lv = 1;
        }
        BattleNodeData res = new BattleNodeData(lv, 1f, mdata.DefaultModel, mdata.DefaultModel, mdata.DefaultModel, mdata.ID,
            mdata.AtkX, mdata.AtkY, mdata.AtkRate, mdata.MoveSpeed, mdata.Name,id,mdata.HeroType,0,0, mdata.AutoBigSkill,null,null);

        // 应该是加成公式
        if (mdata.HeroType == 0)
        {
            int hp = (int)(lv * mdata.GrowHp + mdata.HP);
            int atk = (int)(lv * mdata.GrowAtk + mdata.AtkMax);
            int def = (int)(lv * mdata.GrowDef + mdata.Def);
            int dge = (int)(lv * mdata.GrowDge + mdata.Dge);
            int crt = (int)(lv * mdata.GrowCrt + mdata.Crit);
            int hit = (int)(lv * mdata.GrowHit + mdata.Hit);
            AppendValueData(hp, hp, atk, def, dge, crt, hit, res);
        }
        else
        {
            var levelData = ConfigManager.GetConfig<SoldierLevelConfigItem>(lv);
            int hp = (int)(levelData.HP * mdata.HP);
            int atk = (int)(levelData.Atk * mdata.AtkMax);
            int def = (int)(levelData.Def * mdata.Def);
            int dge = (int)(levelData.Dge * mdata.Dge);
            int crt = (int)(levelData.Crit * mdata.Crit);
            int hit = (int)(levelData.Hit * mdata.Hit);
            AppendValueData(hp, hp, atk, def, dge, crt, hit, res);
        }
        List<int> sklids = new List<int>();
        sklids.Add(mdata.BigSkillID);
        // Small skills unlock by their own skill levels (2 and 30), not by the unit level. Levels
        // are then paired by index with {skilllv1, skilllv2, skilllv3}.
        if (skilllv2>=2)
        {
            sklids.Add(mdata.LitSkillID);
        }
        if (skilllv3 >= 30)
        {
            sklids.Add(mdata.LitSkillID2);
        }
        AppendSkillData(res, sklids.ToArray(), new[] { skilllv1, skilllv2,skilllv3 });
        AppendSoundData(mdata.DefaultModel, res);
        return res;
    }
}
