/*
 * Projectile attack that flies its object on a Parabola, passing on Speed and gravity G.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackCasteParabolaAction")]
public class AttackCasteParabolaAction : AttackCasteAction<Parabola>
{
    public float Speed = 1.0f;
    public float G = 1.0f;

    protected override void InitMoveWayArg(Parabola moveway)
    {
        moveway.Speed = Speed;
        moveway.G = G;
    }
}
