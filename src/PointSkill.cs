/*
 * Places the effect on the target when one is set. When ActiveHit runs, it collects objects with
 * the search tag through the inherited range test and broadcasts HitEnemy from the owner for each
 * live entry of the hit list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointSkill : AttSkillBehavior {
    void Start()
    {
        SetSkillAnimation(false, true);
        base.Start();
        if (TargetTrans)
        {
            MyTrans.position = TargetTrans.transform.position;
        }

    }
    public void ActiveHit()
    {
        IsActiveHit = true;
        GameObject[] arrObj = GameObject.FindGameObjectsWithTag(FindObjTagName);
        FindHitRangeByTargets(arrObj);
        List<GameObject> hitLst = GetHitLst();
        foreach (GameObject go in hitLst)
        {
            if (go)
            {
                BelongTrans.BroadcastMessage("HitEnemy", go, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
