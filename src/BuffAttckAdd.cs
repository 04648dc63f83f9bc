/*
 * On-attack proc buff. DoAttack rolls a chance and, on success, applies the configured buff at
 * this unit's level, either to this unit or to the unit it hurt.
 */
using UnityEngine;
using ProtoBuf;

public class BuffAttckAdd : BuffStatus
{
    bool isAddSelf = false;
    float probabilityActive;
    int buffid;

    public override void Calculation()
    {
        // BuffType 16 targets this unit and 17 the hurt unit; any other type detaches at once.
        if (bci.BuffType == 16)
            isAddSelf = true;
        else if (bci.BuffType == 17)
            isAddSelf = false;
        else
            DettchBuff();

        probabilityActive = bci.HpCheck;
        buffid = bci.AddBuffID;
        
    }

    public void DoAttack(BattleNode hurtNode)
    {
        // Integer Random.Range excludes the upper bound, giving 0 to 99, so HpCheck acts as a
        // percent: 30 triggers on 30 of the 100 values.
        int nPoint = UnityEngine.Random.Range(0, 100);
        if (nPoint < probabilityActive)
        {
            EffectManager em = AppRoot.GetInstance<EffectManager>();
            if (isAddSelf)
            {
                em.BuffAdd(BNode.OriData.Lv, buffid, BNode, true);
            }
            else
            {
                em.BuffAdd(BNode.OriData.Lv, buffid, hurtNode, true);
            }
        }
    }

    public override void AttachBuff()
    {
        Calculation();
        BNode.AddBuff(bci.CoverID, this);
    }
}
