/*
 * Crowd-control buff that increments the node's CantAtt, CantMove, Dizziness and Dance counters
 * for each flag its config sets, and decrements the same counters on detach. Counters let effects
 * overlap: two stuns give Dizziness 2, and removing one leaves the unit stunned.
 */
using UnityEngine;
using ProtoBuf;

public class BuffControl : BuffStatus
{
    public bool bCantMove;
    public bool bCantAtt;
    public bool bDizziness;
    public bool bDance;

    public override void Calculation()
    {
        bCantMove = bci.CantMove;
        bCantAtt = bci.CantAttack;
        bDizziness = bci.IsDizziness;
        bDance = bci.IsDance;
    }

    public override void AttachBuff()
    {
        Calculation();
 
        // Missing nodes and nodes whose name is in BattleField.Building are left untouched, and
        // the component destroys itself without registering.
        if(BNode && !BattleField.Building.Contains(BNode.name))
        {
            if(bCantAtt)
            {                
                BNode.CantAtt++;
            }
            if(bCantMove)
            {
                BNode.CantMove++;
            }
            if(bDizziness)
            {
                //眩晕
                BNode.Dizziness ++;
            }
            if(bDance)
            {
                BNode.Dance ++;
            }
			BNode.AddBuff(bci.CoverID, this);

            // Stops the current animation once the restrictions are in place.
            BNode.Ani.Stop();
        }
        else
        {
            Destroy(this);
        }
    }

    public override void DettchBuff()
    {
        if(bCantAtt)
        {
            BNode.CantAtt --;
        }
        if(bCantMove)
        {
            BNode.CantMove --;
        }
        if(bDizziness)
        {
            BNode.Dizziness --;
        }
        if(bDance)
        {
            BNode.Dance --;

        }
        base.DettchBuff();
        Destroy(this);
    }
}
