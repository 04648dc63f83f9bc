/*
 * Damage-bonus buff. Calculation copies Coefficient and the percentage flag from the config, and
 * AttachBuff registers the buff on its node. The bonus, truncated to int, is then added to the
 * unit's AttackServerSecurity2 record. Only left-side units of HeroType 0 get a record, which is
 * created on first use.
 */
using UnityEngine;
using ProtoBuf;
using System.Security.Cryptography;
public class BuffAddDmg : BuffStatus
{
    public bool bPercentage;
    public float addDmg;

    public override void Calculation()
    {
        addDmg = Coefficient;
        bPercentage = bci.Percentage;
    }

    public override void AttachBuff()
    {    
        Calculation();   
        BNode.AddBuff(bci.CoverID, this);
        AddServerSecurity();
    }
    private void AddServerSecurity()
    {
        // Employed units get an "_em" suffix, so hero 12 and employed hero 12 keep separate
        // records, "12" and "12_em".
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
                    // The cast truncates, so a bonus of 7.8 adds 7.
                    cd.BuffAddDmg += (int)addDmg;
                }
                else
                {
                    AttackServerSecurity2 cd = BNode.GameSecurity.ServerData.dic[key];
                    cd.BuffAddDmg += (int)addDmg;
                }
            }
        }
    }

}
