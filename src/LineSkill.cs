/*
 * Deals damage along a horizontal strip beside the effect. On start, the effect is placed at the
 * owner's position plus its local offset. When ActiveHit runs, each object with the search tag is
 * tested against the strip, and matches are recorded once each in the inherited HitDic. Each live
 * entry of the inherited hit list then gets "HitEnemy" broadcast through the owner's hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineSkill : AttSkillBehavior {
    /// <summary>
    /// Length of the strip in world x units; the side it extends to is chosen per tested object by
    /// FindLineByTarget, not by facing.
    /// </summary>
    public float RangeX;
    public bool IsOneLine = true;
    void Start()
    {
        SetSkillAnimation(false, true);
        base.Start();
        MyTrans.position = BelongTrans.transform.position + effectOffset;
        SetMirror();
    }
    public void ActiveHit()
    {
        IsActiveHit = true;
        GameObject[] arrObj = GameObject.FindGameObjectsWithTag(FindObjTagName);
        FindHitLineByTargets(arrObj);
        List<GameObject> hitLst=GetHitLst();
        foreach (GameObject go in hitLst)
        {
            if (go)
            {
                BelongTrans.BroadcastMessage("HitEnemy", go, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public void FindHitLineByTargets(GameObject[] objs)
    {
        if (objs.Length > 0)
        {
            foreach (GameObject ob in objs)
            {
                GameObject findObj = FindLineByTarget(ob);
                if (findObj && !HitDic.ContainsKey(findObj))
                {
                    HitDic.Add(findObj, true);
                }
            }
        }
    }
    public GameObject FindLineByTarget(GameObject obj)
    {
        if (obj)
        {
            Transform trans = obj.transform;
            Vector3 ownPos = MyTrans.transform.position;
            Vector3 enemyPos = trans.position;
            // Exact float equality on z: only objects on the same effect layer count. Example:
            // with own x=5 and RangeX=3, an object at x=3 lies to the left, so the window is (2,5)
            // and it is hit. An object at x=5 takes the else branch with window (5,8) and fails,
            // because both bounds are strict.
            if (ownPos.z == enemyPos.z)//同一特效层面
            {
                float addxChanged = ownPos.x;

                //同一横线上
                if (ownPos.x > enemyPos.x)
                {
                    addxChanged -= RangeX;
                    if (enemyPos.x > addxChanged && enemyPos.x < ownPos.x)
                    {
                        return obj;
                    }

                }
                else
                {
                    addxChanged += RangeX;
                    if (enemyPos.x < addxChanged && enemyPos.x > ownPos.x)
                    {
                        return obj;
                    }
                }
            }
        }
        return null;
    }
}
