/*
 * Links a BattleField on the same GameObject to a battle panel that is loaded at runtime. While a
 * hero card is dragged, it checks each frame whether the spot is a legal drop, shows a marker and
 * the grid, and then turns a drop into a battle node. Drop validity is kept in Allow, which
 * UpdateDragShow recomputes in Update and AddNode reads, so a drag drop relies on the latest
 * frame's check. Units placed before the battle starts are counted in m_preuse and reported to the
 * server together in StartBattle; after the start, each placement is reported at once. Update does
 * nothing until WaitShowUI has set m_ui, and after that it also copies base and PvP resource
 * values into the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗界面显示接口类
/// </summary>
public class BattleUI : MonoBehaviour
{
    /// <summary>
    /// Marker shown over a legal drop spot while dragging.
    /// </summary>
    public BattleOperationPos Kuang;
    public BattleGrid Grid;
    /// <summary>
    /// 仅为特殊战斗用的特殊逻辑
    /// </summary>
    public SpecialBattleDel AutoDel;
    /// <summary>
    /// Cached BattleField; the Battle property fetches it from this GameObject on first use.
    /// </summary>
    private BattleField m_battle;

    protected BattleField Battle
    {
        get { return m_battle ?? (m_battle = GetComponent<BattleField>()); }
    }

    /// <summary>
    /// Keeps the given x but snaps z to the centre of the row that position falls in, with y fixed
    /// at 0.
    /// </summary>
    public void ShowKuang(Vector3 position)
    {
        if (!Kuang.gameObject.activeInHierarchy)
        {
            Kuang.gameObject.SetActive(true);
        }
        
        var x = position.x;
        var rowpos = BattleNode.GetRowPos(BattleNode.GetRow(position.z));
        Kuang.SetPos(new Vector3(x, 0, rowpos));
    }

    public void HideKuang()
    {
        Kuang.gameObject.SetActive(false);
    }

    protected void ShowGrid()
    {
        if (Grid != null)
        {
            if (Battle.GameStart)
            {
                Grid.Reshow();
            }
            else
            {
                Grid.Show();
            }
            
            Grid.gameObject.SetActive(true);
        }
    }

    protected void HideGrid()
    {
        if (Grid != null)
        {
            Grid.gameObject.SetActive(false);
        }
    }

    public Camera UICam;
    public Camera MainCam;

    /// <summary>
    /// Returns true only when neither of two downward rays, started 0.5 units left and right of
    /// pos, hits a collider on the Default or InsPlayer1 layer; callers lift pos (y 10) so the rays
    /// start above the units being tested.
    /// </summary>
    protected bool PhysicTest(Vector3 pos)
    {
        var layer = 1 << LayerMask.NameToLayer("Default") | 1 << LayerMask.NameToLayer("InsPlayer1");
        var ret1 = Physics.Raycast(pos + new Vector3(0.5f, 0f, 0), Vector3.down, float.MaxValue, layer);
        var ret2 = Physics.Raycast(pos - new Vector3(0.5f, 0f, 0), Vector3.down, float.MaxValue, layer);
        if (ret1 || ret2)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Recomputes Allow for the dragged object: the row must be 0 to 2 and the grid must report the
    /// pointer inside it. Then the grid x must lie left of the row's mid line plus 0.5 and the
    /// panel must accept the grid cell. Once the battle has started, or when the drag began from
    /// the UI, the spot must also be physically free. When nothing is dragged, the grid is hidden
    /// only if aotohide is true.
    /// </summary>
    private void UpdateDragShow(bool aotohide = true)
    {
        if (m_ui.Draging && m_ui.DragGo != null)
        {
            var n = m_ui.DragGo;
            ShowGrid();
            float rowx = Grid.GridPos.x;
            var row = BattleNode.GetRow(n.transform.position.z);
            //判断是不是在排之内
            if (row >= 0 && row <= 2 && Grid.InGrid)
            {
                var rowz = BattleNode.GetRowPos(row);
                var newpos = new Vector3(rowx, 10, rowz);

                MidLineScript line;
                // If the row has no entry in m_lines, or its entry is null, Allow keeps the value
                // it already held before this check.
                if (m_lines.ContainsKey(row))
                {
                    line = m_lines[row];
                    if (line != null)
                    {
                        // Example: a mid line at x 4 gives a limit of 4.5, so a grid x of 4.4
                        // passes and 4.6 fails.
                        Allow = rowx < line.transform.position.x + .5f;
                    }
                }

                if (Allow)
                {
                    Allow = m_ui.AllowPos(Grid.GridX, Grid.GridY);
                }

                //战斗已开始或者从界面拖出时才进行物理测试
                if (Allow && (Battle.GameStart || m_ui.DragFromUI))
                {

                    Allow = PhysicTest(newpos);
                }
            }
            else
            {
                Allow = false;
            }

            if (Allow)
            {
                ShowKuang(n.transform.position);
            }
            else
            {
                HideKuang();
            }

            // Grid cells are tinted by the final Allow, and the dragged hero's attack area is
            // drawn.
            Grid.SetEnable(Allow);
            if (m_ui.HeroData != null)
            {
                Grid.SetAtkArea(m_ui.HeroData.AtkX, m_ui.HeroData.AtkY);
            }
        }
        else if (aotohide)
        {
            HideGrid();
        }
    }
    /// <summary>
    /// 此次BattleUI操作是否是合法操作
    /// </summary>
    protected bool Allow { get; private set; }

    /// <summary>
    /// 认输投降
    /// </summary>
    public void GiveUp()
    {
        Battle.GiveUp();
    }

    /// <summary>
    /// 指定坐标位置是否为空
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool PosEmpty(Vector3 pos)
    {
        // Snaps pos to the grid's current x and to its row's centre, then counts it as empty when
        // the row is 0 to 2 and a physics test started 10 units higher finds nothing.
        var x = Grid.GridPos.x;
        var row = BattleNode.GetRow(pos.z);
        pos.x = x;
        pos.z = BattleNode.GetRowPos(row);
        if (row >= 0 && row <= 2
             && PhysicTest(pos + new Vector3(0, 10, 0)))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// For each unit config id, how many units were placed before the battle started; StartBattle
    /// sends these counts and subtracts them.
    /// </summary>
    private readonly Dictionary<int, int> m_preuse = new Dictionary<int, int>();
    /// <summary>
    /// Mid line of each row, keyed by MidLineScript.Row and filled in Awake.
    /// </summary>
    private readonly Dictionary<int, MidLineScript> m_lines = new Dictionary<int, MidLineScript>();


    /// <summary>
    /// 拖拽放进去当前prepare层
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public bool TryAddDragNode(GameData.HeroData data, BattleNode node)
    {
        // Accepts a dragged drop only in rows 0 to 2 and only at or left of the row mid line's
        // right edge, which is the line position plus half its box collider width.
        var row = BattleNode.GetRow(node.transform.position.z);
        //检查排数在边界排数内
        if (row < 0 || row > 2)
        {
            return false;
        }
        //获取当前排的分界线
        var line = m_lines[row];
        //获取分界线位置，找出右边界
        var linepos = line.transform.position;
        // Example: a line at x 3 with collider width 2 gives an edge of 4, so a node at x 4.5 is
        // refused.
        var rigth = linepos.x + ((BoxCollider)line.GetComponent<Collider>()).size.x / 2f;
        //检查拖拽的x坐标在右边界内，否则就是错误的拖拽
        {
            var nodepos = node.transform.position;
            if (nodepos.x > rigth)
            {
                return false;
            }
            Debug.Log(string.Format("TryAddDragNode at {0} while max is {1}",
                node.transform.position.x, rigth));

            return AddNode(data, node, row, true);
        }
    }
    /// <summary>
    /// 战斗界面拖拽添加prepare
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public bool TryAddNode(GameData.HeroData data, BattleNode node)
    {
        // Non-drag path: AddNode skips the Allow check here, so only the row range is enforced.
        var row = BattleNode.GetRow(node.transform.position.z);
        return AddNode(data, node, row, false);
    }

    private bool AddNode(GameData.HeroData data, BattleNode node, int row, bool isdrag)
    {
        // A drag drop also needs Allow from the latest UpdateDragShow; other adds go ahead for any
        // row from 0 to 2.
        if (row < 0 || row > 2)
        {
            return false;
        }
        //如果是再拖拽过程中，要判断是否在不允许范围了
        if (( isdrag && Allow) || !isdrag)
        {
            var nodedata = GetBattleNodeData(data);

            //更强制摆放到格子上
            if (isdrag && !Battle.GameStart && Grid != null && Grid.InGrid)
            {
                // Before the battle starts, a dragged node is snapped to the centre of its grid
                // cell, keeping its height.
                var x = Grid.GetGridPosX(node.transform.position.x);
                var z = Grid.GetGridPosZ(node.transform.position.z);
                var worldpos = Grid.GetWorldPos(x, z);
                var pos1 = node.transform.position;
                pos1.x = worldpos.x;
                pos1.z = worldpos.z;
                node.transform.position = pos1;
            }

            // Only synced battles with a non-zero HeroType record usage. Before the start, uses
            // pile up in m_preuse. During the battle, each unit is sent to the server at once and
            // the local count drops by one. After game over, nothing is recorded.
            if (Battle.Arg.NeedSync && nodedata.HeroType != 0)
            {
                int id = Convert.ToInt32(nodedata.CfgID);
                if (!Battle.GameStart)
                {
                    //把使用的英雄加入到该本次使用列表
                    if (m_preuse.ContainsKey(id))
                    {
                        m_preuse[id]++;
                    }
                    else
                    {
                        m_preuse.Add(id, 1);
                    }
                }
                else if (!Battle.GameOver)
                {
                    //是正式开始的状态，所有同步到服务器
                    var manager = AppRoot.GetInstance<NetworkManager>();
                    StartCoroutine(manager.UseUnit(
                        id, 1,
                        OnUseHero));
                    var pdata = PlayerData.GetBlackHero(id);
                    pdata.BattleData.Count--;
                }
            }

            //添加到隔离层，隔离层要能接受点击消息
            node.GetComponent<Collider>().enabled = true;

            // The node counts as the hired hero only when data is the very same object as
            // Battle.Arg.Employe, which is a reference comparison.
            bool isemploe = false;
            var redheo = data as GameData.RedHeroData;
            if (redheo != null && redheo == Battle.Arg.Employe)
            {
                isemploe = true;
            }
            Battle.AddGenHeroNode(nodedata, row, node, isdrag, 0, isemploe);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Non-hero data and most battle types build node data straight from the hero. PVESpecial,
    /// Legion and PVEBurning instead start heroes with the hp and sp saved for their GeneralID in
    /// the battle arg, falling back to HpMax and 0 sp. A battle type not listed here throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private BattleNodeData GetBattleNodeData(GameData.HeroData data)
    {
        if (data.IsHero)
        {
            //Hero的属性分开记录
            GameData.RedHeroData ndata = (GameData.RedHeroData)data;
            var hp = ndata.BattleData.HpMax;
            int cursp = 0;
            switch (Battle.Arg.ArgType)
            {
                case EmBattleArgType.PVP:
                case EmBattleArgType.PVENormal:
                    {
                        return BattleNodeGenerater.GetDataFrom(data);
                    }
                case EmBattleArgType.PVESpecial:
                    {
                        var arg = (PVESpecialBattleArg) Battle.Arg;
                        var num = ndata.BattleData.GeneralID;
                        // Saved infos are keyed by the GeneralID written as a string.
                        var id = num.ToString();
                        if (arg.CurData != null && arg.CurData.infos != null &&
                            arg.CurData.infos.ContainsKey(id))
                        {
                            hp = arg.CurData.infos[id].hp;
                            cursp = arg.CurData.infos[id].sp;
                        }

                        return BattleNodeGenerater.GetDataFrom(ndata, (int)hp, cursp);
                    }
                case EmBattleArgType.Tutorials:
                    {
                        return BattleNodeGenerater.GetDataFrom(data);
                    }
                case EmBattleArgType.Boss:
                    {
                        return BattleNodeGenerater.GetDataFrom(data);
                    }
                case EmBattleArgType.Legion:
                    {
                        var arg = (PVPLegionArg) Battle.Arg;
                        var num = ndata.BattleData.GeneralID;
                        var id = num.ToString();
                        if (arg.CurData != null && arg.CurData.selfInfo != null &&
                            arg.CurData.selfInfo.ContainsKey(id))
                        {
                            hp = arg.CurData.selfInfo[id].hp;
                            // Legion battles keep the saved hp but always start with 0 sp.
                            cursp = 0;
                        }

                        return BattleNodeGenerater.GetDataFrom(ndata, (int)hp, cursp);
                    }
                case EmBattleArgType.PVEBurning:
                    {
                        var arg = (PVEBurningArg)Battle.Arg;
                        string id = ndata.BattleData.GeneralID.ToString();
                        if (arg.CurData != null && arg.CurData.selfInfo != null &&
                            arg.CurData.selfInfo.ContainsKey(id))
                        {
                            hp = arg.CurData.selfInfo[id].hp;
                            cursp = (int)arg.CurData.selfInfo[id].sp;
                        }

                        return BattleNodeGenerater.GetDataFrom(ndata, (int)hp, cursp);
                    }
                case EmBattleArgType.Precious:
                    {
                        return BattleNodeGenerater.GetDataFrom(data);
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        else
        {
            return BattleNodeGenerater.GetDataFrom(data);
        }
    }

    private void OnUseHero(GameResponseBase obj)
    {

    }

    /// <summary>
    /// 交换两个结点的位置
    /// </summary>
    /// <param name="from"></param>
    /// <param name="to"></param>
    public void ExchangeNode(GameObject from,GameObject to)
    {
        // Positions are swapped only before the battle starts; afterwards the call does nothing.
        if (Battle.GameStart)
        {
            return;
        }
        var pos = from.transform.position;

        from.transform.position = to.transform.position;
        to.transform.position = pos;
    }

    /// <summary>
    /// Moves from to wpos, again only before the battle starts.
    /// </summary>
    public void ExchangeNode(GameObject from, Vector3 wpos)
    {
        if (Battle.GameStart)
        {
            return;
        }
        from.transform.position = wpos;
    }
    /// <summary>
    /// 开始战斗
    /// </summary>
    public void StartBattle()
    {
        //向服务器提交使用的所有英雄
        Battle.ClearPrepare();
        // For each config id, one UseUnit request carries the whole count gathered before the
        // start, and the same count is subtracted from the local black hero. Example: two drops of
        // id 7 send UseUnit(7, 2) and lower its Count by 2.
        foreach (var record in m_preuse)
        {
            var manager = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(manager.UseUnit(
                record.Key, record.Value,
                OnUseHero));
            var data = PlayerData.GetBlackHero(record.Key);
            data.BattleData.Count -= record.Value;
        }
    }

    internal void Awake()
    {
        // Each MidLineScript child must have a distinct Row, because Dictionary.Add throws on a
        // repeated key.
        var l = GetComponentsInChildren<MidLineScript>();
        foreach (var midLineScript in l)
        {
            m_lines.Add(midLineScript.Row,midLineScript);
        }
    }

    internal void Start()
    {
        ShowGrid();
    }

    internal void Update()
    {
        // Unity's bool check on m_ui is false until WaitShowUI assigns the panel, and also after
        // the panel is destroyed.
        if (!m_ui)
        {
            return;
        }
        // Before the start, the grid stays visible when nothing is dragged; afterwards it hides.
        UpdateDragShow(Battle.GameStart);
        UpdateRes();
    }
    private void UpdateGrid()
    {
    }

    internal void OnDestroy() {}

    /// <summary>
    /// Last time sent to the panel. SetTime forwards only changes, and since this starts at 0, a
    /// first call with 0 is not forwarded.
    /// </summary>
    private int m_time;

    /// <summary>
    /// 设置时间
    /// </summary>
    /// <param name="time"></param>
    /// <param name="isgame">如果是战斗中的时间，要特殊显示，红色+倒计时</param>
    public void SetTime(int time,bool isgame)
    {
        if (m_time != time)
        {
            m_time = time;
            if (m_ui != null)
            {
                m_ui.SetTime(m_time, isgame);
            }
        }
    }

    /// <summary>
    /// 左右基地的结点，可以从结点获取显示数据
    /// </summary>
    private BattleNode m_leftboss;
    /// <summary>
    /// Static nodes are looked up by name and cached once found; the lookup repeats each frame
    /// while the field is still null.
    /// </summary>
    private BattleNode m_rightboss;
    /// <summary>
    /// 敌人的结点
    /// </summary>
    private BattleNode m_rightres1;
    /// <summary>
    /// m_rightres2 holds the gold node and m_rightres1 the food node, as ShowPvPRes uses them.
    /// </summary>
    private BattleNode m_rightres2;

    /// <summary>
    /// PVP时显示资源变化
    /// </summary>
    private void UpdateRes()
    {
        //检查左右基地是否有结点
        if (m_leftboss == null)
        {
            // The left base value is sent every frame, as 0 while no leftboss node exists; the
            // right side is sent only once its node is found.
            m_leftboss = Battle.GetStaticNode("leftboss");
        }

        int hp = 0;
        if (m_leftboss != null)
        {
            hp = m_leftboss.Hp;
        }

        SetResHP(hp, true, 0);

        if (m_rightboss == null)
        {
            m_rightboss = Battle.GetStaticNode("rightboss");
        }
        
        if (m_rightboss != null)
        {
            hp = m_rightboss.Hp;

            SetResHP(hp, false, 0);

            // PvP resources are shown only after the battle starts and only for a PVPBattleArg.
            if (Battle.GameStart && Battle.Arg is PVPBattleArg)
            {
                ShowPvPRes();
            }
        }
    }
    /// <summary>
    /// PVP情况下的特殊显示
    /// </summary>
    private void ShowPvPRes()
    {
        //右边两个类型资源的结点
        var allgold = Battle.Arg.Gold;
        // The gold node is cached the same way as the base nodes.
        if (m_rightres2 == null)
        {
            m_rightres2 = Battle.GetStaticNode("rightres2");

        }
        if (m_rightres2 != null)
        {
            // Enemy gold is the arg's Gold scaled by rightres2's remaining hp fraction, and the
            // player gets the rest. Example: Gold 1000, Hp 30 and HpMax 100 give 300 to the enemy
            // and 700 to the player.
            allgold = (int)((float)m_rightres2.Hp / (float)m_rightres2.HpMax * (float)allgold);

            // Values go to the panel only when they differ from the cached ones, which start at 0.
            if (m_enemygold != allgold)
            {
                SetResHP(allgold, false, 1);
                m_enemygold = allgold;
            }
            var mygold = (Battle.Arg.Gold - allgold);
            if (m_mygold != mygold)
            {
                SetResHP(mygold, true, 1);
                m_mygold = mygold;
            }
        }
        //右边两个类型资源的结点
        var allfood = Battle.Arg.Food;
        if (m_rightres1 == null)
        {
            m_rightres1 = Battle.GetStaticNode("rightres1");

        }
        if (m_rightres1 != null)
        {
            // Food is split the same way, using rightres1 and restype 2.
            allfood = (int)((float)m_rightres1.Hp / (float)m_rightres1.HpMax * (float)allfood);
            if (m_enemyfood != allfood)
            {
                SetResHP(allfood, false, 2);
                m_enemyfood = allfood;
            }
            var myfood = (Battle.Arg.Food - allfood);
            if (m_myfood != myfood)
            {
                SetResHP(myfood, true, 2);
                m_myfood = myfood;
            }
        }

    }

    /// <summary>
    /// Last gold and food values sent for each side.
    /// </summary>
    private int m_mygold;
    private int m_myfood;
    private int m_enemygold;
    private int m_enemyfood;

    /// <summary>
    /// Battle panel set by WaitShowUI; the methods that call m_ui directly need it to be loaded
    /// first.
    /// </summary>
    private BattleInUIPanel m_ui;
    /// <summary>
    /// 设置某个血量值
    /// </summary>
    /// <param name="value"></param>
    /// <param name="isleft"></param>
    public void SetResHP(int value, bool isleft,int restype)
    {
        // restype 0 is base hp, 1 is gold and 2 is food, as UpdateRes and ShowPvPRes use them.
        m_ui.SetRes(value,isleft,restype);
    }

    /// <summary>
    /// 获取资源当前值
    /// </summary>
    /// <param name="isleft"></param>
    /// <param name="restype">==0表示基地血量，==1表示金币，==2表示食物</param>
    /// <returns></returns>
    public int GetResHP(bool isleft, int restype)
    {
        return m_ui.GetRes(isleft,restype);
    }
    /// <summary>
    /// 显示UI
    /// </summary>
    public void ShowUI()
    {
        // Once the game is over, the panel is not shown again.
        if (Battle.GameOver)
        {
            return;
        }
        StartCoroutine(WaitShowUI());
    }

    public void HideUI()
    {
        if (m_ui != null)
        {
            m_ui.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads the panel that matches the battle type only on the first call, at depth -10, and waits
    /// for GameUIManager to finish; a type not listed here throws. Every call then activates the
    /// panel and runs Init with the battle again.
    /// </summary>
    protected IEnumerator WaitShowUI()
    {
        if (m_ui == null)
        {
            var sui = AppRoot.GetInstance<GameUIManager>();
            switch (Battle.Arg.ArgType)
            {
                case EmBattleArgType.PVP:
                case EmBattleArgType.PVENormal:
                case EmBattleArgType.Boss:
                case EmBattleArgType.Precious:
                    {
                        var uic = new SUIContainer<BattleUIPanel>("battleui", -10);
                        yield return StartCoroutine(sui.ShowUI(uic));
                        // The as cast leaves m_ui null if the loaded panel is not a
                        // BattleInUIPanel, and then the next call loads it again.
                        m_ui = uic.GetPanel() as BattleInUIPanel;
                        break;
                    }
                case EmBattleArgType.PVESpecial:
                    {
                        var uic = new SUIContainer<SpecialBattleUIPanel>("battlespeicalui", -10);
                        yield return StartCoroutine(sui.ShowUI(uic));
                        m_ui = uic.GetPanel() as BattleInUIPanel;
                        break;
                    }
                case EmBattleArgType.Tutorials:
                    {
                        var uic = new SUIContainer<TutorialsBattleUIPanel>("battletorui", -10);
                        yield return StartCoroutine(sui.ShowUI(uic));
                        m_ui = uic.GetPanel() as BattleInUIPanel;
                        break;
                    }
                case EmBattleArgType.Legion:
                case EmBattleArgType.PVEBurning:
                    {
                        var uic = new SUIContainer<BattleUIPanel>("battleui", -10);
                        yield return StartCoroutine(sui.ShowUI(uic));
                        m_ui = uic.GetPanel() as BattleInUIPanel;
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        if (m_ui != null)
        {
            m_ui.gameObject.SetActive(true);
            m_ui.Init(Battle);
        }
    }

    /// <summary>
    /// 隐藏更换英雄按钮
    /// </summary>
    public void HideChangeBtn()
    {
        m_ui.ShowChangeBtn(false);
    }

    /// <summary>
    /// 获取预备的使用的英雄
    /// </summary>
    /// <returns></returns>
    public EmployUse GetEmploy()
    {
        return m_ui.Employs;
    }

    /// <summary>
    /// 获取使用的黑卡英雄
    /// </summary>
    /// <returns></returns>
    public List<SpecialHeroData> GetHeros()
    {
        return m_ui.Heros;
    }

    public int GetPay()
    {
        return m_ui.Pay;
    }

    public Vector3 GetLbitemPos()
    {
        return m_ui.GetLbitemPos();
    }

    public void AddItemCount()
    {
        m_ui.ItemCount++;
    }

    /// <summary>
    /// 是否可以操作战斗
    /// </summary>
    /// <returns></returns>
    public bool CanOperate()
    {
        return m_ui.CanOperate();
    }

    /// <summary>
    /// 显示界面并等待操作面板禁用流程结束
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetUncontrol()
    {
        // Activates the panel first so it can run the coroutine, then waits for the control pad
        // disable sequence to finish.
        m_ui.gameObject.SetActive(true);
        yield return StartCoroutine(m_ui.SetControlPadDisable());
    }
}
