/*
 * Collects battle statistics into pipe-delimited text reports and posts them to the server through
 * NetworkManager coroutines: one report before each battle and, for won battles, two afterwards.
 * CreateBeforeBattle copies player, stage, hero, soldier and enemy figures from an IBattleArg into
 * the public fields, then CreateBeforeMsg serialises them in a fixed order. CreateAfterBattle
 * resets the post-battle fields and calls CreateAfterMsg1 and then CreateAfterMsg2. Both read the
 * LeftCombatDatas (player side) and RightCombatDatas (enemy side) dictionaries, and
 * CreateAfterMsg2 clears them once its report is sent. AppendStrToStrBuilder sets the wire format
 * for every field, and GetServerSecurity separately turns ServerData into JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

using Debug = UnityEngine.Debug;
using System.Text;
using GameData;
using System;
using LitJson;
using SerData;
using System.Linq;

/// <summary>
/// A MonoBehaviour because each report is posted with StartCoroutine, so the component has to sit
/// on an active GameObject when the Create methods run. The public fields are the report slots
/// themselves. Many fields are strings built by appending "value," per hero or soldier slot, while
/// the int fields are running sums or min/max values merged across entries.
/// </summary>
public class GameBattleSecurity : MonoBehaviour
{       
    //战斗前数据
	int HeroHpMax = 0;      //将领最大HP
	/// <summary>
	/// Number of enemy nodes counted before a PvE battle, from the ahead list plus the back list
	/// when it exists. CreateAfterMsg1 subtracts EnemyKill from it to get EnemyCount2. Only the PvE
	/// branch of CreateBeforeBattle assigns it, so a PvP battle leaves whatever value it already
	/// held.
	/// </summary>
	int MaxEnemyCount = 0;  //战斗敌人总个数
	/// <summary>
	/// Written with the "yyyy-MM-dd hh:mm:ss" format. In .NET "hh" is the 12-hour clock and the
	/// format has no AM/PM part, so 15:04:09 is written as 03:04:09.
	/// </summary>
	public string ClientStartTime;         //客户端战斗开始时间
	public string UseName;                 //用户名称
	public string SvrUserMoney1;           //用户金钱数
	public string SvrUserMoney2;           //用户元宝数
	public string SvrUserPoint;            //用户身上的体力值
	public string SvrRoundType;            //战斗类型
	public string SvrMapid;                //战斗地图ID
	public string SvrMapHardlevel;         //战斗难度
	public string SvrMapType;              //军事类型
	public string SvrRoundlevelNeed;       //需要的玩家等级
	public string SvrCostPoint;            //消耗体力
	public string SvrroundBattlePoint;     //推荐战力
	/// <summary>
	/// Sum of BattleData.Power over every hero in arg.Heros, cast to int per hero. It is reset to 0
	/// before each summation, so a battle with no heroes reports 0.
	/// </summary>
	public int SvrUserBattlePoint;         //玩家总的战斗力
	public string SvrHelperCost;           //援兵消耗的体力
	public string SvrAuraSkillId;          //气场技能
	public string SvrAuraSkillLv;          //气场技能等级
	public string SvrSoldierId;            //玩家兵种ID
	public string SvrSoldierLv;            //玩家兵种等级
	public string SvrSoldierCount;         //玩家兵种数量
	public string SvrSoldierAttack;        //玩家兵种攻击力
	public string SvrSoldierDef;           //玩家兵种防御力
	public string SvrSoldierHp;            //玩家兵种生命值
	public string SvrSoldierPoint1;        //己方兵种人口
	public string SvrSoldierPoint2;        //时间场景内兵种上限
	public string SvrEnemyCount;           //敌方总数量
	public string SvrBossCount;            //BOSScount
	public string SvrBossType;             //Boss关卡类型
	public string SvrBossHpMax;            //Boss最大HP
	public string SvrBossHpMin;            //Boss最小HP
	public string SvrBossHpTotal;          //敌人总生命值
	/// <summary>
	/// Filled by BuildEnemyData with the largest HP among all PvE defenders. The matching min field
	/// uses 0 to mean "not seen yet" and is seeded from the first maximum found.
	/// </summary>
	public int SvrEmenyHpMax;             //小怪最大血量
	public int SvrEmenyHpMin;             //小怪最小血量
	/// <summary>
	/// Running total of defender HP across both PvE lists, summed after each value is truncated to
	/// int.
	/// </summary>
	public int SvrEmenyHpTotal;           //敌人总生命值
	public string SvrBossAttackMax;        //Boss最大攻击力
	public string SvrBossAttackMin;        //Boss最小攻击力
	public int SvrEmenyAttackMax;         //小怪最大攻击力
	public int SvrEmenyAttackMin;         //小怪最小攻击力
	/// <summary>
	/// One entry per PvE defender in the form "AtkMax,HP,Def,Dge,Crt,Hit". CreateBeforeMsg writes
	/// exactly 15 slots from it: it drops any entries after the fifteenth and writes "NULL" for any
	/// slot past the end.
	/// </summary>
	public List<string> SvrEmenyInfos;  //敌人信息
    public string SvrEmenyBuildingHp;      //敌人基地生命值
    public string SvrEmenyBuildingAtk;     //敌人基地攻击力
    public string SvrEmenyBuildingArea;    //敌人基地攻击范围
    public string SvrUserBuildingHp;       //玩家基地生命值
    public string SvrUserBuildingAtk;      //玩家基地攻击力
    public string SvrUserBuildingArea;     //玩家基地攻击范围
     
    //战斗后数据      
    public string ClientEndTime;           //客户端战斗结束时间
	public string ClientVersion;           //客户端版本号
	public string UserIp;                  //使用者的IP
	public string Result;                  //胜利标志
	public string RoundEndType;            //关卡结束
	public string RoundExp;                //关卡获取经验
	public string RoundHeroExp;            //获得将领经验
	public string RoundGold;               //获得的金币数
	public string RoundWine;               //获得的美酒？？？
	public string RoundWarPoint1;          //声望
	public string RoundWarPoint2;          //荣誉
	public string DropItemType1;           //掉落神兵
	public string DropItemType2;           //掉落奇门
	public string DropItemType3;           //掉落密函
	public string RoundTimeUse;            //总战斗时长
	public string RoundAutoTime;           //自动战斗时长
	public string SecPauseTimeTotal;       //暂停时间
	public string SoldierCount1;           //第1兵种损失量
	public string SoldierCount2;           //第2兵种损失量
	public string SoldierAttackMin;        //兵种攻击力最小值
	public string SoldierAttackMax;        //兵种攻击力最大值
	/// <summary>
	/// Sum of NAttTotal over the soldier slots that have a LeftCombatDatas entry. It is reset by
	/// InitAfterBattle1 and sent as one number, unlike the per-slot min/max strings around it.
	/// </summary>
	public int SoldierAttackTotal;        //兵种总输出
	public string SoldierHurtMin;          //兵种伤害承受最小值
	public string SoldierHurtMax;          //兵种伤害承受最大值
	public int SoldierHurtTotal;          //兵种总伤害承受
	public string SoldierHp;               //兵种总血量
	public string EnergyInit;              //将领初始怒气
	public string EnergyEnd;               //将领结束怒气
	/// <summary>
	/// The five EnergyAdd groups merge per-hero values from LeftCombatDatas. Max and Min go through
	/// SetMaxMin, and TimeCount and Total are plain sums over heroes.
	/// </summary>
	public int EnergyAddMax1;             //塔&兵怒气加成最大值
	public int EnergyAddMin1;             //塔&兵怒气加成最小值
	public int EnergyAddTimeCount1;       //塔&兵获得怒气次数
	public int EnergyAddTotal1;           //塔&兵总共获得怒气
	public int EnergyAddMax2;             //技能怒气加成最大值
	public int EnergyAddMin2;             //技能怒气加成最小值
	public int EnergyAddTimeCount2;       //技能获得怒气次数
	public int EnergyAddTotal2;           //技能总共获得怒气
	public int EnergyAddMax3;             //攻击怒气加成最大值
	public int EnergyAddMin3;             //攻击怒气加成最小值
	public int EnergyAddTimeCount3;       //攻击获得怒气次数
	public int EnergyAddTotal3;           //攻击总共获得怒气
	public int EnergyAddMax4;             //被攻击怒气加成最大值
	public int EnergyAddMin4;             //被攻击怒气加成最小值
	public int EnergyAddTimeCount4;       //被攻击获得怒气次数
	public int EnergyAddTotal4;           //被攻击总共获得怒气
	public int EnergyAddMax5;             //怒气回复加成最大值
	public int EnergyAddMin5;             //怒气回复加成最小值
	public int EnergyAddTimeCount5;       //怒气回复获得怒气次数
	public int EnergyAddTotal5;           //怒气回复总共获得怒气
	/// <summary>
	/// Sum of all five EnergyAddTotal values for every hero entry. It therefore equals
	/// EnergyAddTotal1 through EnergyAddTotal5 added together.
	/// </summary>
	public int EnergyGetTotal;            //总共获得怒气
	public int EnergyCostMax1;            //大技能怒气消耗最大值
	public int EnergyCostMin1;            //大技能怒气消耗最小值
	public int EnergyCostTotal1;          //大技能怒气消耗总计数量
	public int EnergyCountTotal1;         //大技能使用次数总计
	public int EnergyCostMax2;            //小技能怒气消耗最大值
	public int EnergyCostMin2;            //小技能怒气消耗最小值
	public int EnergyCostTotal2;          //小技能怒气消耗总计数量
	public int EnergyCountTotal2;         //小技能使用次数总计
	/// <summary>
	/// Summed directly from each hero's own EnergyCostTotal value, not rebuilt from
	/// EnergyCostTotal1 and EnergyCostTotal2.
	/// </summary>
	public int EnergyCostTotal;           //怒气消耗总计
	public string SkillCount;              //大技能使用次数
	public string SkillHitCount;           //大技能命中次数
	public string SkillMissCount;          //大技能miss次数
	public string SkillCritCount;          //暂时用不到
	public string SkillDamageMax1;         //大技能总伤害最大值
	public string SkillDamageMin1;         //大技能总伤害最小值
	public string SkillDamageMax2;         //暂时用不到
	public string SkillDamageMin2;         //暂时用不到
	public string SkillDamageMax3;         //暂时用不到
	public string SkillDamageMin3;         //暂时用不到
	public string SkillDamageCountMax;     //大技能击杀敌军数量最大值
	public string SkillDamageCountMin;     //大技能击杀敌军数量最小值
	public string SkillDamageTotal;        //大技能总伤害
	public string AutoSkillCount;          //小技能使用次数
	public string AutoSkill2Count;         //暂时用不到
	public string AutoSkill3Count;         //暂时用不到
	public string AutoSkill4Count;         //暂时用不到
	public string AutoSkillHitCount;       //小技能命中次数
	public string AutoSkillMissCount;      //小技能miss次数
	public string AutoSkillCritCount;      //小技能暴击次数
	public string AutoSkillDamageMax1;     //小技能总伤害最大值
	public string AutoSkillDamageMax2;     //小技能单次伤害最大值
	public string AutoSkillDamageMin1;     //小技能总伤害最小值
	public string AutoSkillDamageMin2;     //小技能单次伤害最小值
	public string AutoSkillDamageMax3;     //小技能治疗最大值
	public string AutoSkillDamageMin3;     //小技能治疗最小值
	public string AutoSkillDamageCountMax; //小技能击杀敌军数量最大值
	public string AutoSkillDamageCountMin; //小技能击杀敌军数量最小值
	public string AutoSkillDamageTotal;    //小技能总伤害
	public string HeroAttackCount;         //将领攻击次数
	public string HeroAttackHitCount;      //则将领攻击命中次数
	public string HeroAttackMissCount;     //将领攻击miss次数
	public string HeroAttackCritCount;     //将领攻击暴击次数
	public string HeroDamageMax;           //将领单次攻击伤害值最大值
	public string HeroDamageMin;           //将领单次攻击伤害值最小值
    public string HeroDamageMax2;          //暂时用不到
	public string HeroDamageMin2;          //暂时用不到
	public string HeroAttackCountTotal;    //将领总攻击力
	public string HeroEndLive;             //将领死亡标志
	public string HeroDeathCount;          //将领死亡次数
	public string HeroInitHp;              //将领初始化HP
	public string HeroEndHp;               //将领当前HP
	public string HeroHitCount;            //受击命中次数
	public string HeroMissCount;           //受击miss次数
	public string HeroHurtCount;           //受击次数
	public string HeroHurtMax;             //受击伤害最大值
	public string HeroHurtMin;             //受击伤害最小值
	public string HeroHurtTotal;           //受击总伤害
	public string HeroCureCount;           //治疗次数
	public string HeroCureMax;             //单次治疗量最大值
	public string HeroCureMin;             //单次治疗量最小值
	public string HeroCureTotal;           //治疗总量
	public string HeroBloodCount;          //吸血次数
	public string HeroBloodMax;            //单次吸血量最大值
	public string HeroBloodMin;            //单次吸血量最小值
	public string HeroBloodTotal;          //总吸血量
	/// <summary>
	/// The enemy-side ints up to EnemyCureTotal are built from RightCombatDatas in CreateAfterMsg1.
	/// Counts and kills skip the "0" entry, while the HP, hurt and cure aggregates include it.
	/// </summary>
	public int EnemyCount1;               //敌方生成数量
	public int EnemyCount2;               //敌方剩余数量
	public int EnemyKill;                 //敌方死亡数量
	public int EnemyInitHp;               //敌方初始化HP
	public int EnemyEndHp;                //敌方当前HP
	public int EnemyHurtCount;            //敌方受击次数
	public int EnemyHurtMax;              //敌方单次受击最大值
	public int EnemyHurtMin;              //敌方单次受击最小值
	public int EnemyHurtTotal;            //敌方总共受击值
	public int EnemyCureCount;            //敌方治疗次数
	public int EnemyCureMax;              //敌方单次治疗最大值
	public int EnemyCureMin;              //敌方单次治疗最小值
	public int EnemyCureTotal;            //敌方治疗总量
    /// <summary>
    /// The int members of EnemyAData accumulate across enemy entries in CreateAfterMsg1. Its string
    /// members are overwritten per entry, so they end holding the last enemy entry's values.
    /// </summary>
    public EnemyAttData EnemyAData = new EnemyAttData();
    public BossAttData BossAData = new BossAttData();
    /// <summary>
    /// MyTownData is read from LeftCombatDatas["0"] and EnemyTownData from RightCombatDatas["0"].
    /// When a side has no "0" entry, its fields stay at the empty strings set by InitAfterBattle1
    /// and are sent as "0".
    /// </summary>
    public TownAttData MyTownData = new TownAttData();  
    public TownAttData EnemyTownData = new TownAttData();
	public string AddAttackCount1;         //攻击上升施放次数
	public string AddAttackCount2;         //攻击上升施放命中次数
	public string AddAttackMax;            //攻击增加量最大值
	public string AddAttackMin;            //攻击增加量最小值
	public string AddAttackTimeMax;        //攻击增加持续时间最大值
	public string AddAttackTimeMin;        //攻击增加持续时间最小值
	public string AddDefenseCount;         //防御上升施放次数
	public string AddDefenseCount1;        //防御上升施放命中次数
	public string AddDefenseMax;           //防御增加量最大值
	public string AddDefenseMin;           //防御增加量最小值
	public string AddDefenseTimeMax;       //防御增加持续时间最大值
	public string AddDefenseTimeMin;       //防御增加持续时间最小值
	public string AddDefenseTimeTotal;     //防御增加持续时间总共
	public string AddCritCount1;           //暴击上升施放次数
	public string AddCritCount2;           //暴击上升施放命中次数
	public string AddCritMax;              //暴击增加量最大值
	public string AddCritMin;              //暴击增加量最小值
	public string AddCritTimeMax;          //暴击增加持续时间最大值
	public string AddCritTimeMin;          //暴击增加持续时间最小值
	public string AddReflectionCount;      //反击上升施放次数
	public string AddReflectionCount1;     //反击上升施放命中次数
	public string AddReflectionMax;        //反击增加量最大值
	public string AddReflectionMin;        //反击增加量最小值
	public string AddReflectionTimeMax;    //反击增加持续时间最大值
	public string AddReflectionTimeMin;    //反击增加持续时间最小值
	public string AddReflectionTimeTotal;  //反击增加持续时间总共
    public string AddEnergyCount;          //怒气回复的次数
	public string AddEnergyCount1;         //怒气回复命中的次数
	public string AddEnergyCountMax;       //怒气回复的次数最大值
	public string AddEnergyCountMin;       //怒气回复的次数最小值
	public string AddEnergyMax;            //怒气回复的加成最大值
	public string AddEnergyMin;            //怒气回复的加成最小值
	public string AddEnergyTotal;          //怒气回复总量
	public string NoMoveCount;             //禁止移动的次数
	/// <summary>
	/// The int NoMove, NoAttack, ReduceEnergy, ReduceAttack, EasyHurtRate, ReduceDefense and Poison
	/// fields come from RightCombatDatas in CreateAfterMsg2. The string Count fields beside them
	/// are per-hero lists built from LeftCombatDatas.
	/// </summary>
	public int NoMoveCount1;              //禁止移动命中的次数
	public int NoMoveCountMax;            //禁止移动的次数最大值
	public int NoMoveCountMin;            //禁止移动的次数最小值
	public int NoMoveTimeMax;             //禁止移动持续时间的最大值
	public int NoMoveTimeMin;             //禁止移动持续时间的最小值
	public int NoMoveTimeTotal;           //禁止移动持续时间的总共
	public string NoAttackCount;           //禁止攻击的回合数
	public int NoAttackCount1;            //禁止攻击命中的次数
	public int NoAttackCountMax;          //禁止攻击回合数的最大值
	public int NoAttackCountMin;          //禁止攻击回合数的最小值
	public int NoAttackTimeMax;           //禁止攻击持续时间的最大值
	public int NoAttackTimeMin;           //禁止攻击持续时间的最小值
	public int NoAttackTimeTotal;         //禁止攻击持续时间的总共
	public string ReduceEnergyCount;       //怒气降低的次数
	public int ReduceEnergyCount1;        //怒气降低命中的次数
	public int ReduceEnergyCountMax;      //怒气降低的次数最大值
	public int ReduceEnergyCountMin;      //怒气降低的次数最小值
	public int ReduceEnergyMax;           //怒气降低的数量最大值
	public int ReduceEnergyMin;           //怒气降低的数量最小值
	public int ReduceEnergyTotal;         //怒气降低的数量总量
	public string ReduceAttackCount;       //攻击降低的次数
	public int ReduceAttackCount1;        //攻击降低命中的次数
	public int ReduceAttackCountMax;      //攻击降低的次数最大值
	public int ReduceAttackCountMin;      //攻击降低的次数最小值
	public int ReduceAttackMax;           //攻击降低的量最大值
	public int ReduceAttackMin;           //攻击降低的量最小值
	public int ReduceAttackTimeMax;       //攻击降低持续时间的最大值
	public int ReduceAttackTimeMin;       //攻击降低持续时间的最小值
	public int ReduceAttackTimeTotal;     //攻击降低持续时间的总共
	public string EasyHurtRateCount;       //减伤率的次数
	public int EasyHurtRateCount1;        //减伤率命中的次数
	public int EasyHurtRateCountMax;      //减伤率的次数最大值
	public int EasyHurtRateCountMin;      //减伤率的次数最小值
	public int EasyHurtRateMax;           //减伤率的量最大值
	public int EasyHurtRateMin;           //减伤率的量最小值
	public int EasyHurtRateTimeMax;       //减伤率持续时间的最大值
	public int EasyHurtRateTimeMin;       //减伤率持续时间的最小值
	public int EasyHurtRateTimeTotal;     //减伤率持续时间的总共
	public string ReduceDefenseCount;      //防御减少的次数
	public int ReduceDefenseCount1;       //防御减少命中的次数
	public int ReduceDefenseCountMax;     //防御减少的次数最大值
	public int ReduceDefenseCountMin;     //防御减少的次数最小值
	public int ReduceDefenseMax;          //防御减少的量最大值
	public int ReduceDefenseMin;          //防御减少的量最小值
	public int ReduceDefenseTimeMax;      //防御减少持续时间的最大值
	public int ReduceDefenseTimeMin;      //防御减少持续时间的最小值
	public int ReduceDefenseTimeTotal;    //防御减少持续时间的总共
	public string ReducePoisonCount;       //中毒伤害的次数
	public int PoisonCount1;              //中毒伤害命中的次数
	public int PoisonCountMax;            //中毒伤害的次数最大值
	public int PoisonCountMin;            //中毒伤害的次数最小值
	public int PoisonMax;                 //中毒伤害的量最大值
	public int PoisonMin;                 //中毒伤害的量最小值
	public int PoisonTimeMax;             //中毒伤害持续时间的最大值
	public int PoisonTimeMin;             //中毒伤害持续时间的最小值
	public int PoisonTimeTotal;           //中毒伤害持续时间的总共
	public int PoisonDamageTotal;         //中毒伤害的总共
	public int FPS;                       //掉帧数

    /// <summary>
    /// Soldier counts per slot taken when the battle starts. There are always six entries, with 0
    /// for empty slots. CreateAfterMsg1 subtracts the post-battle counts from these by index, so
    /// the unit order must stay the same between the two calls.
    /// </summary>
    private List<int> BackupSoliderCount = new List<int>();
    /// <summary>
    /// The player's heroes as formatted for the reports. CreateBeforeMsg sends at most the first
    /// five, and CreateAfterMsg1 reads SvrUserCardHp from the same entries to fill HeroInitHp.
    /// </summary>
    public List<HeroDataSecurity> SvrHeroDatas = new List<HeroDataSecurity> ();
    /// <summary>
    /// Defending heroes, filled only by the PvP branch of CreateBeforeBattle. The before-battle
    /// report writes five slots from this list after the enemy info slots.
    /// </summary>
    public List<HeroDataSecurity> SvrLueduoHeroDatas = new List<HeroDataSecurity>();


    //战斗开始时的攻击数据记录
    public Dictionary<string, CombatData> LeftCombatDatas = new Dictionary<string, CombatData>();
    /// <summary>
    /// The two dictionaries are keyed by a string id. For soldiers this is the unit's ModelData.ID,
    /// and the key "0" marks a base or building entry that is handled separately in the
    /// after-battle report. This class only reads and clears them, so they must hold the battle's
    /// data before CreateAfterBattle runs.
    /// </summary>
    public Dictionary<string, CombatData> RightCombatDatas = new Dictionary<string, CombatData>();

    /// <summary>
    /// Empties both combat dictionaries and ServerData.dic together. After this call, GetBossDmg
    /// returns 0 and GetServerSecurity serialises an empty dictionary until new data arrives.
    /// </summary>
    public void ClearCombatDatas()
    {
        LeftCombatDatas.Clear();
        RightCombatDatas.Clear();
        ServerData.dic.Clear();
    }

    /// <summary>
    /// Snapshots the pre-battle state into the Svr fields and sends the first report at the end.
    /// The battle kind is taken from arg.ArgType. The matching cast (PVPBattleArg, PVEBattleArg or
    /// PVEBurningArg) must succeed, or an InvalidCastException is thrown before anything is sent.
    /// </summary>
    public void CreateBeforeBattle(IBattleArg arg)
    {
        // Local device time, not server time. It is the first field of the before-battle report
        // and is sent as text.
        ClientStartTime = DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
        UseName = PlayerData.Name;
        SvrUserMoney1 = PlayerData.Gold.ToString();
        SvrUserMoney2 = PlayerData.Ingot.ToString();
        SvrUserPoint = PlayerData.RoleData.energy.ToString();
        // These fields are reset first because some stage kinds do not assign them. They are sent
        // as "0" when left empty, since their isInt flag is true.
        SvrMapid = string.Empty;
        SvrMapHardlevel = string.Empty;
        SvrMapType = string.Empty;
        SvrRoundlevelNeed = string.Empty;
        SvrroundBattlePoint = string.Empty;
        // Only the PVP case clears this flag. The burning and normal PvE kinds, and any unmatched
        // ArgType, take the PvE enemy branch further down.
        bool isPve = true;
        // The soldier strings must start empty because the slot loop below appends "value," to
        // them. Without this reset, the previous battle's six entries would stay at the front.
        SvrSoldierId = string.Empty;
        SvrSoldierLv = string.Empty;
        SvrSoldierCount = string.Empty;
        SvrSoldierAttack = string.Empty;
        SvrSoldierDef = string.Empty;
        SvrSoldierHp = string.Empty;
        SvrSoldierPoint1 = string.Empty;
        SvrSoldierPoint2 = string.Empty;
        PVEBattleArg pveArg = null;
        PVPBattleArg pvpArg = null;
        PVEBurningArg burnArg = null;
        // SvrRoundType codes by battle kind: PVP "7", burning "2", and for normal PvE the sub-type
        // picks Day "4", Normal "1", Piece "3" or Thief "5".
        switch (arg.ArgType)
        { 
            case EmBattleArgType.PVP:
                SvrRoundType = "7";
                isPve = false;
                pvpArg = (PVPBattleArg)arg;
                break;
            case EmBattleArgType.PVENormal:
                pveArg = (PVEBattleArg)arg;
                switch ((pveArg).PVEType)
                { 
                    case EmPVEType.Day:
                        SvrRoundType = "4";
                        SvrMapid = pveArg.ChildID;
                        SvrCostPoint = pveArg.Energy.ToString();
                        break;
                    case EmPVEType.Normal:
                        SvrRoundType = "1";
                        SvrMapid = pveArg.ChildID;
                        // Takes the single character at index 3 of ChildID, so for an id such as
                        // "10021" the hard level is "2". ChildID must be at least four characters
                        // long, or Substring throws ArgumentOutOfRangeException.
                        SvrMapHardlevel = pveArg.ChildID.Substring(3, 1);
                        SvrMapType = "2";
                        SvrRoundlevelNeed = "0";
                        // The level requirement defaults to "0" and is replaced by the config's
                        // LimitLv only when a MapHardConfigItem exists for this map id.
                        MapHardConfigItem config = ConfigManager.GetConfig<MapHardConfigItem>(SvrMapid);
                        if (config != null)
                        {
                            SvrRoundlevelNeed = config.LimitLv.ToString();
                        }
                        SvrCostPoint = pveArg.Energy.ToString();
                        break;
                    case EmPVEType.Piece:
                        SvrRoundType = "3";
                        SvrMapid = pveArg.ChildID;
                        SvrMapType = "3";
                        break;
                    case EmPVEType.Thief:
                        SvrRoundType = "5";
                        SvrMapid = pveArg.ChildID;
                        SvrMapType = "1";
                        break;        
                }
                break;
            case EmBattleArgType.PVEBurning:
                SvrRoundType = "2";
                burnArg = (PVEBurningArg)arg;
                SvrMapid = burnArg.MapID.ToString();
                break;
        
        }
        // The hero list and the accumulators are reset before the loop, because the loop appends
        // to them or takes a maximum.
        SvrHeroDatas.Clear();
        HeroHpMax = 0;
        SvrUserBattlePoint = 0;
        SvrAuraSkillId = string.Empty;
        SvrAuraSkillLv = string.Empty;
        foreach (RedHeroData heroData in arg.Heros)
        {
            HeroDataSecurity data = new HeroDataSecurity();
            data.SvrUserCardId = heroData.BattleData.GeneralID.ToString();
            data.SvrUserCardLevel = heroData.BattleData.Level.ToString();
            data.SvrUserCardBattlePoint = heroData.FightPower.ToString();
            data.SvrUserCardHp = heroData.BattleData.HpMax.ToString();
            data.SvrUserCardAttack = heroData.BattleData.Atk.ToString();
            // Packs four stats into one comma-separated text field in the order Def, Dge, Crit,
            // Hit. The server reads them by position.
            data.SvrUserCardInfo = heroData.BattleData.Def.ToString() + "," + heroData.BattleData.Dge.ToString() + "," + heroData.BattleData.Crit.ToString() + "," + heroData.BattleData.Hit.ToString();
            // The three skill ids and the three skill levels below line up by position: big skill,
            // first small skill, second small skill.
            data.SvrUserCardSkill = heroData.ModelData.BigSkillID + "," + heroData.ModelData.LitSkillID + "," + heroData.ModelData.LitSkillID2;
            data.SvrUserCardSkillLevel = heroData.BattleData.BigSkillLvl + "," + heroData.BattleData.SmallSkillLvl + "," + heroData.BattleData.SmallSkillLv2;
            SvrHeroDatas.Add(data);
            // Only small-skill ids strictly between 120000 and 121000 (120001 to 120999) count.
            // Each match appends "id," and "level,". For example, skill 120005 at level 3 adds
            // "120005," and "3,", and AppendStrToStrBuilder later strips the trailing comma.
            if (heroData.ModelData.LitSkillID > 120000 && heroData.ModelData.LitSkillID < 121000)//如果小技能为气场技能
            {
                SvrAuraSkillId = SvrAuraSkillId + heroData.ModelData.LitSkillID + ",";
                SvrAuraSkillLv = SvrAuraSkillLv + heroData.BattleData.SmallSkillLvl + ",";
            }
            // Keeps the largest HpMax among heroes whose level does not exceed the player's level.
            // Heroes above the player level are ignored. If every hero is above it, HeroHpMax
            // stays 0. GetAfterAttData returns this value as its first element.
            if ((int)heroData.BattleData.Level <= PlayerData.Lv && HeroHpMax < (int)heroData.BattleData.HpMax)
            {
                HeroHpMax = (int)heroData.BattleData.HpMax;
            }
            SvrUserBattlePoint += (int)heroData.BattleData.Power;
        }

        // Always writes six soldier slots, so each soldier string has exactly six comma-separated
        // entries. Slots past units.Count are filled with "0,".
        BackupSoliderCount.Clear();
        List<BlackHeroData> units = arg.Units;
        int purSoldierPoint = 0;
        int i;
        for (i = 0; i < 6; i++)
        {
            if (i < units.Count)
            {
                SvrSoldierId = SvrSoldierId + units[i].ModelData.ID + ",";
                SvrSoldierLv = SvrSoldierLv + units[i].ModelData.UseLv + ",";
                SvrSoldierCount = SvrSoldierCount + units[i].BattleData.Count + ",";
                BackupSoliderCount.Add((int)units[i].BattleData.Count);
                // Attack, defence and HP for the report come from the node data built by
                // BattleNodeGenerater rather than from the unit's raw BattleData.
                BattleNodeData dataFrom = BattleNodeGenerater.GetDataFrom(units[i]);
                SvrSoldierAttack = SvrSoldierAttack + dataFrom.AtkMax + ",";
                SvrSoldierDef = SvrSoldierDef + dataFrom.Def + ",";
                SvrSoldierHp = SvrSoldierHp + dataFrom.HP + ",";
                int id = Convert.ToInt32(units[i].ModelData.ID);
				// Population used equals soldier count times the per-type value returned by
				// shibing_renkou. For example, 10 soldiers of a type worth 2 add 20. ModelData.ID
				// must parse as an int, or Convert.ToInt32 throws.
				purSoldierPoint += (int)units[i].BattleData.Count *BuildCampPanel.shibing_renkou(id);
            }
            else
            {
                SvrSoldierId += "0,";
                SvrSoldierLv += "0,";
                BackupSoliderCount.Add(0);
                SvrSoldierCount += "0,";
                SvrSoldierAttack += "0,";
                SvrSoldierDef += "0,";
                SvrSoldierHp += "0,";
            }
        }
        SvrSoldierPoint1 = purSoldierPoint.ToString();
        // Population cap is 20 plus twice the player level, so level 15 gives 50.
        SvrSoldierPoint2 = (20 + 2 * PlayerData.Lv).ToString();
        SvrEnemyCount = string.Empty;
        SvrBossCount = string.Empty;
        SvrBossType = string.Empty;
        SvrBossHpMax = string.Empty;
        SvrBossHpMin = string.Empty;
        SvrBossHpTotal = string.Empty;
        SvrBossAttackMax = string.Empty;
        SvrBossAttackMin = string.Empty;
        SvrEmenyHpMax = 0;
        SvrEmenyHpMin = 0;
        SvrEmenyHpTotal = 0;
        SvrEmenyAttackMax = 0;
        SvrEmenyAttackMin = 0;
        // Cleared before BuildEnemyData appends, so the 15 info slots describe only this battle's
        // defenders.
        SvrEmenyInfos.Clear();
        //设置东西
        if (isPve)
        {
            // DefItemsBack may be null and is counted only when present. DefItemsAhead is
            // dereferenced directly, so it must exist for every PvE battle.
            MaxEnemyCount = 0;
            if (arg.DefItemsBack != null)
            {
                MaxEnemyCount += arg.DefItemsBack.Count;
            }
            MaxEnemyCount += arg.DefItemsAhead.Count;
            SvrEnemyCount = MaxEnemyCount.ToString();
            // Both lists feed the same running min, max and total. A null back list is skipped by
            // the guard inside BuildEnemyData.
            BuildEnemyData(arg.DefItemsAhead);
            BuildEnemyData(arg.DefItemsBack);
            // Stages without an enemy base send "0" for all three base values instead of reading
            // arg.Castal.
            if (arg.Castal == null)
            {
                SvrEmenyBuildingHp = "0";
                SvrEmenyBuildingAtk = "0";
                SvrEmenyBuildingArea = "0";
            }
            else
            {
                SvrEmenyBuildingHp = arg.Castal.HP.ToString();
                SvrEmenyBuildingAtk = arg.Castal.AtkMax.ToString();
                SvrEmenyBuildingArea = arg.Castal.AtkAreaX.ToString();
            }
            // arg.Home is read without a null check, so every PvE battle needs a player base.
            SvrUserBuildingHp = arg.Home.HP.ToString();
            SvrUserBuildingAtk = arg.Home.AtkMax.ToString();
            SvrUserBuildingArea = arg.Home.AtkAreaX.ToString();
        }
        else
        {
            // In PvP, the defenders in DefItemsAhead are recorded as heroes, in the same
            // eight-field layout as the player's heroes.
            SvrLueduoHeroDatas.Clear();
            foreach (KeyValuePair<int, BattleNodeData> temp in arg.DefItemsAhead)
            {
                HeroDataSecurity data = new HeroDataSecurity();
                data.SvrUserCardId = temp.Value.CfgID.ToString();
                data.SvrUserCardLevel = temp.Value.Lv.ToString();
                // Left null on purpose. The field is appended with isInt set, so it goes out as
                // "0".
                data.SvrUserCardBattlePoint = null;
                data.SvrUserCardHp = temp.Value.MaxHp.ToString();
                data.SvrUserCardAttack = temp.Value.AtkMax.ToString();
                data.SvrUserCardInfo = temp.Value.Def.ToString() + "," + temp.Value.Dge.ToString() + "," + temp.Value.Crt.ToString() + "," + temp.Value.Hit.ToString();
                // Skill ids and levels are appended as "id," and "level," in skill order. With no
                // skills, both fields stay null and are sent as "NULL".
                if (temp.Value.Skills != null)
                {
                    foreach (NodeSkillData skillData in temp.Value.Skills)
                    {
                        data.SvrUserCardSkill = data.SvrUserCardSkill + skillData.CfgID + ",";
                        data.SvrUserCardSkillLevel = data.SvrUserCardSkillLevel + skillData.Level + ",";
                    }
                }
                SvrLueduoHeroDatas.Add(data);
                // The base values come from pvpArg and are assigned inside the loop, so each pass
                // writes the same values. With no defenders, these six fields are not assigned in
                // PvP.
                SvrEmenyBuildingHp = pvpArg.Castal.HP.ToString();
                SvrEmenyBuildingAtk = pvpArg.Castal.AtkMax.ToString();
                SvrEmenyBuildingArea = pvpArg.Castal.AtkAreaX.ToString();
                SvrUserBuildingHp = pvpArg.Home.HP.ToString();
                SvrUserBuildingAtk = pvpArg.Home.AtkMax.ToString();
                SvrUserBuildingArea = pvpArg.Home.AtkAreaX.ToString();
            }
        }
        // Sends the report right away, so all fields above must be final before this call.
        CreateBeforeMsg();
    }

    /// <summary>
    /// Serialises the before-battle fields in a fixed order that the server reads by position: 13
    /// header fields, 5 hero slots of 8 fields, 24 soldier/enemy fields, 15 enemy info slots, 5 PvP
    /// hero slots of 8 fields, and 6 base fields. That makes 138 fields. Adding, removing or
    /// reordering any append shifts every field after it.
    /// </summary>
    private void CreateBeforeMsg()
    {
        StringBuilder stringBuilder = new StringBuilder ();
        AppendStrToStrBuilder(stringBuilder, ClientStartTime, false);
        AppendStrToStrBuilder(stringBuilder, UseName, false);
        AppendStrToStrBuilder(stringBuilder, SvrUserMoney1, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserMoney2, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserPoint, true);
        AppendStrToStrBuilder(stringBuilder, SvrRoundType, true);
        AppendStrToStrBuilder(stringBuilder, SvrMapid, true);
        AppendStrToStrBuilder(stringBuilder, SvrMapHardlevel, true);
        AppendStrToStrBuilder(stringBuilder, SvrMapType, true);
        AppendStrToStrBuilder(stringBuilder, SvrRoundlevelNeed, true);
        AppendStrToStrBuilder(stringBuilder, SvrCostPoint, true);
        AppendStrToStrBuilder(stringBuilder, SvrroundBattlePoint, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserBattlePoint.ToString(), true);
        // Always emits five hero slots. A missing hero writes five numeric blanks, which become
        // "0", and three text blanks, which become "NULL", so the slot keeps its eight positions.
        for (int i = 0; i < 5; i++)
        {
            if (i < SvrHeroDatas.Count)
            {
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardId, true);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardLevel, true);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardBattlePoint, true);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardHp, true);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardAttack, true);
                // Info, skill and skill-level are comma lists, so they go out as text and an empty
                // value becomes "NULL" rather than "0".
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardInfo, false);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardSkill, false);
                AppendStrToStrBuilder(stringBuilder, SvrHeroDatas[i].SvrUserCardSkillLevel, false);
            }
            else
            {
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
            }
        }
        AppendStrToStrBuilder(stringBuilder, SvrHelperCost, true);
        AppendStrToStrBuilder(stringBuilder, SvrAuraSkillId, true);
        AppendStrToStrBuilder(stringBuilder, SvrAuraSkillLv, true);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierId, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierLv, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierCount, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierAttack, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierDef, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierHp, false);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierPoint1, true);
        AppendStrToStrBuilder(stringBuilder, SvrSoldierPoint2, true);
        AppendStrToStrBuilder(stringBuilder, SvrEnemyCount, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossCount, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossType, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossHpMax, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossHpMin, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossHpTotal, true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyHpMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyHpMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyHpTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SvrBossAttackMax, true);
        AppendStrToStrBuilder(stringBuilder, SvrBossAttackMin, true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyAttackMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyAttackMin.ToString(), true);
        // Exactly 15 enemy info slots are written. Defenders past the fifteenth are not reported,
        // and empty slots become "NULL".
        for (int j = 0; j < 15; j++)
        {
            if (j < SvrEmenyInfos.Count)
            {
                AppendStrToStrBuilder(stringBuilder, SvrEmenyInfos[j], false);
            }
            else
            {
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
            }
        }
        // PvP defender slots use the same eight-field layout and blank rules as the player's hero
        // slots above.
        for (int k = 0; k < 5; k++)
        {
            if (k < SvrLueduoHeroDatas.Count)
            {
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardId, true);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardLevel, true);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardBattlePoint, true);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardHp, true);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardAttack, true);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardInfo, false);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardSkill, false);
                AppendStrToStrBuilder(stringBuilder, SvrLueduoHeroDatas[k].SvrUserCardSkillLevel, false);
            }
            else
            {
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, true);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
                AppendStrToStrBuilder(stringBuilder, string.Empty, false);
            }
        }
        AppendStrToStrBuilder(stringBuilder, SvrEmenyBuildingHp, true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyBuildingAtk, true);
        AppendStrToStrBuilder(stringBuilder, SvrEmenyBuildingArea, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserBuildingHp, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserBuildingAtk, true);
        AppendStrToStrBuilder(stringBuilder, SvrUserBuildingArea, true);
        // Reset after it has been appended, so this report carries the value that was set
        // beforehand, and later reports carry "0" unless the public field is assigned again.
        SvrHelperCost = "0";
        // Every field, including the last, ends with "|" from AppendStrToStrBuilder. TrimEnd
        // removes the final separator, so "a|b|" becomes "a|b".
        string content = stringBuilder.ToString().TrimEnd(new char[]
		{
			'|'
		});
        // The request runs as a coroutine on this component. The response goes to get, which does
        // nothing with it.
        StartCoroutine(AppRoot.GetInstance<NetworkManager>().BeforeBattleSecurity(content, new Action<GameResponseBase>(get)));
    }

    /// <summary>
    /// Resets every field of the first after-battle report. String fields must start empty because
    /// CreateAfterMsg1 appends per-slot "value," entries. Int fields must start at 0 because they
    /// are summed, and SetMaxMin treats a 0 min as unset.
    /// </summary>
    private void InitAfterBattle1()
    {
        ClientEndTime = string.Empty;
        ClientVersion = string.Empty;
        UserIp = string.Empty;
        Result = string.Empty;
        RoundEndType = string.Empty;
        RoundExp = string.Empty;
        RoundHeroExp = string.Empty;
        RoundGold = string.Empty;
        RoundWine = string.Empty;
        RoundWarPoint1 = string.Empty;
        RoundWarPoint2 = string.Empty;
        DropItemType1 = string.Empty;
        DropItemType2 = string.Empty;
        DropItemType3 = string.Empty;
        RoundTimeUse = string.Empty;
        RoundAutoTime = string.Empty;
        SecPauseTimeTotal = string.Empty;
        SoldierCount1 = string.Empty;
        SoldierCount2 = string.Empty;
        SoldierAttackMin = string.Empty;
        SoldierAttackMax = string.Empty;
        SoldierAttackTotal = 0;
        SoldierHurtMin = string.Empty;
        SoldierHurtMax = string.Empty;
        SoldierHurtTotal = 0;
        SoldierHp = string.Empty;
        EnergyInit = string.Empty;
        EnergyEnd = string.Empty;
        EnergyAddMax1 = 0;
        EnergyAddMin1 = 0;
        EnergyAddTimeCount1 = 0;
        EnergyAddTotal1 = 0;
        EnergyAddMax2 = 0;
        EnergyAddMin2 = 0;
        EnergyAddTimeCount2 = 0;
        EnergyAddTotal2 = 0;
        EnergyAddMax3 = 0;
        EnergyAddMin3 = 0;
        EnergyAddTimeCount3 = 0;
        EnergyAddTotal3 = 0;
        EnergyAddMax4 = 0;
        EnergyAddMin4 = 0;
        EnergyAddTimeCount4 = 0;
        EnergyAddTotal4 = 0;
        EnergyAddMax5 = 0;
        EnergyAddMin5 = 0;
        EnergyAddTimeCount5 = 0;
        EnergyAddTotal5 = 0;
        EnergyGetTotal = 0;
        EnergyCostMax1 = 0;
        EnergyCostMin1 = 0;
        EnergyCostTotal1 = 0;
        EnergyCountTotal1 = 0;
        EnergyCostMax2 = 0;
        EnergyCostMin2 = 0;
        EnergyCostTotal2 = 0;
        EnergyCountTotal2 = 0;
        EnergyCostTotal = 0;
        SkillCount = string.Empty;
        SkillHitCount = string.Empty;
        SkillMissCount = string.Empty;
        // Set to "0" instead of empty and not written again before sending, so this text field
        // goes out as "0" rather than "NULL".
        SkillCritCount = "0";
        SkillDamageMax1 = string.Empty;
        SkillDamageMin1 = string.Empty;
        SkillDamageMax2 = string.Empty;
        SkillDamageMin2 = string.Empty;
        SkillDamageMax3 = string.Empty;
        SkillDamageMin3 = string.Empty;
        SkillDamageCountMax = string.Empty;
        SkillDamageCountMin = string.Empty;
        SkillDamageTotal = string.Empty;
        AutoSkillCount = string.Empty;
        AutoSkill2Count = string.Empty;
        AutoSkill3Count = string.Empty;
        AutoSkill4Count = string.Empty;
        AutoSkillHitCount = string.Empty;
        AutoSkillMissCount = string.Empty;
        AutoSkillCritCount = string.Empty;
        AutoSkillDamageMax1 = string.Empty;
        AutoSkillDamageMax2 = string.Empty;
        AutoSkillDamageMin1 = string.Empty;
        AutoSkillDamageMin2 = string.Empty;
        AutoSkillDamageMax3 = string.Empty;
        AutoSkillDamageMin3 = string.Empty;
        AutoSkillDamageCountMax = string.Empty;
        AutoSkillDamageCountMin = string.Empty;
        AutoSkillDamageTotal = string.Empty;
        HeroAttackCount = string.Empty;
        HeroAttackHitCount = string.Empty;
        HeroAttackMissCount = string.Empty;
        HeroAttackCritCount = string.Empty;
        HeroDamageMax = string.Empty;
        HeroDamageMin = string.Empty;
        HeroDamageMax2 = string.Empty;
        HeroDamageMin2 = string.Empty;
        HeroAttackCountTotal = string.Empty;
        HeroEndLive = string.Empty;
        HeroDeathCount = string.Empty;
        HeroInitHp = string.Empty;
        HeroEndHp = string.Empty;
        HeroHitCount = string.Empty;
        HeroMissCount = string.Empty;
        HeroHurtCount = string.Empty;
        HeroHurtMax = string.Empty;
        HeroHurtMin = string.Empty;
        HeroHurtTotal = string.Empty;
        HeroCureCount = string.Empty;
        HeroCureMax = string.Empty;
        HeroCureMin = string.Empty;
        HeroCureTotal = string.Empty;
        HeroBloodCount = string.Empty;
        HeroBloodMax = string.Empty;
        HeroBloodMin = string.Empty;
        HeroBloodTotal = string.Empty;
        EnemyCount1 = 0;
        EnemyCount2 = 0;
        EnemyKill = 0;
        EnemyInitHp = 0;
        EnemyEndHp = 0;
        EnemyHurtCount = 0;
        EnemyHurtMax = 0;
        EnemyHurtMin = 0;
        EnemyHurtTotal = 0;
        EnemyCureCount = 0;
        EnemyCureMax = 0;
        EnemyCureMin = 0;
        EnemyCureTotal = 0;
        // The EnemyAData ints are summed, or merged by max/min, in CreateAfterMsg1, so they must
        // start at 0 for each battle.
        EnemyAData.EnemyAttackCount = 0;
        EnemyAData.EnemyAttackHitCount = 0;
        EnemyAData.EnemyAttackMissCount = 0;
        EnemyAData.EnemyDamageMax = 0;
        EnemyAData.EnemyDamageMin = 0;
        EnemyAData.EnemySkillCount1 = 0;
        EnemyAData.EnemySkillHitCount1 = 0;
        EnemyAData.EnemySkillMissCount1 = 0;
        EnemyAData.EnemySkillDamageMax1 = 0;
        EnemyAData.EnemySkillDamageMin1 = 0;
        EnemyAData.EnemySkillDamageCountMax1 = string.Empty;
        EnemyAData.EnemySkillDamageCountMin1 = string.Empty;
        EnemyAData.EnemySkillCount2 = string.Empty;
        EnemyAData.EnemySkillHitCount2 = string.Empty;
        EnemyAData.EnemySkillMissCount2 = string.Empty;
        EnemyAData.EnemySkillDamageMax2 = 0;
        EnemyAData.EnemySkillDamageMin2 = 0;
        EnemyAData.EnemySkillDamageCountMax2 = string.Empty; 
        EnemyAData.EnemySkillDamageCountMin2 = string.Empty; 
        // The town fields are filled only when a side has a "0" combat entry. Otherwise these
        // empty strings are sent as "0".
        MyTownData.BuildingStartHp = string.Empty; 
        MyTownData.BuildingEndHp = string.Empty; 
        MyTownData.BuildingHurtMax = string.Empty; 
        MyTownData.BuildingHurtMin = string.Empty; 
        MyTownData.BuildingHurtCount = string.Empty; 
        MyTownData.BuildingHurtTotal = string.Empty; 
        MyTownData.BuildingAtkMin = string.Empty; 
        MyTownData.BuildingAtkMax = string.Empty; 
        MyTownData.BuildingAtkCount = string.Empty; 
        MyTownData.BuildingAtkTotal = string.Empty; 
        MyTownData.BuildingAreaMax = string.Empty; 
        EnemyTownData.BuildingStartHp = string.Empty; 
        EnemyTownData.BuildingEndHp = string.Empty; 
        EnemyTownData.BuildingHurtMax = string.Empty; 
        EnemyTownData.BuildingHurtMin = string.Empty; 
        EnemyTownData.BuildingHurtCount = string.Empty; 
        EnemyTownData.BuildingHurtTotal = string.Empty; 
        EnemyTownData.BuildingAtkMin = string.Empty; 
        EnemyTownData.BuildingAtkMax = string.Empty; 
        EnemyTownData.BuildingAtkCount = string.Empty; 
        EnemyTownData.BuildingAtkTotal = string.Empty; 
        EnemyTownData.BuildingAreaMax = string.Empty;
    }

    /// <summary>
    /// Builds the first after-battle report from the soldier snapshot, the player-side combat
    /// entries and the enemy-side combat entries, then posts it through AfterBattleSecurity1. Its
    /// field order is fixed like the before report, and the server reads it by position.
    /// </summary>
    private void CreateAfterMsg1(IBattleArg arg)
    {
        List<BlackHeroData> units = arg.Units;
        int num = 0;
        int i;
        // Walks the same six soldier slots as CreateBeforeBattle. Slots with no unit get "0," in
        // every soldier list.
        for (i = 0; i < 6; i++)
        {
            if (i < units.Count)
            {
                if (i < BackupSoliderCount.Count)
                {
                    // Soldiers lost equals the pre-battle count minus the current count. For
                    // example, 20 before and 14 now gives 6 lost. SoldierCount2 then records the
                    // 14 left only when something was lost, and "0" otherwise.
                    num = BackupSoliderCount[i] - (int)units[i].BattleData.Count;
                    SoldierCount1 = SoldierCount1 + num + ",";
                    if (num > 0)
                    {
                        SoldierCount2 = SoldierCount2 + arg.Units[i].BattleData.Count + ",";
                    }
                    else
                    {
                        SoldierCount2 += "0,";
                    }
                }
                else
                {
                    SoldierCount1 += "0,";
                    SoldierCount2 += "0,";
                }
                // Per-slot attack and hurt figures come from the LeftCombatDatas entry for that
                // unit's ModelData.ID. A unit with no entry adds nothing to these lists, so they
                // can hold fewer than six entries.
                if (LeftCombatDatas.ContainsKey(units[i].ModelData.ID))
                {
                    SoldierAttackMin = SoldierAttackMin + LeftCombatDatas[units[i].ModelData.ID].NAttMin + ",";
                    SoldierAttackMax = SoldierAttackMax + LeftCombatDatas[units[i].ModelData.ID].NAttMax + ",";
                    SoldierAttackTotal += LeftCombatDatas[units[i].ModelData.ID].NAttTotal;
                    SoldierHurtMin = SoldierHurtMin + LeftCombatDatas[units[i].ModelData.ID].HurtMin + ",";
                    SoldierHurtMax = SoldierHurtMax + LeftCombatDatas[units[i].ModelData.ID].HurtMax + ",";
                    SoldierHurtTotal += LeftCombatDatas[units[i].ModelData.ID].HurtTotal;
                    SoldierHp = SoldierHp + LeftCombatDatas[units[i].ModelData.ID].MaxHp + ",";
                }
            }
            else
            {
                SoldierCount1 += "0,";
                SoldierCount2 += "0,";
                SoldierAttackMin += "0,";
                SoldierAttackMax += "0,";
                SoldierHurtMin += "0,";
                SoldierHurtMax += "0,";
                SoldierHp += "0,";
            }
        }
        // Counts hero entries so the loop below can pad the per-hero lists to five.
        int num5 = 0;
        foreach (KeyValuePair<string, CombatData> current7 in LeftCombatDatas)
        {
            // Only hero entries feed the per-hero lists. Soldier and base entries in
            // LeftCombatDatas are skipped here.
            if (current7.Value.IsHero)
            {
                num5++;
                SkillCombatData bigSkillData = current7.Value.BigSkillData;
                SkillCount = SkillCount + bigSkillData.SkillCount + ",";
                SkillHitCount = SkillHitCount + bigSkillData.SkillHitCount + ",";
                SkillMissCount = SkillMissCount + bigSkillData.SkillMiss + ",";
                SkillDamageMax1 = SkillDamageMax1 + bigSkillData.SkillDmgMax + ",";
                SkillDamageMin1 = SkillDamageMin1 + bigSkillData.SkillDmgMin + ",";
                SkillDamageMax2 = SkillDamageMax2 + bigSkillData.SkillDmgMax + ",";
                SkillDamageMin2 = SkillDamageMin2 + bigSkillData.SkillDmgMin + ",";
                SkillDamageMax3 = SkillDamageMax3 + bigSkillData.SkillDmgMax + ",";
                SkillDamageMin3 = SkillDamageMin3 + bigSkillData.SkillDmgMin + ",";
                SkillDamageCountMax = SkillDamageCountMax + bigSkillData.SkillHitMax + ",";
                SkillDamageCountMin = SkillDamageCountMin + bigSkillData.SkillHitMin + ",";
                SkillDamageTotal = SkillDamageTotal + bigSkillData.SkillDmgTotal + ",";
                // The same variable is reused for the small-skill data, so the Auto fields that
                // follow describe the small skill.
                bigSkillData = current7.Value.SmallSkillData;
                AutoSkillCount = AutoSkillCount + bigSkillData.SkillCount + ",";
                AutoSkillHitCount = AutoSkillHitCount + bigSkillData.SkillHitCount + ",";
                AutoSkillMissCount = AutoSkillMissCount + bigSkillData.SkillMiss + ",";
                AutoSkillCritCount = AutoSkillCritCount + bigSkillData.SkillCrit + ",";
                AutoSkillDamageMax1 = AutoSkillDamageMax1 + bigSkillData.SkillDmgMax + ",";
                AutoSkillDamageMin1 = AutoSkillDamageMin1 + bigSkillData.SkillDmgMin + ",";
                AutoSkillDamageMax2 = AutoSkillDamageMax2 + bigSkillData.SkillDmgMax + ",";
                AutoSkillDamageMin2 = AutoSkillDamageMin2 + bigSkillData.SkillDmgMin + ",";
                AutoSkillDamageMax3 = AutoSkillDamageMax3 + bigSkillData.SkillDmgMax + ",";
                AutoSkillDamageMin3 = AutoSkillDamageMin3 + bigSkillData.SkillDmgMin + ",";
                AutoSkillDamageCountMax = AutoSkillDamageCountMax + bigSkillData.SkillHitMax + ",";
                AutoSkillDamageCountMin = AutoSkillDamageCountMin + bigSkillData.SkillHitMin + ",";
                AutoSkillDamageTotal = AutoSkillDamageTotal + bigSkillData.SkillDmgTotal + ",";
                HeroAttackCount = HeroAttackCount + current7.Value.NAttCount + ",";
                HeroAttackHitCount = HeroAttackHitCount + current7.Value.NHitCount + ",";
                HeroAttackMissCount = HeroAttackMissCount + current7.Value.NMissCount + ",";
                HeroAttackCritCount = HeroAttackCritCount + current7.Value.NCrtCount + ",";
                HeroDamageMax = HeroDamageMax + current7.Value.NAttMax + ",";
                HeroDamageMin = HeroDamageMin + current7.Value.NAttMin + ",";
                HeroDamageMax2 = HeroDamageMax2 + current7.Value.NAttMax + ",";
                HeroDamageMin2 = HeroDamageMin2 + current7.Value.NAttMin + ",";
                HeroAttackCountTotal = HeroAttackCountTotal + current7.Value.NAttTotal + ",";
                // A hero is reported alive, with its remaining Hp, only when its node passes the
                // truth test and has Hp above 0. Otherwise it gets "0," for both alive and end Hp.
                if (current7.Value.bNode && (int)current7.Value.bNode.Hp > 0)
                {
                    HeroEndLive += "1,";
                    HeroEndHp = HeroEndHp + current7.Value.bNode.Hp + ",";
                }
                else
                {
                    HeroEndLive += "0,";
                    HeroEndHp += "0,";
                }
                HeroDeathCount = HeroEndLive;
                HeroHitCount = HeroHitCount + current7.Value.NHitCount + ",";
                HeroMissCount = HeroMissCount + current7.Value.NMissCount + ",";
                HeroHurtCount = HeroHurtCount + current7.Value.HurtCount + ",";
                HeroHurtMax = HeroHurtMax + current7.Value.HurtMax + ",";
                HeroHurtMin = HeroHurtMin + current7.Value.HurtMin + ",";
                HeroHurtTotal = HeroHurtTotal + current7.Value.HurtTotal + ",";
                HeroCureCount = HeroCureCount + current7.Value.HealthCount + ",";
                HeroCureMax = HeroCureMax + current7.Value.HealthMax + ",";
                HeroCureMin = HeroCureMin + current7.Value.HealthMin + ",";
                HeroCureTotal = HeroCureTotal + current7.Value.HealthTotal + ",";
                HeroBloodCount = HeroBloodCount + current7.Value.VampireCount + ",";
                HeroBloodMax = HeroBloodMax + current7.Value.VampireMax + ",";
                HeroBloodMin = HeroBloodMin + current7.Value.VampireMin + ",";
                HeroBloodTotal = HeroBloodTotal + current7.Value.VampireTotal + ",";
                EnergyInit = EnergyInit + current7.Value.EnergyInit + ",";

                // EnergyEnd is read only while the hero's node is non-null. Otherwise "0," keeps
                // the per-hero positions aligned.
                if (current7.Value.bNode != null)
                {
                    EnergyEnd = EnergyEnd + current7.Value.EnergyEnd + ",";
                }
                else
                {
                    EnergyEnd += "0,";
                }
                // Each group merges this hero's max and min into the totals with SetMaxMin, and
                // its count and total are simply summed.
                SetMaxMin(ref EnergyAddMax1, ref EnergyAddMin1, current7.Value.EnergyAddMax1, current7.Value.EnergyAddMin1);
                EnergyAddTimeCount1 += current7.Value.EnergyAddTimeCount1;
                EnergyAddTotal1 += current7.Value.EnergyAddTotal1;
                SetMaxMin(ref EnergyAddMax2, ref EnergyAddMin2, current7.Value.EnergyAddMax2, current7.Value.EnergyAddMin2);
                EnergyAddTimeCount2 += current7.Value.EnergyAddTimeCount2;
                EnergyAddTotal2 += current7.Value.EnergyAddTotal2;
                SetMaxMin(ref EnergyAddMax3, ref EnergyAddMin3, current7.Value.EnergyAddMax3, current7.Value.EnergyAddMin3);
                EnergyAddTimeCount3 += current7.Value.EnergyAddTimeCount3;
                EnergyAddTotal3 += current7.Value.EnergyAddTotal3;
                SetMaxMin(ref EnergyAddMax4, ref EnergyAddMin4, current7.Value.EnergyAddMax4, current7.Value.EnergyAddMin4);
                EnergyAddTimeCount4 += current7.Value.EnergyAddTimeCount4;
                EnergyAddTotal4 += current7.Value.EnergyAddTotal4;
                SetMaxMin(ref EnergyAddMax5, ref EnergyAddMin5, current7.Value.EnergyAddMax5, current7.Value.EnergyAddMin5);
                EnergyAddTimeCount5 += current7.Value.EnergyAddTimeCount5;
                EnergyAddTotal5 += current7.Value.EnergyAddTotal5;
                // Adds up this hero's five energy-gain totals, so EnergyGetTotal ends up as the
                // sum of all heroes' gains from every source.
                EnergyGetTotal += current7.Value.EnergyAddTotal1 +
                                    current7.Value.EnergyAddTotal2 +
                                    current7.Value.EnergyAddTotal3 +
                                    current7.Value.EnergyAddTotal4 +
                                    current7.Value.EnergyAddTotal5;
                SetMaxMin(ref EnergyCostMax1, ref EnergyCostMin1, current7.Value.EnergyCostMax1, current7.Value.EnergyCostMin1);
                EnergyCostTotal1 += current7.Value.EnergyCostTotal1;
                EnergyCountTotal1 += current7.Value.EnergyCountTotal1;
                SetMaxMin(ref EnergyCostMax2, ref EnergyCostMin2, current7.Value.EnergyCostMax2, current7.Value.EnergyCostMin2);
                EnergyCostTotal2 += current7.Value.EnergyCostTotal2;
                EnergyCountTotal2 += current7.Value.EnergyCountTotal2;
                EnergyCostTotal += current7.Value.EnergyCostTotal;
            }
        }
        // Pads the per-hero lists to five entries with "0,". With five or more heroes, 5 - num5 is
        // zero or negative, the loop does not run, and the lists keep one entry per hero.
        for (int j = 0; j < 5 - num5; j++)
        {
            SkillCount += "0,";
            SkillHitCount += "0,";
            SkillMissCount += "0,";
            SkillDamageMax1 += "0,";
            SkillDamageMin1 += "0,";
            SkillDamageMax2 += "0,";
            SkillDamageMin2 += "0,";
            SkillDamageMax3 += "0,";
            SkillDamageMin3 += "0,";
            SkillDamageCountMax += "0,";
            SkillDamageCountMin += "0,";
            SkillDamageTotal += "0,";
            AutoSkillCount += "0,";
            AutoSkillHitCount += "0,";
            AutoSkillMissCount += "0,";
            AutoSkillCritCount += "0,";
            AutoSkillDamageMax1 += "0,";
            AutoSkillDamageMin1 += "0,";
            AutoSkillDamageMax2 += "0,";
            AutoSkillDamageMin2 += "0,";
            AutoSkillDamageMax3 += "0,";
            AutoSkillDamageMin3 += "0,";
            AutoSkillDamageCountMax += "0,";
            AutoSkillDamageCountMin += "0,";
            AutoSkillDamageTotal += "0,";
            HeroAttackCount += "0,";
            HeroAttackHitCount += "0,";
            HeroAttackMissCount += "0,";
            HeroAttackCritCount += "0,";
            HeroDamageMax += "0,";
            HeroDamageMin += "0,";
            HeroDamageMax2 += "0,";
            HeroDamageMin2 += "0,";
            HeroAttackCountTotal += "0,";
            HeroEndLive += "0,";
            HeroEndHp += "0,";
            HeroDeathCount = HeroEndLive;
            HeroHitCount += "0,";
            HeroMissCount += "0,";
            HeroHurtCount += "0,";
            HeroHurtMax += "0,";
            HeroHurtMin += "0,";
            HeroHurtTotal += "0,";
            HeroCureCount += "0,";
            HeroCureMax += "0,";
            HeroCureMin += "0,";
            HeroCureTotal += "0,";
            HeroBloodCount += "0,";
            HeroBloodMax += "0,";
            HeroBloodMin += "0,";
            HeroBloodTotal += "0,";
            EnergyInit += "0,";
            EnergyEnd += "0,";
        }

        // Initial HP is taken from the pre-battle snapshot in SvrHeroDatas, not from the combat
        // entries, and is always written as five slots.
        for (i = 0; i < 5; i++)
        {
            if (i < SvrHeroDatas.Count)
            {
                HeroInitHp = HeroInitHp + SvrHeroDatas[i].SvrUserCardHp + ",";
            }
            else
            {
                HeroInitHp += "0,";
            }
        }
        // These minimums are reset to 0 so the max/min merge below treats them as unset and seeds
        // them from the first maximum it sees.
        EnemyAData.EnemyDamageMin = 0;
        EnemyAData.EnemySkillDamageMin1 = 0;
        EnemyAData.EnemySkillDamageMin2 = 0;
        foreach (KeyValuePair<string, CombatData> current5 in RightCombatDatas)
        {
            // The "0" entry (the enemy base) is left out of unit counts, kills, attack and skill
            // figures. It still reaches the HP, hurt and cure aggregates after this block.
            if (current5.Key != "0")
            {
                EnemyCount1 += current5.Value.Count;
                EnemyKill += current5.Value.DeadCount;
                EnemyAData.EnemyAttackCount += current5.Value.NAttCount;
                EnemyAData.EnemyAttackHitCount += current5.Value.NHitCount;
                EnemyAData.EnemyAttackMissCount += current5.Value.NMissCount;
                // Min/max merge in which 0 means "no minimum yet". With entries (NAttMax 50,
                // NAttMin 20) and (80, 10): the first sets max 50, seeds min 50 and then lowers it
                // to 20. The second raises max to 80 and lowers min to 10.
                if (EnemyAData.EnemyDamageMax < current5.Value.NAttMax)
                {
                    EnemyAData.EnemyDamageMax = current5.Value.NAttMax;
                    if (EnemyAData.EnemyDamageMin == 0)
                    {
                        EnemyAData.EnemyDamageMin = EnemyAData.EnemyDamageMax;
                    }
                }
                // A NAttMin of 0 is ignored, so an enemy that never attacked does not pull the
                // minimum to zero.
                if (current5.Value.NAttMin != 0 && EnemyAData.EnemyDamageMin > current5.Value.NAttMin)
                {
                    EnemyAData.EnemyDamageMin = current5.Value.NAttMin;
                }
                SkillCombatData bigSkillData = current5.Value.BigSkillData;
                EnemyAData.EnemySkillCount1 += bigSkillData.SkillCount;
                EnemyAData.EnemySkillHitCount1 += bigSkillData.SkillHitCount;
                EnemyAData.EnemySkillMissCount1 += bigSkillData.SkillMiss;
                if (EnemyAData.EnemySkillDamageMax1 < bigSkillData.SkillDmgMax)
                {
                    EnemyAData.EnemySkillDamageMax1 = bigSkillData.SkillDmgMax;
                    if (EnemyAData.EnemySkillDamageMin1 == 0)
                    {
                        EnemyAData.EnemySkillDamageMin1 = EnemyAData.EnemySkillDamageMax1;
                    }
                }
                // Unlike the normal-attack minimum, a SkillDmgMin of 0 is accepted here and can
                // set the minimum to 0.
                if (EnemyAData.EnemySkillDamageMin1 > bigSkillData.SkillDmgMin)
                {
                    EnemyAData.EnemySkillDamageMin1 = bigSkillData.SkillDmgMin;
                }
                // The string members are overwritten on each entry, so they end holding the values
                // of whichever enemy entry the dictionary enumerates last.
                EnemyAData.EnemySkillDamageCountMax1 = bigSkillData.SkillHitMax.ToString();
                EnemyAData.EnemySkillDamageCountMin1 = bigSkillData.SkillHitMin.ToString();
                EnemyAData.EnemySkillCount2 = bigSkillData.SkillCount.ToString();
                EnemyAData.EnemySkillHitCount2 = bigSkillData.SkillHitCount.ToString();
                EnemyAData.EnemySkillMissCount2 = bigSkillData.SkillMiss.ToString();
                if (EnemyAData.EnemySkillDamageMax2 < bigSkillData.SkillDmgMax)
                {
                    EnemyAData.EnemySkillDamageMax2 = bigSkillData.SkillDmgMax;
                    if (EnemyAData.EnemySkillDamageMin2 == 0)
                    {
                        EnemyAData.EnemySkillDamageMin2 = EnemyAData.EnemySkillDamageMax2;
                    }
                }
                if (EnemyAData.EnemySkillDamageMin2 > bigSkillData.SkillDmgMin)
                {
                    EnemyAData.EnemySkillDamageMin2 = bigSkillData.SkillDmgMin;
                }
                EnemyAData.EnemySkillDamageCountMax2 = bigSkillData.SkillHitMax.ToString();
                EnemyAData.EnemySkillDamageCountMin2 = bigSkillData.SkillHitMin.ToString();
            }
            // HP totals include the base entry. End HP counts only entries whose node is non-null,
            // so an entry with no node counts toward initial HP but not toward end HP.
            EnemyInitHp += current5.Value.MaxHp;
            if (current5.Value.bNode != null)
            {
                EnemyEndHp += (int)current5.Value.bNode.Hp;
            }
            EnemyHurtCount += current5.Value.HurtCount;
            if (EnemyHurtMax < current5.Value.HurtMax)
            {
                EnemyHurtMax = current5.Value.HurtMax;
                if (EnemyHurtMin == 0)
                {
                    EnemyHurtMin = EnemyHurtMax;
                }
            }
            // A HurtMin of 0 is accepted, so an enemy entry that took no damage can set
            // EnemyHurtMin to 0.
            if (EnemyHurtMin > current5.Value.HurtMin)
            {
                EnemyHurtMin = current5.Value.HurtMin;
            }
            EnemyHurtTotal += current5.Value.HurtTotal;
            EnemyCureCount += current5.Value.HealthCount;
            if (EnemyCureMax < current5.Value.HealthMax)
            {
                EnemyCureMax = current5.Value.HealthMax;
                if (EnemyCureMin == 0)
                {
                    EnemyCureMin = EnemyCureMax;
                }
            }
            if (EnemyCureMin > current5.Value.HealthMin)
            {
                EnemyCureMin = current5.Value.HealthMin;
            }
            EnemyCureTotal += current5.Value.HealthTotal;
        }
        // Remaining enemies equal the pre-battle count minus the kills summed from non-base
        // entries. For example, 12 counted and 9 killed leaves 3.
        EnemyCount2 = MaxEnemyCount - EnemyKill;
        // The player base figures come from the "0" entry. Its end HP is "0" when the entry has no
        // node.
        if (LeftCombatDatas.ContainsKey("0"))
        {
            CombatData obj = LeftCombatDatas["0"];
            MyTownData.BuildingStartHp = obj.MaxHp.ToString();
            if (obj.bNode != null)
            {
                MyTownData.BuildingEndHp = obj.bNode.Hp.ToString();
            }
            else
            {
                MyTownData.BuildingEndHp = "0";
            }
            MyTownData.BuildingHurtMax = LeftCombatDatas["0"].HurtMax.ToString();
            MyTownData.BuildingHurtMin = LeftCombatDatas["0"].HurtMin.ToString();
            MyTownData.BuildingHurtCount = LeftCombatDatas["0"].HurtCount.ToString();
            // Clamps the recorded damage to the base's MaxHp and writes the clamped value back
            // into the dictionary entry. For example, MaxHp 5000 and HurtTotal 6200 leaves 5000.
            if (LeftCombatDatas["0"].HurtTotal > LeftCombatDatas["0"].MaxHp)
            {
                LeftCombatDatas["0"].HurtTotal = LeftCombatDatas["0"].MaxHp;
            }
            MyTownData.BuildingHurtTotal = LeftCombatDatas["0"].HurtTotal.ToString();
            MyTownData.BuildingAtkMin = LeftCombatDatas["0"].NAttMin.ToString();
            MyTownData.BuildingAtkMax = LeftCombatDatas["0"].NAttMax.ToString();
            MyTownData.BuildingAtkCount = LeftCombatDatas["0"].NAttCount.ToString();
            MyTownData.BuildingAtkTotal = LeftCombatDatas["0"].NAttTotal.ToString();
            MyTownData.BuildingAreaMax = "6";
        }
        // The enemy base is handled the same way as the player base, including the write-back
        // clamp of HurtTotal to MaxHp.
        if (RightCombatDatas.ContainsKey("0"))
        {
            CombatData obj = RightCombatDatas["0"];
            EnemyTownData.BuildingStartHp = obj.MaxHp.ToString();
            if (obj.bNode != null)
            {
                EnemyTownData.BuildingEndHp = obj.bNode.Hp.ToString();
            }
            else
            {
                EnemyTownData.BuildingEndHp = "0";
            }
            EnemyTownData.BuildingHurtMax = RightCombatDatas["0"].HurtMax.ToString();
            EnemyTownData.BuildingHurtMin = RightCombatDatas["0"].HurtMin.ToString();
            EnemyTownData.BuildingHurtCount = RightCombatDatas["0"].HurtCount.ToString();
            if (RightCombatDatas["0"].HurtTotal > RightCombatDatas["0"].MaxHp)
            {
                RightCombatDatas["0"].HurtTotal = RightCombatDatas["0"].MaxHp;
            }
            EnemyTownData.BuildingHurtTotal = RightCombatDatas["0"].HurtTotal.ToString();
            EnemyTownData.BuildingAtkMin = RightCombatDatas["0"].NAttMin.ToString();
            EnemyTownData.BuildingAtkMax = RightCombatDatas["0"].NAttMax.ToString();
            EnemyTownData.BuildingAtkCount = RightCombatDatas["0"].NAttCount.ToString();
            EnemyTownData.BuildingAtkTotal = RightCombatDatas["0"].NAttTotal.ToString();
            EnemyTownData.BuildingAreaMax = "6";
        }
        // Appends the first after-battle report in fixed order. List fields are marked text so an
        // empty value is "NULL", and single numbers are marked numeric so an empty value is "0".
        StringBuilder stringBuilder = new StringBuilder();
        AppendStrToStrBuilder(stringBuilder, ClientEndTime, false);
        AppendStrToStrBuilder(stringBuilder, ClientVersion, false);
        AppendStrToStrBuilder(stringBuilder, UserIp, false);
        AppendStrToStrBuilder(stringBuilder, Result, true);
        AppendStrToStrBuilder(stringBuilder, RoundEndType, true);
        AppendStrToStrBuilder(stringBuilder, RoundExp, true);
        AppendStrToStrBuilder(stringBuilder, RoundHeroExp, true);
        AppendStrToStrBuilder(stringBuilder, RoundGold, true);
        AppendStrToStrBuilder(stringBuilder, RoundWine, true);
        AppendStrToStrBuilder(stringBuilder, RoundWarPoint1, true);
        AppendStrToStrBuilder(stringBuilder, RoundWarPoint2, true);
        AppendStrToStrBuilder(stringBuilder, DropItemType1, false);
        AppendStrToStrBuilder(stringBuilder, DropItemType2, false);
        AppendStrToStrBuilder(stringBuilder, DropItemType3, false);
        AppendStrToStrBuilder(stringBuilder, RoundTimeUse, true);
        AppendStrToStrBuilder(stringBuilder, RoundAutoTime, true);
        AppendStrToStrBuilder(stringBuilder, SecPauseTimeTotal, true);
        AppendStrToStrBuilder(stringBuilder, SoldierCount1, false);
        AppendStrToStrBuilder(stringBuilder, SoldierCount2, false);
        AppendStrToStrBuilder(stringBuilder, SoldierAttackMin, false);
        AppendStrToStrBuilder(stringBuilder, SoldierAttackMax, false);
        AppendStrToStrBuilder(stringBuilder, SoldierAttackTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SoldierHurtMin, false);
        AppendStrToStrBuilder(stringBuilder, SoldierHurtMax, false);
        AppendStrToStrBuilder(stringBuilder, SoldierHurtTotal.ToString(), true);
        // SoldierHp is a comma list but is flagged numeric, so when empty it goes out as "0"
        // instead of "NULL".
        AppendStrToStrBuilder(stringBuilder, SoldierHp, true);
        AppendStrToStrBuilder(stringBuilder, EnergyInit, false);
        AppendStrToStrBuilder(stringBuilder, EnergyEnd, false);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMax1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMin1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTimeCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTotal1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMax2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMin2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTimeCount2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTotal2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMax3.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMin3.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTimeCount3.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTotal3.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMax4.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMin4.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTimeCount4.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTotal4.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMax5.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddMin5.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTimeCount5.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyAddTotal5.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyGetTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostMax1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostMin1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostTotal1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCountTotal1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostMax2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostMin2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostTotal2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCountTotal2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnergyCostTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, SkillCount, false);
        AppendStrToStrBuilder(stringBuilder, SkillHitCount, false);
        AppendStrToStrBuilder(stringBuilder, SkillMissCount, false);
        AppendStrToStrBuilder(stringBuilder, SkillCritCount, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMax1, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMin1, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMax2, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMin2, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMax3, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageMin3, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageCountMax, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageCountMin, false);
        AppendStrToStrBuilder(stringBuilder, SkillDamageTotal, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillCount, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkill2Count, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkill3Count, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkill4Count, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillHitCount, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillMissCount, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillCritCount, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMax1, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMax2, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMin1, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMin2, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMax3, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageMin3, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageCountMax, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageCountMin, false);
        AppendStrToStrBuilder(stringBuilder, AutoSkillDamageTotal, false);
        AppendStrToStrBuilder(stringBuilder, HeroAttackCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroAttackHitCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroAttackMissCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroAttackCritCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroDamageMax, false);
        AppendStrToStrBuilder(stringBuilder, HeroDamageMin, false);
        AppendStrToStrBuilder(stringBuilder, HeroDamageMax2, false);
        AppendStrToStrBuilder(stringBuilder, HeroDamageMin2, false);
        AppendStrToStrBuilder(stringBuilder, HeroAttackCountTotal, false);
        AppendStrToStrBuilder(stringBuilder, HeroEndLive, false);
        AppendStrToStrBuilder(stringBuilder, HeroDeathCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroInitHp, false);
        AppendStrToStrBuilder(stringBuilder, HeroEndHp, false);
        AppendStrToStrBuilder(stringBuilder, HeroHitCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroMissCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroHurtCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroHurtMax, false);
        AppendStrToStrBuilder(stringBuilder, HeroHurtMin, false);
        AppendStrToStrBuilder(stringBuilder, HeroHurtTotal, false);
        AppendStrToStrBuilder(stringBuilder, HeroCureCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroCureMax, false);
        AppendStrToStrBuilder(stringBuilder, HeroCureMin, false);
        AppendStrToStrBuilder(stringBuilder, HeroCureTotal, false);
        AppendStrToStrBuilder(stringBuilder, HeroBloodCount, false);
        AppendStrToStrBuilder(stringBuilder, HeroBloodMax, false);
        AppendStrToStrBuilder(stringBuilder, HeroBloodMin, false);
        AppendStrToStrBuilder(stringBuilder, HeroBloodTotal, false);
        AppendStrToStrBuilder(stringBuilder, EnemyCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyCount2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyKill.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyInitHp.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyEndHp.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyHurtCount.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyHurtMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyHurtMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyHurtTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyCureCount.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyCureMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyCureMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyCureTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemyAttackCount.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemyAttackHitCount.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemyAttackMissCount.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemyDamageMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemyDamageMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillHitCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillMissCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageMax1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageMin1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageCountMax1, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageCountMin1, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillCount2, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillHitCount2, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillMissCount2, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageMax2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageMin2.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageCountMax2, true);
        AppendStrToStrBuilder(stringBuilder, EnemyAData.EnemySkillDamageCountMin2, true);
		// These 33 positions always carry "0". Keeping their number fixed keeps the town fields
		// that follow at the same offsets in the report.
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, "0", false);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingStartHp, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingEndHp, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingHurtMax, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingHurtMin, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingHurtCount, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingHurtTotal, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingAtkMin, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingAtkMax, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingAtkCount, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingAtkTotal, true);
		AppendStrToStrBuilder(stringBuilder, MyTownData.BuildingAreaMax, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingStartHp, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingEndHp, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingHurtMax, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingHurtMin, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingHurtCount, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingHurtTotal, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingAtkMin, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingAtkMax, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingAtkCount, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingAtkTotal, true);
		AppendStrToStrBuilder(stringBuilder, EnemyTownData.BuildingAreaMax, true);
        string content = stringBuilder.ToString().TrimEnd(new char[]
		{
			'|'
		});
        // Posts the first after-battle report. CreateAfterMsg2 runs right after this, before any
        // response arrives.
        StartCoroutine(AppRoot.GetInstance<NetworkManager>().AfterBattleSecurity1(content, new Action<GameResponseBase>(get)));
    }

    /// <summary>
    /// Resets the buff and debuff fields of the second after-battle report. String lists start
    /// empty because they are appended per hero, and ints start at 0 because they are summed or
    /// max-merged.
    /// </summary>
    private void InitAfterBattle()
    {
        AddAttackCount1 = string.Empty;
        AddAttackCount2 = string.Empty;
        AddAttackMax = string.Empty;
        AddAttackMin = string.Empty;
        AddAttackTimeMax = string.Empty;
        AddAttackTimeMin = string.Empty;
        AddDefenseCount = string.Empty;
        AddDefenseCount1 = string.Empty;
        AddDefenseMax = string.Empty;
        AddDefenseMin = string.Empty;
        AddDefenseTimeMax = string.Empty;
        AddDefenseTimeMin = string.Empty;
        AddDefenseTimeTotal = string.Empty;
        AddCritCount1 = string.Empty;
        AddCritCount2 = string.Empty;
        AddCritMax = string.Empty;
        AddCritMin = string.Empty;
        AddCritTimeMax = string.Empty;
        AddCritTimeMin = string.Empty;
        AddReflectionCount = string.Empty;
        AddReflectionCount1 = string.Empty;
        AddReflectionMax = string.Empty;
        AddReflectionMin = string.Empty;
        AddReflectionTimeMax = string.Empty;
        AddReflectionTimeMin = string.Empty;
        AddReflectionTimeTotal = string.Empty;
        AddEnergyCount = string.Empty;
        AddEnergyCount1 = string.Empty;
        AddEnergyCountMax = string.Empty;
        AddEnergyCountMin = string.Empty;
        AddEnergyMax = string.Empty;
        AddEnergyMin = string.Empty;
        AddEnergyTotal = string.Empty;
        NoMoveCount = string.Empty;
        NoMoveCount1 = 0;
        NoMoveCountMax = 0;
        NoMoveCountMin = 0;
        NoMoveTimeMax = 0;
        NoMoveTimeMin = 0;
        NoMoveTimeTotal = 0;
        NoAttackCount = string.Empty;
        NoAttackCount1 = 0;
        NoAttackCountMax = 0;
        NoAttackCountMin = 0;
        NoAttackTimeMax = 0;
        NoAttackTimeMin = 0;
        NoAttackTimeTotal = 0;
        ReduceEnergyCount = string.Empty;
        ReduceEnergyCount1 = 0;
        ReduceEnergyCountMax = 0;
        ReduceEnergyCountMin = 0;
        ReduceEnergyMax = 0;
        ReduceEnergyMin = 0;
        ReduceEnergyTotal = 0;
        ReduceAttackCount = string.Empty;
        ReduceAttackCount1 = 0;
        ReduceAttackCountMax = 0;
        ReduceAttackCountMin = 0;
        ReduceAttackMax = 0;
        ReduceAttackMin = 0;
        ReduceAttackTimeMax = 0;
        ReduceAttackTimeMin = 0;
        ReduceAttackTimeTotal = 0;
        EasyHurtRateCount = string.Empty;
        EasyHurtRateCount1 = 0;
        EasyHurtRateCountMax = 0;
        EasyHurtRateCountMin = 0;
        EasyHurtRateMax = 0;
        EasyHurtRateMin = 0;
        EasyHurtRateTimeMax = 0;
        EasyHurtRateTimeMin = 0;
        EasyHurtRateTimeTotal = 0;
        ReduceDefenseCount = string.Empty;
        ReduceDefenseCount1 = 0;
        ReduceDefenseCountMax = 0;
        ReduceDefenseCountMin = 0;
        ReduceDefenseMax = 0;
        ReduceDefenseMin = 0;
        ReduceDefenseTimeMax = 0;
        ReduceDefenseTimeMin = 0;
        ReduceDefenseTimeTotal = 0;
        ReducePoisonCount = string.Empty;
        PoisonCount1 = 0;
        PoisonCountMax = 0;
        PoisonCountMin = 0;
        PoisonMax = 0;
        PoisonMin = 0;
        PoisonTimeMax = 0;
        PoisonTimeMin = 0;
        PoisonTimeTotal = 0;
        PoisonDamageTotal = 0;
    }

    /// <summary>
    /// Builds the second after-battle report from each hero's buff and debuff data on the player
    /// side and each entry's debuff data on the enemy side. It adds the average frame rate, posts
    /// the report, and then clears both combat dictionaries.
    /// </summary>
    private void CreateAfterMsg2(IBattleArg arg)
    {
        InitAfterBattle();
        int num = 0;
        foreach (KeyValuePair<string, CombatData> current in LeftCombatDatas)
        {
            if (current.Value.IsHero)
            {
                // Each hero adds one "value," to every list. Several Max/Min list pairs receive
                // the same source value, for example AddAttack for both AddAttackMax and
                // AddAttackMin.
                BuffCombatData buffData = current.Value.BuffData;
                DeBuffCombatData debuffData = current.Value.DebuffData;
                AddAttackCount1 = AddAttackCount1 + buffData.AddAttackCount1 + ",";
                AddAttackCount2 = AddAttackCount2 + buffData.AddAttackCount2 + ",";
                AddAttackMax = AddAttackMax + buffData.AddAttack + ",";
                AddAttackMin = AddAttackMin + buffData.AddAttack + ",";
                AddAttackTimeMax = AddAttackTimeMax + buffData.AddAttackTime + ",";
                AddAttackTimeMin = AddAttackTimeMin + buffData.AddAttackTime + ",";
                AddDefenseCount = AddDefenseCount + buffData.AddDefenseCount + ",";
                AddDefenseCount1 = AddDefenseCount1 + buffData.AddDefenseCount1 + ",";
                AddDefenseMax = AddDefenseMax + buffData.AddDefense + ",";
                AddDefenseMin = AddDefenseMin + buffData.AddDefense + ",";
                AddDefenseTimeMax = AddDefenseTimeMax + buffData.AddDefenseTime + ",";
                AddDefenseTimeMin = AddDefenseTimeMin + buffData.AddDefenseTime + ",";
                AddDefenseTimeTotal = AddDefenseTimeTotal + buffData.AddDefenseTimeTotal + ",";
                AddCritCount1 = AddCritCount1 + buffData.AddCritCount1 + ",";
                AddCritCount2 = AddCritCount2 + buffData.AddCritCount2 + ",";
                AddCritMax = AddCritMax + buffData.AddCritMax + ",";
                AddCritMin = AddCritMin + buffData.AddCritMin + ",";
                AddCritTimeMax = AddCritTimeMax + buffData.AddCritTime + ",";
                AddCritTimeMin = AddCritTimeMin + buffData.AddCritTime + ",";
                AddReflectionCount = AddReflectionCount + buffData.AddReflectionCount + ",";
                AddReflectionCount1 = AddReflectionCount1 + buffData.AddReflectionCount1 + ",";
                AddReflectionMax = AddReflectionMax + buffData.AddReflectionMax + ",";
                AddReflectionMin = AddReflectionMin + buffData.AddReflectionMin + ",";
                AddReflectionTimeMax = AddReflectionTimeMax + buffData.AddReflectionTime + ",";
                AddReflectionTimeMin = AddReflectionTimeMin + buffData.AddReflectionTime + ",";
                AddReflectionTimeTotal = AddReflectionTimeTotal + buffData.AddReflectionTimeTotal + ",";
                AddEnergyCount = AddEnergyCount + buffData.AddEnergyCount + ",";
                AddEnergyCount1 = AddEnergyCount1 + buffData.AddEnergyCount1 + ",";
                AddEnergyCountMax = AddEnergyCountMax + buffData.AddEnergyCountMax + ",";
                AddEnergyCountMin = AddEnergyCountMin + buffData.AddEnergyCountMax + ",";
                AddEnergyMax = AddEnergyMax + buffData.AddEnergyMax + ",";
                AddEnergyMin = AddEnergyMin + buffData.AddEnergyMax + ",";
                AddEnergyTotal = AddEnergyTotal + buffData.AddEnergyTotal + ",";
                NoMoveCount = NoMoveCount + debuffData.NoMoveCount + ",";
                // These CountMax/CountMin fields act as flags: they become 1 once any hero has at
                // least one such debuff, whatever the count, and otherwise stay 0.
                if (debuffData.NoMoveCount > 0)
                {
                    NoMoveCountMax = 1;
                    NoMoveCountMin = 1;
                }
                NoAttackCount = NoAttackCount + debuffData.NoAttackCount + ",";
                if (debuffData.NoAttackCount > 0)
                {
                    NoAttackCountMax = 1;
                    NoAttackCountMin = 1;
                }
                ReduceEnergyCount = ReduceEnergyCount + debuffData.ReduceEnergyCount + ",";
                if (debuffData.ReduceEnergyCount > 0)
                {
                    ReduceEnergyCountMax = 1;
                    ReduceEnergyCountMin = 1;
                }
                ReduceAttackCount = ReduceAttackCount + debuffData.ReduceAttackCount + ",";
                if (debuffData.ReduceAttackCount > 0)
                {
                    ReduceAttackCountMax = 1;
                    ReduceAttackCountMin = 1;
                }
                EasyHurtRateCount = EasyHurtRateCount + debuffData.EasyHurtRateCount + ",";
                if (debuffData.EasyHurtRateCount > 0)
                {
                    EasyHurtRateCountMax = 1;
                    EasyHurtRateCountMin = 1;
                }
                ReduceDefenseCount = ReduceDefenseCount + debuffData.ReduceDefenseCount + ",";
                if (debuffData.ReduceDefenseCount > 0)
                {
                    ReduceDefenseCountMax = 1;
                    ReduceDefenseCountMin = 1;
                }
                ReducePoisonCount = ReducePoisonCount + debuffData.ReducePoisonCount + ",";
                if (debuffData.ReducePoisonCount > 0)
                {
                    PoisonCountMax = 1;
                    PoisonCountMin = 1;
                }
            }
        }
        // Every enemy-side entry is read here, including the "0" base entry, because this loop has
        // no key filter.
        foreach (KeyValuePair<string, CombatData> current2 in RightCombatDatas)
        {
            DeBuffCombatData debuffData = current2.Value.DebuffData;
            NoMoveCount1 += debuffData.NoMoveCount1;
            if (NoMoveTimeMax < debuffData.NoMoveTimeMax)
            {
                NoMoveTimeMax = debuffData.NoMoveTimeMax;
            }
            // The minimum is set to the running maximum after each entry, so it always ends equal
            // to the maximum. With per-entry values 2, 5 and 3, Max and Min both end at 5 and the
            // total is 10.
            NoMoveTimeMin = NoMoveTimeMax;
            NoMoveTimeTotal += debuffData.NoMoveTimeMax;
            NoAttackCount1 += debuffData.NoAttackCount1;
            if (NoAttackTimeMax < debuffData.NoAttackTimeMax)
            {
                NoAttackTimeMax = debuffData.NoAttackTimeMax;
            }
            NoAttackTimeMin = NoAttackTimeMax;
            NoAttackTimeTotal += debuffData.NoAttackTimeMax;
            ReduceEnergyCount1 += debuffData.ReduceEnergyCount1;
            if (ReduceEnergyMax < debuffData.ReduceEnergyMax)
            {
                ReduceEnergyMax = debuffData.ReduceEnergyMax;
            }
            ReduceEnergyMin = ReduceEnergyMax;
            ReduceEnergyTotal += debuffData.ReduceEnergyMax;
            ReduceAttackCount1 += debuffData.ReduceAttackCount1;
            if (ReduceAttackMax < debuffData.ReduceAttackMax)
            {
                ReduceAttackMax = debuffData.ReduceAttackMax;
            }
            ReduceAttackMin = ReduceAttackMax;
            ReduceAttackTimeTotal += debuffData.ReduceAttackMax;
            EasyHurtRateCount1 += debuffData.EasyHurtRateCount1;
            if (EasyHurtRateMax < debuffData.EasyHurtRateMax)
            {
                EasyHurtRateMax = debuffData.EasyHurtRateMax;
            }
            EasyHurtRateMin = EasyHurtRateMax;
            EasyHurtRateTimeTotal += debuffData.EasyHurtRateMax;
            ReduceDefenseCount1 += debuffData.ReduceDefenseCount1;
            if (ReduceDefenseMax < debuffData.ReduceDefenseMax)
            {
                ReduceDefenseMax = debuffData.ReduceDefenseMax;
            }
            ReduceDefenseMin = ReduceDefenseMax;
            ReduceDefenseTimeTotal += debuffData.ReduceDefenseMax;
            PoisonCount1 += debuffData.PoisonCount1;
            if (PoisonMax < debuffData.PoisonMax)
            {
                PoisonMax = debuffData.PoisonMax;
            }
            PoisonMin = PoisonMax;
            PoisonDamageTotal += debuffData.PoisonMax;
        }
        StringBuilder stringBuilder = new StringBuilder();
        AppendStrToStrBuilder(stringBuilder, AddAttackCount1, false);
        AppendStrToStrBuilder(stringBuilder, AddAttackCount2, false);
        AppendStrToStrBuilder(stringBuilder, AddAttackMax, false);
        AppendStrToStrBuilder(stringBuilder, AddAttackMin, false);
        AppendStrToStrBuilder(stringBuilder, AddAttackTimeMax, false);
        AppendStrToStrBuilder(stringBuilder, AddAttackTimeMin, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseCount, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseCount1, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseMax, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseMin, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseTimeMax, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseTimeMin, false);
        AppendStrToStrBuilder(stringBuilder, AddDefenseTimeTotal, false);
        AppendStrToStrBuilder(stringBuilder, AddCritCount1, false);
        AppendStrToStrBuilder(stringBuilder, AddCritCount2, false);
        AppendStrToStrBuilder(stringBuilder, AddCritMax, false);
        AppendStrToStrBuilder(stringBuilder, AddCritMin, false);
        AppendStrToStrBuilder(stringBuilder, AddCritTimeMax, false);
        AppendStrToStrBuilder(stringBuilder, AddCritTimeMin, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionCount, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionCount1, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionMax, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionMin, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionTimeMax, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionTimeMin, false);
        AppendStrToStrBuilder(stringBuilder, AddReflectionTimeTotal, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyCount, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyCount1, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyCountMax, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyCountMin, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyMax, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyMin, false);
        AppendStrToStrBuilder(stringBuilder, AddEnergyTotal, false);
        AppendStrToStrBuilder(stringBuilder, NoMoveCount, false);
        AppendStrToStrBuilder(stringBuilder, NoMoveCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoMoveCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoMoveCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoMoveTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoMoveTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoMoveTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackCount, false);
        AppendStrToStrBuilder(stringBuilder, NoAttackCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, NoAttackTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyCount, false);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceEnergyTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackCount, false);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceAttackTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateCount, false);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, EasyHurtRateTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseCount, false);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReduceDefenseTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, ReducePoisonCount, false);
        AppendStrToStrBuilder(stringBuilder, PoisonCount1.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonCountMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonCountMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonTimeMax.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonTimeMin.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonTimeTotal.ToString(), true);
        AppendStrToStrBuilder(stringBuilder, PoisonDamageTotal.ToString(), true);
        // A GameObject tagged "battle" carrying a BattleFPS component must exist when this runs,
        // or the lookup returns null and the next line throws. Its average FPS is the last field
        // of the report.
        GameObject gameObject = GameObject.FindGameObjectWithTag("battle");
        BattleFPS component = gameObject.GetComponent<BattleFPS>();
        AppendStrToStrBuilder(stringBuilder, (component.GetAverageFPS()).ToString(), true);
        string content = stringBuilder.ToString().TrimEnd(new char[]
		{
			'|'
		});
        // The dictionaries are cleared after the post starts. Anything that reads them, such as
        // GetAfterAttData or GetServerSecurity, must run before this point to see the battle's
        // data.
        StartCoroutine(AppRoot.GetInstance<NetworkManager>().AfterBattleSecurity2(content, new Action<GameResponseBase>(get)));
        LeftCombatDatas.Clear();
        RightCombatDatas.Clear();
    }

    /// <summary>
    /// Shared callback for all three reports. It ignores the server response, so failures are
    /// neither retried nor reported here.
    /// </summary>
    private void get(GameResponseBase obj)
    {
    }

    /// <summary>
    /// Writes one field followed by "|". A null or empty value becomes "0|" when isInt is set, and
    /// "NULL|" otherwise. Trailing commas are stripped first, so "3,5," becomes "3,5|" and "1,,"
    /// becomes "1|". Values are not escaped, so field boundaries rely on no value containing "|".
    /// </summary>
    private void AppendStrToStrBuilder(StringBuilder strBuilder, string str, bool isInt = false)
    {
        if (string.IsNullOrEmpty(str))
        {
            if (isInt)
            {
                strBuilder.Append("0|");
            }
            else
            {
                strBuilder.Append("NULL|");
            }
        }
        else
        {
            str = str.TrimEnd(new char[]
            {
                ','
            });
            strBuilder.Append(str + "|");
        }
    }

    /// <summary>
    /// Entry point after a battle. It resets the after fields, fills metadata, rewards and timings,
    /// and then sends both after-battle reports in order.
    /// </summary>
    public void CreateAfterBattle(BattleRewardRes obj, IBattleArg arg)
    {
        // Only won battles produce after-battle reports. A lost battle returns here, and the
        // combat dictionaries are not cleared on that path.
        if (!arg.IsWin)
        {
            return;
        }
        InitAfterBattle1();
        ClientEndTime = DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
        ClientVersion = LocalStoreData.SGame.VersionName + "." + LocalStoreData.SGame.VersionCode;
        // Reads the local address from Unity's legacy Network API, so this is the device's own IP
        // as Unity reports it.
        UserIp = Network.player.ipAddress;
        Result = "0";
        RoundEndType = ((!arg.IsWin) ? "1" : "0");

        //获取打开关卡奖励物品内容
        if (obj != null)
        {
            // The same exp value is used for both the round exp and the hero exp fields.
            RoundExp = obj.exp.ToString();
            RoundHeroExp = obj.exp.ToString();

            RoundGold = obj.gold.ToString();
            RoundWine = string.Empty;
            RoundWarPoint1 = obj.tokens.ToString();
            RoundWarPoint2 = obj.honor.ToString();

            // Dropped items are grouped by config PropType: 6 into DropItemType1, 1 into
            // DropItemType2 and 2 into DropItemType3. Other types are not reported. Each item id
            // must have a PropConfigItem, because the result is used without a null check.
            if (obj.items != null)
            {
                foreach (SerBagPropData item in obj.items)
                {
                    PropConfigItem config2 = ConfigManager.GetConfig<PropConfigItem>(item.item_id);

                    if (config2.PropType == 6)
                    {
                        DropItemType1 = DropItemType1 + item.item_id + ",";
                    }
                    else if (config2.PropType == 1)
                    {
                        DropItemType2 = DropItemType2 + item.item_id + ",";
                    }
                    else if (config2.PropType == 2)
                    {
                        DropItemType3 = DropItemType3 + item.item_id + ",";
                    }
                }
            }
        }
        CacheData instance = AppRoot.GetInstance<CacheData>();
        // Both timers are truncated to whole units before being stored as text, so 93.7 becomes
        // "93".
        RoundTimeUse = ((int)instance.curTime).ToString();
        RoundAutoTime = ((int)instance.autoTime).ToString();
        SecPauseTimeTotal = string.Empty;
        // The order matters: CreateAfterMsg2 clears LeftCombatDatas and RightCombatDatas after
        // posting, so CreateAfterMsg1 has to read them first.
        CreateAfterMsg1(arg);
        CreateAfterMsg2(arg);
    }

    /// <summary>
    /// Merges one defender dictionary into the enemy HP and attack min/max/total fields and appends
    /// one info string per defender. HP values 300, 120 and 500 give max 300 with min seeded to
    /// 300, then min 120, then max 500, for a total of 920. The attack minimum is also taken from
    /// AtkMax.
    /// </summary>
    private void BuildEnemyData(Dictionary<int, BattleNodeData> defLst)
    {
        if (defLst == null)
        {
            return;
        }
        foreach (KeyValuePair<int, BattleNodeData> current in defLst)
        {
            if (SvrEmenyHpMax < (int)current.Value.HP)
            {
                SvrEmenyHpMax = (int)current.Value.HP;
                if (SvrEmenyHpMin == 0)
                {
                    SvrEmenyHpMin = SvrEmenyHpMax;
                }
            }
            if (SvrEmenyHpMin > (int)current.Value.HP)
            {
                SvrEmenyHpMin = (int)current.Value.HP;
            }
            if (SvrEmenyAttackMax < (int)current.Value.AtkMax)
            {
                SvrEmenyAttackMax = (int)current.Value.AtkMax;
                if (SvrEmenyAttackMin == 0)
                {
                    SvrEmenyAttackMin = SvrEmenyAttackMax;
                }
            }
            if (SvrEmenyAttackMin > (int)current.Value.AtkMax)
            {
                SvrEmenyAttackMin = (int)current.Value.AtkMax;
            }
            SvrEmenyHpTotal += (int)current.Value.HP;

            // Builds the six-value "AtkMax,HP,Def,Dge,Crt,Hit" string. The server reads it by
            // position, so the order must stay fixed.
            SvrEmenyInfos.Add(string.Concat(new object[]
			{
				current.Value.AtkMax,
				",",
				current.Value.HP,
				",",
				current.Value.Def,
				",",
				current.Value.Dge,
				",",
				current.Value.Crt,
				",",
				current.Value.Hit
			}));
        }
    }

    /// <summary>
    /// Returns three strings: HeroHpMax from the pre-battle snapshot, the highest NAttMax and the
    /// highest NAttCrtMax over every LeftCombatDatas entry, including the base. The placeholder "1"
    /// values are always overwritten. After CreateAfterMsg2 has cleared the dictionary, the last
    /// two are "0".
    /// </summary>
    public string[] GetAfterAttData()
    {
        int num = 0;
        int num2 = 0;
        foreach (KeyValuePair<string, CombatData> current in LeftCombatDatas)
        {
            if (num < current.Value.NAttMax)
            {
                num = current.Value.NAttMax;
            }
            if (num2 < current.Value.NAttCrtMax)
            {
                num2 = current.Value.NAttCrtMax;
            }
        }
        string[] array = new string[3];
        array[0] = "1";
        array[1] = "1";
        array[2] = "1";
        string[] array2 = array;
        array2[0] = HeroHpMax.ToString();
        array2[1] = num.ToString();
        array2[2] = num2.ToString();
        return array2;
    }

    /// <summary>
    /// Reads the damage recorded under key "0" in ServerData.dic, and returns 0 when that entry is
    /// absent, for example right after ClearCombatDatas.
    /// </summary>
    public int GetBossDmg()
    {
        if (ServerData.dic.ContainsKey("0"))
        {
            return ServerData.dic["0"].HurtDmg;
        }
        return 0;
    }
    /// <summary>
    /// Holds the data that GetServerSecurity serialises. Its dic is emptied by ClearCombatDatas
    /// along with the two combat dictionaries.
    /// </summary>
    public ServerSecurity ServerData = new ServerSecurity();

    /// <summary>
    /// Rounds each AttData2 value to two decimals in place, for example 12.3456 becomes 12.35, so
    /// the stored data itself changes. It then sums enemy attack totals into ServerData and returns
    /// the whole ServerData object as JSON built by LitJson.
    /// </summary>
    public string GetServerSecurity()
    {
        foreach (KeyValuePair<string, AttackServerSecurity2> current in ServerData.dic)
        {
            for (int i = 0; i < current.Value.AttData2.Count; i++)
            {
                current.Value.AttData2[i] = (float)Mathf.Round(current.Value.AttData2[i] * 100f) / 100f;
            }
        }
        int num = 0;
        // EnemyAtkMin is seeded from the first entry when it is 0 and then lowered by any smaller
        // non-zero NomalAtkMax. It is not reset here, so repeated calls keep merging against the
        // stored value. The damage total includes the "0" entry.
        foreach (KeyValuePair<string, CombatData> current2 in RightCombatDatas)
        {
            num += current2.Value.NAttTotal;
            if (ServerData.EnemyAtkMin == 0)
            {
                ServerData.EnemyAtkMin = current2.Value.NomalAtkMax;
            }
            else if (current2.Value.NomalAtkMax != 0 && current2.Value.NomalAtkMax < ServerData.EnemyAtkMin)
            {
                ServerData.EnemyAtkMin = current2.Value.NomalAtkMax;
            }
        }
        ServerData.EnemyDmgTotal = num;
        string jsonData = JsonMapper.ToJson(ServerData);

        return jsonData;
    }

    /// <summary>
    /// Same max/min merge as the inline blocks: a is the maximum, and b is the minimum with 0
    /// meaning unset. Inputs 40, 25 and 60 give a = 40, b = 40, then b = 25, then a = 60, leaving a
    /// 60 and b 25. An input of 0 lowers a set minimum to 0.
    /// </summary>
    public void GetMaxMinNum(ref int a, ref int b, int num)
    {
        if (a < num)
        {
            a = num;
            if (b == 0)
            {
                b = num;
            }
        }
        if (b > num)
        {
            b = num;
        }
    }
    /// <summary>
    /// Raises max to maxNum when larger. min is taken from minNum while it is still 0, and after
    /// that only non-zero minNum values can lower it. With inputs (10, 4), (8, 0) and (12, 6), the
    /// result is max 12 and min 4.
    /// </summary>
    private void SetMaxMin(ref int max, ref int min, int maxNum, int minNum)
    {
        max = Mathf.Max(max, maxNum);
        if (min == 0)
        {
            min = minNum;
        }
        else if (minNum != 0)
        {
            min = Mathf.Min(min, minNum);
        }
    }
}
