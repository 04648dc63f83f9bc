/*
 * Base for a unit's attack state: DoAttack is a coroutine that checks range, plays the attack
 * animation, waits out the attack rate and then records attack timing. Subclasses hook in through
 * OnAttackStart and OnAttackEnd and choose the animation via AniType. IsPlaying stays true for the
 * whole coroutine, which makes BattleNodeAI.Update skip OnUpdate while it runs. After each attack,
 * the minimum and maximum interval and distance are written into the node's GameSecurity server
 * data.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public abstract class AttackAction : BattleNodeAction
{
    /// <summary>
    /// Main target and full target list of the current attack, set on each DoAttack call.
    /// </summary>
    protected BattleNode Target;
    protected List<BattleNode> Targets;

    /// <summary>
    /// Time.time of the previous recorded attack; 0 means none yet.
    /// </summary>
    private float m_realAttInterval;
    /// <summary>
    /// Counts attacks recorded as faster than the attack rate; only the first four get their
    /// interval replaced.
    /// </summary>
    private int CheckSpeedCheatCount;

    protected AttackAction()
    {
    }

    public enum EmAtkAniType
    {
        Random,
        Atk11,
        Atk12
    }

    private bool m_atking = false;

    public sealed override bool IsPlaying
    {
        get { return m_atking; }
    }

    private TrailRenderer[] m_trails;

    protected void SetTrailsVisible(bool tf)
    {
        // Trail renderers are looked up once and cached.
        if (m_trails == null)
        {
            m_trails = GetComponentsInChildren<TrailRenderer>();
        }
        if (m_trails != null)
        {
            foreach (var trailRenderer in m_trails)
            {
                trailRenderer.enabled = tf;
            }
        }
    }

    public virtual EmAtkAniType AniType
    {
        get { return EmAtkAniType.Random; }
    }

    public IEnumerator DoAttack(BattleNode target, List<BattleNode> tars)
    {
        // Targets are stored even when an attack is already running, in which case the call then
        // ends at once.
        Target = target;
        Targets = tars;

        if (m_atking)
        {
            yield break;
        }

        //计算横向实际距离
        var box = Target.GetComponent<Collider>() as BoxCollider;
        var tarpos = Target.transform.position;
        var dis = Mathf.Abs(tarpos.x - Node.transform.position.x);
        if (box != null)
        {
            dis -= box.center.x + box.bounds.size.x / 2;
        }

        if (dis < 0)
        {
            dis = 0;
        }

        //实际距离超过配制距离
        if (dis > Node.AtkAreaX + 2 || dis < 0)
        {
            Debug.Log("atkx error");
            yield break;
        }
        Node.AddAtkAngry();
        m_atking = true;

        Node.LookAt(Target);

        SetTrailsVisible(true);
        switch (AniType)
        {
            case EmAtkAniType.Random:
                Node.PlayAttackAni(true, Node.AtkRate);
                break;
            case EmAtkAniType.Atk11:
                StartCoroutine(Node.PlayAni(EmAnimation.Atk11, Node.AtkRate));
                break;
            case EmAtkAniType.Atk12:
                StartCoroutine(Node.PlayAni(EmAnimation.Atk12, Node.AtkRate));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // The animation length is read before OnAttackStart runs, and its wait begins only after
        // that coroutine finishes.
        var cur = Node.CurAniTime;
        yield return StartCoroutine(OnAttackStart());
        yield return new WaitForSeconds(cur);

        SetTrailsVisible(false);

        // The rest of the attack rate is spent idling, e.g. AtkRate 1.5 with a 1.0 s animation
        // idles 0.5 s; the idle animation is skipped when this component is disabled.
        float waitTime = Node.AtkRate - cur;
        if (waitTime > 0)
        {
            if (this.enabled)
            {
                Node.PlayIdleAni();
            }

            yield return new WaitForSeconds(waitTime);
        }

        yield return StartCoroutine(OnAttackEnd());
        AddIntervalSecurity(dis);
        m_atking = false;
    }

    protected virtual IEnumerator OnAttackStart()
    {
        yield break;
    }

    protected virtual IEnumerator OnAttackEnd()
    {
        yield break;
    }

    /// <summary>
    /// 攻击间隔安全验证，记录攻击间隔与攻击距离的最小值和最大值
    /// </summary>
    /// <param name="dis"></param>
    private void AddIntervalSecurity(float dis)
    {
        // Only left-side nodes of HeroType 0 with a live target are recorded.
        if (Node == null || Node.transform == null || !Node.IsLeft || Node.OriData.HeroType != 0 || Target == null ||
            Target.transform == null)
        {
            return;
        }

        string heroid = string.Empty;

        // The record key is the hero ID, or "1" for ID 0, with "_em" added for employed nodes.
        if (Node.OriData.HeroID != 0)
        {
            heroid = Node.OriData.HeroID.ToString();
        }
        else
        {
            heroid = "1";
        }

        if (Node.IsEmploy)
        {
            heroid = heroid + "_em";
        }

        var time = Time.time;
        var interval = 0f;
        // The first recorded attack has an interval of 0.
        if (m_realAttInterval == 0)
        {
            m_realAttInterval = time;
        }
        else
        {
            interval = time - m_realAttInterval;
            m_realAttInterval = time;
        }

        #region 速度验证

        // An interval shorter than the attack rate is replaced by AtkRate + 0.5 for the first four
        // such attacks and kept as measured afterwards. The first attack's 0 counts too, e.g.
        // AtkRate 1.5 records 2.0.
        if (interval < Node.AtkRate)
        {
            //小于给定攻击间隔
            if (CheckSpeedCheatCount < 4)
            {
                interval = Node.AtkRate + 0.5f;
                Debug.Log("<color=red>Error SpeedError!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!</color>");
            }
            CheckSpeedCheatCount++;
        }

        #endregion

        var dic = Node.GameSecurity.ServerData.dic;

        // AttData2 holds four values: minimum interval, maximum interval, minimum distance and
        // maximum distance; a stored 0 is treated as unset for the minimums.
        if (dic.ContainsKey(heroid))
        {
            //只记录最大与最小值
            if (dic[heroid].AttData2.Count == 0)
            {
                dic[heroid].AttData2.Add(0);
                dic[heroid].AttData2.Add(0);
                dic[heroid].AttData2.Add(0);
                dic[heroid].AttData2.Add(0);
            }

            if (dic[heroid].AttData2[1] < interval)
            {
                dic[heroid].AttData2[1] = interval;
                if (dic[heroid].AttData2[0] == 0)
                {
                    dic[heroid].AttData2[0] = interval;
                }
            }
            if (dic[heroid].AttData2[0] > interval)
            {
                dic[heroid].AttData2[0] = interval;
            }
            if (dic[heroid].AttData2[3] < dis)
            {
                dic[heroid].AttData2[3] = dis;
                if (dic[heroid].AttData2[2] == 0)
                {
                    dic[heroid].AttData2[2] = dis;
                }
            }
            if (dic[heroid].AttData2[2] > dis)
            {
                dic[heroid].AttData2[2] = dis;
            }
        }
        else
        {
            // A new key starts with the current interval and distance as both minimum and maximum,
            // plus the node's max HP as text.
            var sdata = new AttackServerSecurity2();
            sdata.AttData2.Add(interval);
            sdata.AttData2.Add(interval);
            sdata.AttData2.Add(dis);
            sdata.AttData2.Add(dis);
            dic.Add(heroid, sdata);
            sdata.Hp = Node.OriData.MaxHp.ToString();
        }
        var temp = dic[heroid].AttData2;
        Debug.Log(string.Format("<color=yellow>Add AttData2:{0},{1},{2},{3}</color>", temp[0], temp[1], temp[2], temp[3]));
    }
}
