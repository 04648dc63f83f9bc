/*
 * Moves a projectile each physics step along the owner-to-target direction captured at Start,
 * optionally speeding up. It destroys its root object once it is more than MaxFlyDis from its
 * start point. After ActiveHit sets the flag, each step re-runs the inherited range search and
 * broadcasts HitEnemy for the hit list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootSkill : AttSkillBehavior {
    private float Speed;
    public float DefaultSpeed=10;
    public bool IsAcceleration;
    public bool IsOneScreen;
 
    private float MaxFlyDis=15f;
    private Vector3 MoveVec, DefVec;

    void Start()
    {
        SetSkillAnimation(true, false);
        Speed = DefaultSpeed;
        base.Start();
        MyTrans.position = BelongTrans.transform.position + effectOffset;
        DefVec = MyTrans.position;
        SetMirror();
        MoveVec = TargetTrans.transform.position - BelongTrans.transform.position;
    }

    void FixedUpdate()
    {
        if(Vector3.Distance(DefVec, MyTrans.position)>MaxFlyDis)
        {
            Destroy(MyTrans.root.gameObject);
            return;
        }
        
        if (IsAcceleration)
        {
            // Speed grows by one each fixed step, so from the default 10 it reaches 20 after ten
            // steps.
            Speed ++;
        }
        Vector3 moveDic = MoveVec.normalized;
        Vector3 movVec = moveDic*Speed*Time.deltaTime;
        transform.position = transform.position + movVec;
        if (IsActiveHit)
        {
            GameObject[] arrObj = GameObject.FindGameObjectsWithTag(FindObjTagName);
            FindHitRangeByTargets(arrObj);
            List<GameObject> hitLst = GetHitLst();
            foreach (GameObject go in hitLst)
            {
                if (go)
                {
                    if (go.transform == null)
                    {
                        continue;
                    }
                    BelongTrans.BroadcastMessage("HitEnemy", go, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }

    public void ActiveHit()
    {
        IsActiveHit = true;
    }
}
