using System.Collections.Generic;
using GameData;
using SerData;

/// <summary>
/// A special stage (red cliff): fixed monsters in front, random monsters behind. Info is the
/// stage state the server keeps between fights and StartData its answer to the start request
/// (null in local tests). CurData keeps each hero's hp and sp from an earlier fight of the same
/// stage (null: every hero comes in fresh).
/// </summary>
public class PVESpecialBattleArg : BattleArgBase
{
    public class SpecialState
    {
        public Dictionary<string, SpecialHeroData> infos;
    }

    public PVESpecialBattleArg(string backLevel, List<RedHeroData> heros, Dictionary<int, BattleNodeData> defItemsAhead,
        Dictionary<int, BattleNodeData> defItemsBack, SpecialStartRes startData, SpecialInfoRes info,
        SpecialBattleDefData defData, List<BlackHeroData> units)
    {
        BackLevel = backLevel;
        Heros = heros;
        DefItemsAhead = defItemsAhead;
        DefItemsBack = defItemsBack;
        StartData = startData;
        Info = info;
        DefData = defData;
        Units = units;
        Home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, 1);
        BgName = "bg10";
        LimitTime = PVEBattleArg.DefaultLimitTime;
        AtkName = PlayerData.Name;
        AtkLv = PlayerData.Lv.ToString();
        DefName = defData != null ? defData.ID : string.Empty;
        DefLv = string.Empty;
    }

    public SpecialStartRes StartData { get; private set; }
    public SpecialInfoRes Info { get; private set; }
    public SpecialState CurData { get; set; }
    public SpecialBattleDefData DefData { get; private set; }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVESpecial; }
    }
}
