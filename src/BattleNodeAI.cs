/*
 * Base AI for a battle node, run by Unity each frame through Update once Init has bound it to its
 * node. Update handles death, disabled AI, pause and busy states before handing over to the
 * subclass's OnUpdate. The search helpers turn AISearch ray hits into lists of live friendly or
 * enemy nodes, or pick the node with the lowest HP ratio. GetMainTargetFrom picks the closest node
 * by row, then by x. AddBuffByHalos applies a side's halo buffs to the node and staggers their
 * floating messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BattleNodeAI : StateManagerScript<BattleNodeAction>
{
    /// <summary>
    /// 单次攻击间隔时间
    /// </summary>
    public float _attackSpeed = -1;

    /// <summary>
    /// 攻击计算时间
    /// </summary>
    public float _attackTime;

    /// <summary>
    /// The node this AI controls, set by Init; the other members read from it.
    /// </summary>
    protected BattleNode Node;

    protected BattleField Battle
    {
        // Cast of the node's battle, or null if it is not a BattleField.
        get { return Node.Battle as BattleField; }
    }

    internal void Start()
    {
    }

    protected abstract void OnInit();

    protected bool Inited { get; private set; }

    /// <summary>
    /// Init must run before Update does anything: it binds the node, makes any AnimationChecker
    /// report to this object, sets up states and then runs the subclass OnInit.
    /// </summary>
    public void Init(BattleNode node)
    {
        Node = node;

        var checker = node.GetComponentInChildren<AnimationChecker>();
        if (checker != null)
        {
            checker.Reciver = gameObject;
        }

        this.InitStates(node);
        OnInit();
        Inited = true;
    }

    protected abstract void OnUpdate();

    internal void Update()
    {
        // The attack timer counts frames and keeps growing before Init and while the node is dead,
        // paused or busy.
        _attackTime++;

        if (!Inited)
        {
            return;
        }
        // Checks run in order: death, AI switched off, pause, then a playing state; each one takes
        // precedence over OnUpdate.
        if ((int)Node.Hp <= 0)
        {
            Node.SetState<DeathAction>();
            return;
        }

        if (!Node.AIRun)
        {
            Node.SetState<NoneAction>();
            return;
        }
        if (Node.IsPasue)
        {
            Node.SetState<StopState>();
            return;
        }
        
        // A state that is still playing, such as an attack coroutine, keeps the AI from changing
        // state.
        if(CurState != null && CurState.IsPlaying)
            return;

        this.OnUpdate();
    }

    /// <summary>
    /// 我方移动方向
    /// </summary>
    protected int MoveDir
    {
        get { return Node.IsLeft ? 1 : -1; }
    }

    /// <summary>
    /// 获取自己方船员
    /// </summary>
    /// <param name="areay">攻击范围类型</param>
    /// <param name="areax">攻击横向距离</param>
    /// <returns></returns>
    protected List<BattleNode> GetFriendTargets(int areay, float areax, int row, bool inludebuilding)
    {
        // Friends are searched only forward. Hits are filtered to live same-side nodes with a
        // HurtAction, optionally excluding buildings, with duplicates dropped; nothing is returned
        // while this node has no HP.
        var hits = AISearch.GetTargetsIn(areay, areax, row, transform.position.x, this.MoveDir);
        var ret = new List<BattleNode>();
        foreach (var h in hits)
        {
            var node = h.collider.GetComponent<BattleNode>();

            //不是船员
            if (node == null || node.Side != Node.Side)
            {
                continue;
            }

            //建筑物
            if (!inludebuilding && BattleField.Building.Contains(node.name))
            {
         continue;
   }

         var hurt = node.GetComponent<HurtAction>();

    //本船员被休息中
  if (hurt == null || Node.Hp <= 0 || node.Hp <= 0)
            {
   continue;   
            }
            if (!ret.Contains(node))
            {
                ret.Add(node);
            }
        }
        return ret;
    }

    protected List<BattleNode> GetEnemyTargets(int areay, float areax, int row, int seach = 1)
    {
        var ret = new List<BattleNode>();
        var hits = new List<RaycastHit>();
        // Enemy casts forward from the node, and SelfFloor casts backward from one unit ahead,
        // e.g. a left node at x 5 casts from 6 toward negative x. The HP search types skip ray
        // casting entirely.
        var searchtype = (SeachType)seach;
        if (searchtype == SeachType.Enemy)
        {
            //检索范围，当ｘ正负值都为横向检测为前，检测后交于检测对象中判断敌我
            hits = AISearch.GetTargetsIn(areay, areax, row, transform.position.x, this.MoveDir);
        }
        else if (searchtype == SeachType.SelfFloor)
        {
            var orix = transform.position.x + this.MoveDir;
            var dir = -this.MoveDir * 2;
            hits = AISearch.GetTargetsIn(areay, areax, row, orix, dir);
        }
        else if (searchtype == SeachType.EnemyHp || searchtype == SeachType.FriendHp)
        {
            return GetLessHp(searchtype);
        }

        foreach (var h in hits)
        {
            var node = h.collider.GetComponent<BattleNode>();

            //获取不是船员
            if (node == null)
            {
                continue;
            }

            // Hits are kept only when their side fits the search: this node's own side for
            // SelfFloor, the other side for Enemy.
            if ((node.Side == Node.Side && searchtype == SeachType.SelfFloor) ||
                (node.Side != Node.Side && searchtype == SeachType.Enemy))
            {
                var hurt = node.GetComponent<HurtAction>();

                //本船员被休息中
                if (hurt == null || Node.Hp <= 0 || node.Hp <= 0)
                {
                    continue;
                }

                // A node hit by rays on several rows is added once.
                if (!ret.Contains(node))
                {
                    ret.Add(node);
                }
            }
        }
        return ret;
    }

    private List<BattleNode> GetLessHp(SeachType seachType)
    {
        GameObject[] gos;

        // Side 1 looks up the rightTeam tag, and FriendHp flips which tag is used; the side test
        // below still filters the result.
        bool findOppo = Node.Side == 1;
        //是否搜索队友
        if (seachType == SeachType.FriendHp)
        {
            findOppo = !findOppo;
        }

        if (findOppo)
        {
            gos = GameObject.FindGameObjectsWithTag("rightTeam");
        }
        else
        {
            gos = GameObject.FindGameObjectsWithTag("leftTeam");
        }

        List <BattleNode> ret = new List<BattleNode>();
        BattleNode resultnode = null;

        var hppers = 1f;
        var curper = 0f;

        foreach (var go in gos)
        {
            var node = go.GetComponent<BattleNode>();
            if (node == null)
            {
                continue;
            }
            if ((node.Side == Node.Side && seachType == SeachType.FriendHp) ||
                (node.Side != Node.Side && seachType == SeachType.EnemyHp))
            {
                var hurt = node.GetComponent<HurtAction>();

                //本船员被休息中
                if (hurt == null || Node.Hp <= 0 || node.Hp <= 0)
                {
                    continue;
                }

                if (resultnode == null)
                {
                    if (!BattleField.Building.Contains(node.name))
                    {
                        resultnode = node;
                        // The HP ratio uses whole HP values, e.g. 30 of 120 gives 0.25. Buildings
                        // are never chosen, and on ties the first node found wins.
                        hppers = (int)node.Hp / (float)(int)node.HpMax;
                    }
                }
                else if (!BattleField.Building.Contains(node.name))
                {
                    curper = (int)node.Hp / (float)(int)node.HpMax;
                    if (hppers > curper)
                    {
                        resultnode = node;
                        hppers = curper;
                    }
                }
            }
        }
        // Returns either an empty list or one node.
        if (resultnode != null)
        {
            ret.Add(resultnode);
        }
        return ret;
    }

    protected class ActionCheckInfo
    {
        public List<BattleNode> Targets;
        public BattleNode MainTarget;
    }
    
    /// <summary>
    /// Only the single closest enemy within the node's own reach is attacked.
    /// </summary>
    protected virtual ActionCheckInfo GetAttackTargets()
    {
        var tars = this.GetEnemyTargets(Node.AtkAreaY, Node.AtkAreaX, Node.Row);
        var tar = GetMainTargetFrom(tars);       

        // Extra log output for a node named rightboss.
        if (Node.name == "rightboss")
        {
            if (tar != null)
            {
                Debug.Log(tar);
            }
            Debug.Log("Node.AtkAreaY" + Node.AtkAreaY + ":Node.AtkAreaX" + Node.AtkAreaX);
        }

        if (tar == null)
        {
            return null;
        }

        return new ActionCheckInfo() { MainTarget = tar, Targets = new List<BattleNode>() { tar } };
    }

    /// <summary>
    /// 获取主攻目标
    /// </summary>
    /// <param name="tars"></param>
    /// <returns></returns>
    private BattleNode GetMainTargetFrom(List<BattleNode> tars)
    {
        if (tars == null || tars.Count <= 0)
        {
            return null;
        }

        if (tars.Count == 1)
        {
            return tars[0];
        }
        //先按行距离排序，若行距离相同则按ｘ排序
        tars.Sort(delegate(BattleNode node1, BattleNode node2)
            {
                var rowdis1 = Mathf.Abs(Node.Row - node1.Row);
                var rowdis2 = Mathf.Abs(Node.Row - node2.Row);
                if (rowdis1 == rowdis2)
                {
                    var dis1 = 0f;
                    var dis2 = 0f;
                    dis1 = Mathf.Abs(Node.transform.position.x - node1.transform.position.x);
                    dis2 = Mathf.Abs(Node.transform.position.x - node2.transform.position.x);
                    return dis1.CompareTo(dis2);
                }
                return rowdis1.CompareTo(rowdis2);
            });

        return tars[0];
    }

    public int AddBuffByHalos(bool isLeft)
    {
        // Buildings get no halo buffs and report a count of 0.
        if (BattleField.Building.Contains(Node.name))
        {
            return 0;
        }

        //获得本方的所有光环对应的技能调用相应的方法
        EffectManager eManager = AppRoot.GetInstance<EffectManager>();
        int count = 0;
        BattleField bf = (BattleField)Node.Battle;
        var halos = bf.GetHaloDatas(isLeft);
        BuffConfigItem item = null;
        string showText = string.Empty;
        var buffShowOffTime = 0.5f;

        // A null halo collection applies nothing and returns 0.
        if (null != halos)
        {
            foreach (var halo in halos)
            {
                // Each halo buff is applied and its message shown 0.5 s after the previous one,
                // e.g. three halos show at 0, 0.5 and 1 s. The method then returns 3, so callers
                // can continue the delay.
                int effect = eManager.BuffAdd((int)halo.Value.Level, (int)halo.Value.BufferID, Node, false);
                item = ConfigManager.GetConfig<BuffConfigItem>(halo.Value.BufferID.ToString());
                showText = bf.GetShowText(item);
                HurtAction bHurtAction = Node.gameObject.GetComponent<HurtAction>();
                showText = showText + effect;
                if (item.Percentage)
                {
                    showText += "%↑";
                }
                else
                {
                    showText += "↑";
                }

                StartCoroutine(bHurtAction.PlayHaloMsg(showText, new Color(0, 1, 0), count * buffShowOffTime));
                count++;
            }
        }
        return count;
    }
}
