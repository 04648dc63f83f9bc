/// <summary>
/// One fighter's statistics of the buffs it gained (attack, crit, defence, energy, reflection):
/// how often, how much and how long.
/// </summary>
public class BuffCombatData
{
    public int AddAttack;
    public int AddAttackCount1;
    public int AddAttackCount2;
    public int AddAttackTime;
    public int AddCritCount1;
    public int AddCritCount2;
    public int AddCritMax;
    public int AddCritMin;
    public int AddCritTime;
    public int AddDefense;
    public int AddDefenseCount;
    public int AddDefenseCount1;
    public int AddDefenseTime;
    public int AddDefenseTimeTotal;
    public int AddEnergyCount;
    public int AddEnergyCount1;
    public int AddEnergyCountMax;
    public int AddEnergyMax;
    public int AddEnergyTotal;
    public int AddReflectionCount;
    public int AddReflectionCount1;
    public int AddReflectionMax;
    public int AddReflectionMin;
    public int AddReflectionTime;
    public int AddReflectionTimeTotal;
}
