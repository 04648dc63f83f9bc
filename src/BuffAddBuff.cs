/*
 * Each frame, checks whether the unit's HP has fallen below a percentage of its max HP while the
 * unit is still alive. When it has, applies another buff at the unit's level and detaches itself.
 */
using UnityEngine;
using ProtoBuf;
using SerData;
public class BuffAddBuff : BuffStatus
{
    private int hpCheck;
    private int buffID;
    protected void Update()
    {
        base.Update();
        if ((int)(BNode.Hp) < hpCheck && BNode.Hp != 0)
        {
            EffectManager Effect = AppRoot.GetInstance<EffectManager>();
            Effect.BuffAdd(BNode.OriData.Lv, buffID, BNode, true);
            //销毁自己
            DettchBuff();


        }

    }
    public override void Calculation()
    {
        buffID = bci.AddBuffID;
        // HpCheck is a percentage of max HP: MaxHp 1000 with HpCheck 30 gives a threshold of 300.
        hpCheck = (int)(((int)BNode.OriData.MaxHp * bci.HpCheck) * 0.01f);
    }

    public override void AttachBuff()
    {
        Calculation();
        BNode.AddBuff(bci.CoverID, this);
    }

    public override void DettchBuff()
    {
        base.DettchBuff();
        BNode.RemoveBuffData(this);
        Destroy(this);
    }
}
