using System.Collections.Generic;

/// <summary>
/// One fighter's record in the JSON attack summary (GameBattleSecurity.GetServerSecurity): its
/// max hp, each normal hit given (AttData) and taken (HutData) as text rows, its skill casts keyed
/// "b"/"s" + count ([anger, hit rows, anger at cast]), the attack interval and distance range
/// (AttData2: min interval, max interval, min distance, max distance), heal and damage totals and
/// what its buffs added.
/// </summary>
public class AttackServerSecurity2
{
    public string Hp;
    public List<List<string>> AttData = new List<List<string>>();
    public List<List<string>> HutData = new List<List<string>>();
    public Dictionary<string, List<object>> SkillData = new Dictionary<string, List<object>>();
    public List<float> AttData2 = new List<float>();
    public int HealHp;
    public int HurtDmg;
    public int BuffAddHp;
    public int BuffAddAgi;
    public int BuffAddAtk;
    public int BuffAddCti;
    public int BuffAddDef;
    public int BuffAddDmg;
    public int BuffCriPro;
    public int BuffDodgePro;
    public int BuffHitPro;
    public int BuffPlusCriDmg;
    public int BuffSubDmg1;
    public int BuffSubDmg2;
}
