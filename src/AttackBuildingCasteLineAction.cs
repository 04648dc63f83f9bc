/*
 * An attack state that, when an attack starts, spawns a projectile from FlyObj beside the node.
 * The projectile gets FlyAttack, a gravity-free Rigidbody and a Line component aimed at the
 * target, and the attack is then held for one attack-rate period.
 */
using System.Collections;
using UnityEngine;

public class AttackBuildingCasteLineAction:AttackAction
{
    public GameObject FlyObj;
    public Vector3 Offset;
    public float Delay;
    public float Speed;

    protected override IEnumerator OnAttackStart()
    {
        // Without a target, no projectile is fired and this wait is skipped.
        if (Target == null || Target.transform == null)
        {
			yield break;
        }

        var tarpos = Target.transform.position;
        var fo = CreateFlyObject();

        var flyatk = fo.GetComponent<FlyAttack>();
        if (flyatk == null)
        {
            flyatk = fo.AddComponent<FlyAttack>();
        }
        flyatk.BNode = Node;
        flyatk.Side = Node.Side;
        flyatk.NeedDestroy = true;
        flyatk.Delay = Delay;
      
        var rig = fo.GetComponent<Rigidbody>();
        if (rig == null)
        {
            rig = fo.AddComponent<Rigidbody>();
        }
        rig.useGravity = false;

        SetCasteWay(fo, Target, tarpos);

        // DoAttack waits for this coroutine before its animation wait, so this period is added on
        // top of it.
        yield return new WaitForSeconds(Node.AtkRate);
    }

    private GameObject CreateFlyObject()
    {
        // The offset's x is mirrored for right-side nodes, and the projectile faces the movement
        // direction at a y rotation of 90 or -90.
        var pos = transform.position + new Vector3(Offset.x * this.MoveDir, Offset.y);
        var go = (GameObject)Instantiate(FlyObj, pos, Quaternion.identity);
        go.transform.eulerAngles = new Vector3(0, this.MoveDir * 90);
        return go;
    }

    private void SetCasteWay(GameObject flygo, BattleNode target, Vector3 targetpos)
    {
        var line = flygo.GetComponent<Line>();
        if (line == null)
        {
            line = flygo.AddComponent<Line>();
        }
        line.Speed = this.Speed;
        line.Delay = Delay;
        // A live target is followed by its transform; otherwise the stored position is used.
        if (target != null)
        {
            line.Target = target.transform;
        }
        else
        {
            line.TargetPos = targetpos;
        }
    }
}
