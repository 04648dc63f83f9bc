/// <summary>
/// One fighter's statistics of the debuffs it took (easy hurt, no attack, no move, poison, lower
/// attack/defence/energy): how often, how much and how long.
/// </summary>
public class DeBuffCombatData
{
    public int EasyHurtRateCount;
    public int EasyHurtRateCount1;
    public int EasyHurtRateMax;
    public int NoAttackCount;
    public int NoAttackCount1;
    public int NoAttackTimeMax;
    public int NoMoveCount;
    public int NoMoveCount1;
    public int NoMoveTimeMax;
    public int PoisonCount1;
    public int PoisonMax;
    public int ReduceAttackCount;
    public int ReduceAttackCount1;
    public int ReduceAttackMax;
    public int ReduceAttackMin;
    public int ReduceAttackTimeTotal;
    public int ReduceDefenseCount;
    public int ReduceDefenseCount1;
    public int ReduceDefenseMax;
    public int ReduceDefenseMin;
    public int ReduceDefenseTimeMax;
    public int ReduceDefenseTimeMin;
    public int ReduceDefenseTimeTotal;
    public int ReduceEnergyCount;
    public int ReduceEnergyCount1;
    public int ReduceEnergyMax;
    public int ReducePoisonCount;
}
