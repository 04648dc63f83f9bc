/*
 * Skill-damage bonus buff that copies Coefficient and the percentage flag from its config and
 * registers itself on the node under the config's cover id.
 */
using UnityEngine;
using ProtoBuf;

public class BuffAddSkillDmg : BuffStatus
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
    }
}
