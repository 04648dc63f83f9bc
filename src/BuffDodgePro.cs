/*
 * Dodge buff. Coefficient is stored in Dodge, the buff registers under its cover id, and the
 * truncated value is added to BuffDodgePro in the security record for left-side HeroType 0 units.
 * Records are keyed by HeroID plus "_em" when employed, so an employed copy is tracked apart from
 * the regular one. The first buff creates the record and writes MaxHp into it.
 */
using UnityEngine;
using ProtoBuf;
using System.Security.Cryptography;
public class BuffDodgePro : BuffStatus
{
    public float Dodge;
    public override void Calculation()
    {
        Dodge = Coefficient;

    }

    public override void AttachBuff()
    {
        Calculation();
        BNode.AddBuff(bci.CoverID, this);
        AddServerSecurity();
    }

    private void AddServerSecurity()
    {
        string key = BNode.OriData.HeroID.ToString();
        if (BNode.IsEmploy)
        {
            key += "_em";
        }

        if (BNode.OriData.HeroType == 0)
        {
            if (BNode.IsLeft)
            {
                if (BNode.OriData.HeroType == 0 && !BNode.GameSecurity.ServerData.dic.ContainsKey(key))
                {
                    AttackServerSecurity2 cd = new AttackServerSecurity2();
                    BNode.GameSecurity.ServerData.dic.Add(key, cd);
                    // Repeated dodge buffs on one unit accumulate: values of 5 and 8 give a total
                    // of 13.
                    cd.BuffDodgePro += (int)Dodge;
                    cd.Hp = BNode.OriData.MaxHp.ToString();
                }
                else
                {
                    AttackServerSecurity2 cd = BNode.GameSecurity.ServerData.dic[key];
                    cd.BuffDodgePro += (int)Dodge;
                }
            }
        }
    }
}
