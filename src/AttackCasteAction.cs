/*
 * Fires a projectile when an animation frame event arrives. It spawns FlyObj at Offset, mirrored
 * to the node's facing, and gives it a FlyAttack that carries the attacker and its side. It adds a
 * gravity-free Rigidbody, then a movement component of type T aimed at the target. Subclasses fill
 * in T's own settings through InitMoveWayArg, which runs before the target is assigned.
 */
using UnityEngine;

public abstract class AttackCasteAction<T> : AttackAction where T : MoveWay
{
    public GameObject FlyObj;
    public Vector3 Offset;
    public float Delay;

    internal void OnFrameEvent(EmAnimationEventType eventType)
    {
        // Without a live target nothing is spawned.
        if( Target == null || Target.transform == null ){
            return;
        }

        Vector3 tpos = Target.transform.position;
        GameObject go = CreateFlyObject();
        FlyAttack fa = go.GetComponent<FlyAttack>();
        if (fa == null)
        {
            fa = go.AddComponent<FlyAttack>();
        }
        fa.BNode = Node;
        fa.Side = Node.Side;
        fa.NeedDestroy = true;
        fa.Delay = Delay;
        Rigidbody rig = go.GetComponent<Rigidbody>();
        if (rig == null)
        {
            rig = go.AddComponent<Rigidbody>();
        }
        rig.useGravity = false;
        SetCasteWay(go,Target, tpos);
    }

    private void SetCasteWay(GameObject flygo,BattleNode target, Vector3 targetpos)
    {
        // An existing T on the prefab is reused, so values set on the prefab hold unless
        // InitMoveWayArg overwrites them.
        T way = flygo.GetComponent<T>();
        if(way==null)
        {
            way = flygo.AddComponent<T>();
        }
        InitMoveWayArg(way);
        if (target != null)
        {
            way.Target = target.transform;
        }
        else
        {
            way.TargetPos = targetpos;
        }
    }

    protected abstract void InitMoveWayArg(T moveway);

    private GameObject CreateFlyObject()
    {
        // Offset.x is mirrored by MoveDir and Offset.z is ignored: Offset (1,2,5) on a right-side
        // node spawns at x-1, y+2.
        Vector3 pos = transform.position + new Vector3(Offset.x * MoveDir, Offset.y, 0);
        var go = (GameObject)Instantiate(FlyObj, pos, Quaternion.identity);
        // Yaw is 90 for left-side nodes and -90 for right-side ones.
        go.transform.eulerAngles = new Vector3(0, 90*MoveDir, 0);
        return go;
    }
}
