/*
 * Heal-over-time buff. Each frame, unless the battle is in a skill sequence, it heals the unit by
 * Coefficient every fIntervalTime until AddCount ticks are used up. With AddCount 3 and interval 2
 * starting at t, heals land at t, t+2 and t+4.
 */
using UnityEngine;
using ProtoBuf;
public class BuffHpChange : BuffStatus
{
    protected void Update()
    {
        base.Update();
        BattleField bf = BNode.Battle as BattleField;
        if (!bf.IsSkilling)
        {
            ChangeHp();
        }
    }

    protected void ChangeHp()
    {     
        BattleNode battleNode = gameObject.transform.GetComponent<BattleNode>();
       
        if (battleNode.Battle.GameOver)
        {
            return;
        }

        // No tick happens before the battle starts or while the unit's Hp is 0. No count is used
        // during that time, so the remaining heals just arrive later.
        if (battleNode != null && battleNode.Battle.GameStart && battleNode.Hp != 0)
        {
            if (isActive && hitCount > 0)
            {
                // intervalTime 0 marks the first tick, which fires at once. Later ticks wait for
                // time to reach nextTime, rescheduled from the current time, so a late frame
                // delays later ticks instead of firing several at once.
                if (intervalTime == 0f || time >= nextTime)
                {
                    nextTime = time + fIntervalTime;
                    intervalTime = time;
                    //动态的才能找到加血对象
                    HurtAction hurt = BNode.GetComponent<HurtAction>();
                    if (hurt)
                    {
                        hurt.BeHeal((int)Coefficient);
                    }
                    hitCount--;
                }
                else if (intervalTime == time && hitCount > 0)
                {
                    HurtAction hurt = BNode.gameObject.GetComponent<HurtAction>();
                    hurt.BeHeal((int)Coefficient);
                }
            }
        }
    }

    public override void Calculation()
    {
        // The tick count and spacing come from the config's AddCount and AddIntervalTime.
        hitCount = bci.AddCount;
        fIntervalTime = bci.AddIntervalTime;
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
