/*
 * Hits objects with the search tag that lie within a horizontal band around the owner. Start moves
 * the effect to the target's local x, shifted down by OffsetX. ActiveHit gathers matches into
 * HitDic and broadcasts HitEnemy for each live entry of the hit list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenSkill : AttSkillBehavior {
    //全屏范围
   
    void Start()
    {
        SetSkillAnimation(false, true);
        base.Start();
        if (BelongTrans)
        {
            Vector3 sourcePos = this.transform.position;
            //默认全屏技能需要重置位置，成为针对全屏，而非英雄位置
            MyTrans.position = new Vector3(TargetTrans.transform.localPosition.x, MyTrans.position.y-OffsetX, sourcePos.z);
        }
        
    }
    public void ActiveHit()
    {
        IsActiveHit = true;
        GameObject[] arrObj = GameObject.FindGameObjectsWithTag(FindObjTagName);
        FindHitScreenByTargets(arrObj);
        List<GameObject> hitLst = GetHitLst();
        foreach (GameObject go in hitLst)
        {
            if (go)
            {
                BelongTrans.BroadcastMessage("HitEnemy", go, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public void FindHitScreenByTargets(GameObject[] objs)
    {
        if (objs.Length > 0)
        {
            foreach (GameObject ob in objs)
            {
                GameObject findObj = FindScreenHitObj(ob);
                // Objects already in HitDic are skipped, so repeated ActiveHit calls do not add
                // the same object twice.
                if (findObj && !HitDic.ContainsKey(findObj))
                {
                    HitDic.Add(findObj, true);
                }
            }
        }
    }
    public GameObject FindScreenHitObj(GameObject obj)
    {
        if (BelongTrans)
        {
            Transform own = BelongTrans.transform;
            // The band spans 8 units on each side of the owner and is open at both ends: with the
            // owner at x=2, an object at x=9.5 is hit and one at x=10 is not.
            Vector3 ownPos = own.position + new Vector3(-8, 0, 0);
            Vector3 ownPosMAx = own.position + new Vector3(8, 0, 0);
            Vector3 leftPos = obj.transform.position;
            if (leftPos.x > ownPos.x && leftPos.x < ownPosMAx.x)
            {
                return obj;
            }

        }
        return null;
    }
}
