/// <summary>
/// One fighter kind's statistics for the after-battle security records, kept per side in
/// GameBattleSecurity.LeftCombatDatas / RightCombatDatas. Count is how many fighters share it,
/// bNode the first of them. Energy fields: 1 attack, 2 kills, 3 time, 4 skills, 5 hits taken.
/// Max/min pairs use 0 for "not set".
/// </summary>
public class CombatData
{
    public BattleNode bNode;
    public bool IsHero;
    public int Count;
    public int DeadCount;
    public int MaxHp;
    public int NomalAtkMax;

    public int NAttCount;
    public int NHitCount;
    public int NMissCount;
    public int NCrtCount;
    public int NAttMax;
    public int NAttMin;
    public int NAttTotal;
    public int NAttCrtMax;

    public int HurtCount;
    public int HurtMax;
    public int HurtMin;
    public int HurtTotal;
    public int HurtMaxCount;
    public int HurtMinCount;

    public int HealthCount;
    public int HealthMax;
    public int HealthMin;
    public int HealthTotal;

    public int VampireCount;
    public int VampireMax;
    public int VampireMin;
    public int VampireTotal;

    public int EnergyInit;
    public int EnergyEnd;
    public int EnergyAddMax1;
    public int EnergyAddMin1;
    public int EnergyAddTimeCount1;
    public int EnergyAddTotal1;
    public int EnergyAddMax2;
    public int EnergyAddMin2;
    public int EnergyAddTimeCount2;
    public int EnergyAddTotal2;
    public int EnergyAddMax3;
    public int EnergyAddMin3;
    public int EnergyAddTimeCount3;
    public int EnergyAddTotal3;
    public int EnergyAddMax4;
    public int EnergyAddMin4;
    public int EnergyAddTimeCount4;
    public int EnergyAddTotal4;
    public int EnergyAddMax5;
    public int EnergyAddMin5;
    public int EnergyAddTimeCount5;
    public int EnergyAddTotal5;
    public int EnergyCostMax1;
    public int EnergyCostMin1;
    public int EnergyCostTotal1;
    public int EnergyCountTotal1;
    public int EnergyCostMax2;
    public int EnergyCostMin2;
    public int EnergyCostTotal2;
    public int EnergyCountTotal2;
    public int EnergyCostTotal;

    public SkillCombatData BigSkillData = new SkillCombatData();
    public SkillCombatData SmallSkillData = new SkillCombatData();
    public BuffCombatData BuffData = new BuffCombatData();
    public DeBuffCombatData DebuffData = new DeBuffCombatData();
}
