/*
 * Attack-skill behaviour that places itself relative to a target and decides which units its hit
 * area reaches. Start caches MyTrans, which SetMirror and FindRangeByTarget read, so both need
 * Start to have run first. FindHitRangeByTargets feeds units that pass the distance test into
 * HitDic. GetHitLst then returns each newly added unit once and marks it so later calls skip it.
 * SetSkillAnimation and ActiveHit only set flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 行为脚本
/// 在可以编辑和选择的行为脚本
/// </summary>
public class AttSkillBehavior : SkillBehavior
{
    /// <summary>
    /// 是否激活伤害
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public bool IsActiveHit;

    public float OffsetX = 0f;
    public float HitDistance = 0.5f;

    /// <summary>
    /// Maps each unit found in range to whether it still has to be reported: true means added but
    /// not yet returned by GetHitLst, false means already returned.
    /// </summary>
    protected Dictionary<GameObject, bool> HitDic = new Dictionary<GameObject, bool>();

    public void Start()
    {
        base.Start();
        MyTrans = this.transform;
    }

    /// <summary>
    /// 设置技能动画附加属性
    /// </summary>
    /// <param name="loop">循环</param>
    /// <param name="onceDestroy">只执行一次后销毁</param>
    protected void SetSkillAnimation(bool loop, bool onceDestroy)
    {
        IsLoop = loop;
        IsOnceDestroy = onceDestroy;
    }

    /// <summary>
    /// 设置镜像
    /// </summary>
    protected void SetMirror()
    {
        Vector3 v = transform.position;

        // TargetTrans must be set before this call. Repeated calls flip the scale back and add
        // another offset each time.
        if (MyTrans.position.x > TargetTrans.transform.position.x)
        {
            Vector3 l = transform.localScale;
            transform.localScale = new Vector3(-l.x, l.y, l.z);
            // v was read before the scale changed. The offset moves the object left when the
            // target lies to its left.
            transform.position = new Vector3(v.x - OffsetX, v.y, v.z);
        }
        else
        {
            transform.position = new Vector3(v.x + OffsetX, v.y, v.z);
        }
    }

    /// <summary>
    /// 激活目标
    /// </summary>
    public void ActiveHit()
    {
        IsActiveHit = true;
    }

    /// <summary>
    /// 设置范围内的目标
    /// </summary>
    /// <param name="objs"></param>
    public void FindHitRangeByTargets(GameObject[] objs)
    {
        if (objs.Length > 0)
        {
            foreach (GameObject temp in objs)
            {
                GameObject obj = FindRangeByTarget(temp);

                // The ContainsKey check keeps a unit already seen from being reset to true, so
                // GetHitLst reports each unit at most once.
                if (obj && !HitDic.ContainsKey(obj))
                {
                    HitDic.Add(obj, true);
                }
            }
        }
    }

    /// <summary>
    /// 获取命中目标列表
    /// </summary>
    /// <returns></returns>
    public List<GameObject> GetHitLst()
    {
        List<GameObject> list = new List<GameObject>();
        
        // Keys are collected first and set to false in a second loop, so the dictionary is not
        // changed while it is being enumerated. An empty dictionary returns an empty list.
        if (HitDic.ContainsValue(true))
        {
            foreach (var item in HitDic)
            {
                if (item.Value)
                {
                    list.Add(item.Key);
                }
            }
        }

        foreach (var item in list)
        {
            HitDic[item] = false;
        }
        return list;
    }

    /// <summary>
    /// 查找范围内单个单位 
    /// </summary>
    /// <param name="obj">目标单位</param>
    /// <returns>如果不在范围内,返回空</returns>
    public GameObject FindRangeByTarget(GameObject obj)
    {
        if (obj)
        {
            Transform target = obj.transform;

            // Despite its name, targetNode holds this object's position and selfV3 holds the other
            // unit's.
            Vector3 targetNode = MyTrans.transform.position;
            Vector3 selfV3 = target.position;

            // Shifts the other unit 2.7 along z toward this object before measuring, so the z gap
            // becomes abs(dz - 2.7). Example: this z = 3 and other z = 0, with the same x and y,
            // moves the other to z 2.7. The distance is then 0.3, under the default HitDistance of
            // 0.5, so it counts as a hit.
            if (targetNode.z > selfV3.z)
            {
                selfV3 += new Vector3(0, 0, 2.7f);
            }
            else if (targetNode.z < selfV3.z)
            {
                selfV3 -= new Vector3(0, 0, 2.7f);
            }

            float dis = Vector3.Distance(selfV3, targetNode);
            if (dis < HitDistance)
            {
                print("GameObject Is Hit!");
                return obj;
            }

        }

        // Null or out-of-range units return null, which FindHitRangeByTargets skips.
        return null;
    }
}
