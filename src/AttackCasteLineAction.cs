/*
 * Projectile attack that moves its object along a Line, passing on Speed and the shared Delay.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackCasteLineAction")]
public class AttackCasteLineAction : AttackCasteAction<Line>
{
    public float Speed = 1.0f;

    protected override void InitMoveWayArg(Line moveway)
    {
        moveway.Speed = Speed;
        moveway.Delay = Delay;
    }
}
