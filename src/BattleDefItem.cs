using System;

/// <summary>
/// One unit of a stage's level file: which model (CfgID), where it stands (Pos: up to 10 is the
/// front line, above is the back line), its level, size and stats.
/// </summary>
[Serializable]
public class BattleDefItem
{
    public string CfgID;
    public int Pos;
    public int Lv = 1;
    public float Size = 1f;
    public bool IsBoss;
    public int MaxHp;
    public int AtkMax;
    public int Def;
    public float Dge;
    public float Crt;
    public float Hit;
}
