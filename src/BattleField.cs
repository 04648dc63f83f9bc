using System.Collections;
using System.Collections.Generic;
using GameData;
using SerData;
using UnityEngine;

/// <summary>
/// The battle level's controller. It sits on the level's root object (tagged "battle"), builds
/// both sides from the battle argument (Create*Battle), lets the player prepare, runs the fight
/// and ends it with a result: the left side wins when the enemy castle falls (or, without a
/// castle, when every enemy is dead) and loses when its own castle falls, when the time limit
/// runs out, when it gives up, or when it has nobody left to fight. The result is posted to the
/// server, handed to BattleManager and shown by the reward panel, whose close calls BattleExit.
/// Rows lie along z (BattleNode.GetRowPos); the left side stands at negative x and walks to +x.
/// </summary>
public class BattleField : BattleGame, INetReciver
{
    /// <summary>
    /// Names of the static nodes: castles, the wall and the two resource buildings. They take no
    /// buffs and are never targets of halos.
    /// </summary>
    public static readonly List<string> Building = new List<string>
    {
        "leftboss", "rightboss", "rightwall", "rightres1", "rightres2"
    };

    /// <summary>
    /// Seconds the player has to prepare before the fight starts by itself.
    /// </summary>
    public float PrepareTime = 10f;

    /// <summary>
    /// Seconds the victory pose lasts before the result is reported.
    /// </summary>
    public float ReportDelay = 2f;

    public float LeftCastleX = -27f;
    public float RightCastleX = 27f;
    public float WallX = 16f;
    public float ResX = 22f;
    public float HeroX = -18f;
    public float FriendX = -12f;
    public float DefAheadX = 8f;
    public float DefBackX = 14f;
    public float ColumnGap = 2.5f;

    public Transform EftLayer;

    private readonly Dictionary<GameObject, NodeSkillData> m_leftHalos = new Dictionary<GameObject, NodeSkillData>();
    private readonly Dictionary<GameObject, NodeSkillData> m_rightHalos = new Dictionary<GameObject, NodeSkillData>();
    private readonly HashSet<BattleNode> m_fated = new HashSet<BattleNode>();
    private readonly HashSet<BattleNode> m_roleFated = new HashSet<BattleNode>();
    private int m_genId;
    private bool m_hasRightCastle;
    private float m_timeLeft;
    private float m_fightTime;

    public IBattleArg Arg { get; private set; }
    public IBattleConsume Consume { get; private set; }
    public BattleUI UI { get; private set; }
    public bool IsWin { get; private set; }
    public bool IsSkilling { get; set; }

    /// <summary>
    /// The replay record of a PvP fight: when the attack started, units added and skills cast.
    /// </summary>
    public PvPBattleReport Report { get; private set; }

    /// <summary>
    /// What the fight hands out while it runs, when the argument carries it (ItemDropScript).
    /// </summary>
    public IStartRes StartRes
    {
        get { return Arg as IStartRes; }
    }

    #region level setup

    internal void Awake()
    {
        gameObject.tag = "battle";
        Xmin = LeftCastleX - 3f;
        Xmax = RightCastleX + 3f;
        if (EftLayer == null)
        {
            EftLayer = NewChild("EftLayer").transform;
        }
        // GetComponents (not GetComponent) so a placeholder root does not get parts made for it.
        if (GetComponents<BattleFPS>().Length == 0)
        {
            gameObject.AddComponent<BattleFPS>();
        }
        if (GetComponents<BattleReportPlayer>().Length == 0)
        {
            gameObject.AddComponent<BattleReportPlayer>();
        }
        // The dividing lines must exist before BattleUI wakes, since it collects them then.
        if (GetComponentsInChildren<MidLineScript>().Length == 0)
        {
            for (int row = 0; row < 3; row++)
            {
                GameObject line = NewChild("midline" + row);
                line.transform.position = new Vector3(0, 0, BattleNode.GetRowPos(row));
                line.layer = 2;
                line.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 3.5f);
                line.AddComponent<MidLineScript>().Row = row;
            }
        }
        BattleUI[] uis = GetComponents<BattleUI>();
        UI = uis.Length > 0 ? uis[0] : gameObject.AddComponent<BattleUI>();
        if (UI.Grid == null)
        {
            UI.Grid = NewChild("grid").AddComponent<BattleGrid>();
        }
        if (UI.Kuang == null)
        {
            GameObject kuang = NewChild("kuang");
            UI.Kuang = kuang.AddComponent<BattleOperationPos>();
            kuang.SetActive(false);
        }
    }

    private GameObject NewChild(string childName)
    {
        var go = new GameObject(childName);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public IEnumerator CreatePvEBattle(PVEBattleArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreatePvPBattle(PVPBattleArg arg)
    {
        if (arg != null)
        {
            Report = new PvPBattleReport(arg);
        }
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreateSpecialBattle(PVESpecialBattleArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreateTutorialsBattle(TutorialsBattleArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreateBurningBattle(PVEBurningArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreateLegionBattle(PVPLegionArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreateBossBattle(PVEBossArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    public IEnumerator CreatePreciousBattle(PVPPreciousArg arg)
    {
        yield return StartCoroutine(Build(arg));
    }

    /// <summary>
    /// Places buildings, defenders, friends and the player's heroes, takes the pre-battle
    /// security snapshot, shows the battle panel and starts the preparation clock.
    /// </summary>
    private IEnumerator Build(IBattleArg arg)
    {
        if (arg == null || Arg != null)
        {
            yield break;
        }
        Arg = arg;
        Consume = CreateConsume(arg);
        BattleRandom.Init(arg.RandomSeed, 0);
        Time.timeScale = 1f;
        GameBattleSecurity security = AppRoot.GetInstance<GameBattleSecurity>();
        if (security != null)
        {
            security.ClearCombatDatas();
        }

        yield return StartCoroutine(CreateStatic(arg.Home, true, "leftboss", LeftCastleX, 1));
        yield return StartCoroutine(CreateStatic(arg.Castal, false, "rightboss", RightCastleX, 1));
        m_hasRightCastle = GetStaticNode("rightboss") != null;
        yield return StartCoroutine(CreateStatic(arg.Wall, false, "rightwall", WallX, 1));
        yield return StartCoroutine(CreateStatic(arg.ResGold, false, "rightres2", ResX, 0));
        yield return StartCoroutine(CreateStatic(arg.ResFood, false, "rightres1", ResX, 2));

        yield return StartCoroutine(CreateLine(arg.DefItemsAhead, false, DefAheadX, 0));
        yield return StartCoroutine(CreateLine(arg.DefItemsBack, false, DefBackX, 11));
        yield return StartCoroutine(CreateLine(arg.FriendsAhead, true, FriendX, 0));
        yield return StartCoroutine(CreateLine(arg.FriendsBack, true, FriendX - 3 * ColumnGap, 9));

        int index = 0;
        if (arg.Heros != null)
        {
            foreach (RedHeroData hero in arg.Heros)
            {
                yield return StartCoroutine(CreateHero(hero, index++, false));
            }
        }
        if (arg.Employe != null)
        {
            yield return StartCoroutine(CreateHero(arg.Employe, index, true));
        }

        if (security != null && arg is IRealBattleArg && arg.Home != null && arg.Heros != null && arg.Units != null)
        {
            security.SvrEmenyInfos = new List<string>();
            security.CreateBeforeBattle(arg);
        }

        UI.ShowUI();
        StartCoroutine(RunBattle());
    }

    private IEnumerator CreateStatic(BattleNodeData data, bool isLeft, string nodeName, float x, int row)
    {
        if (data == null)
        {
            yield break;
        }
        BattleNode node = NewNode(nodeName, new Vector3(x, 0, BattleNode.GetRowPos(row)), true);
        yield return StartCoroutine(SetupNode(node, data, isLeft, row, 0, false));
    }

    /// <summary>
    /// Places one line of units keyed by slot: slot - first gives the column (three rows each),
    /// counted away from the middle of the field.
    /// </summary>
    private IEnumerator CreateLine(Dictionary<int, BattleNodeData> items, bool isLeft, float x, int first)
    {
        if (items == null)
        {
            yield break;
        }
        var slots = new List<int>(items.Keys);
        slots.Sort();
        foreach (int slot in slots)
        {
            BattleNodeData data = items[slot];
            if (data == null)
            {
                continue;
            }
            int cell = Mathf.Max(0, slot - first);
            int row = cell % 3;
            float column = (cell / 3) * ColumnGap;
            float posx = isLeft ? x - column : x + column;
            BattleNode node = NewNode("node", new Vector3(posx, 0, BattleNode.GetRowPos(row)), false);
            yield return StartCoroutine(SetupNode(node, data, isLeft, row, 0, false));
        }
    }

    private IEnumerator CreateHero(RedHeroData hero, int index, bool isEmploy)
    {
        BattleNodeData data = GetHeroData(hero);
        if (data == null)
        {
            yield break;
        }
        int row = index % 3;
        float x = HeroX - (index / 3) * ColumnGap;
        BattleNode node = NewNode("node", new Vector3(x, 0, BattleNode.GetRowPos(row)), false);
        yield return StartCoroutine(SetupNode(node, data, true, row, 0, isEmploy));
    }

    /// <summary>
    /// A hero's fighting data; the staged modes bring back the hp and sp a hero kept from its
    /// last fight.
    /// </summary>
    private BattleNodeData GetHeroData(RedHeroData hero)
    {
        if (hero == null)
        {
            return null;
        }
        string id = hero.BattleData.GeneralID.ToString();
        SpecialHeroData kept = null;
        var special = Arg as PVESpecialBattleArg;
        var burning = Arg as PVEBurningArg;
        var legion = Arg as PVPLegionArg;
        if (special != null && special.CurData != null && special.CurData.infos != null)
        {
            special.CurData.infos.TryGetValue(id, out kept);
        }
        else if (burning != null && burning.CurData != null && burning.CurData.selfInfo != null)
        {
            burning.CurData.selfInfo.TryGetValue(id, out kept);
        }
        else if (legion != null && legion.CurData != null && legion.CurData.selfInfo != null)
        {
            legion.CurData.selfInfo.TryGetValue(id, out kept);
        }
        if (kept != null)
        {
            return BattleNodeGenerater.GetDataFrom(hero, kept.hp, legion != null ? 0 : kept.sp);
        }
        return BattleNodeGenerater.GetDataFrom(hero);
    }

    /// <summary>
    /// A node object with the parts every battle node carries: collider, avatar, hurt handling,
    /// health bar, frame-event checker and a model with an Animation. It is a root object, since
    /// the battle actions read its side and spot from transform.root.
    /// </summary>
    private BattleNode NewNode(string nodeName, Vector3 pos, bool building)
    {
        var go = new GameObject(nodeName);
        go.transform.position = pos;
        var box = go.AddComponent<BoxCollider>();
        // A building stands across all three rows so every row's search ray meets it.
        box.size = building ? new Vector3(2f, 2f, 10.5f) : new Vector3(1f, 2f, 1f);
        box.center = building ? new Vector3(0f, 1f, BattleNode.GetRowPos(1) - pos.z) : new Vector3(0f, 1f, 0f);
        var node = go.AddComponent<BattleNode>();
        CompleteNode(node);
        return node;
    }

    private void CompleteNode(BattleNode node)
    {
        GameObject go = node.gameObject;
        if (go.GetComponents<Collider>().Length == 0)
        {
            go.AddComponent<BoxCollider>().center = new Vector3(0f, 1f, 0f);
        }
        if (go.GetComponents<AvatarContainer>().Length == 0)
        {
            go.AddComponent<AvatarContainer>();
        }
        if (go.GetComponents<AvatarCreator>().Length == 0)
        {
            go.AddComponent<AvatarCreator>();
        }
        if (go.GetComponents<HurtAction>().Length == 0)
        {
            go.AddComponent<HurtAction>();
        }
        if (go.GetComponents<BattleNodeHpShow>().Length == 0)
        {
            var blood = new GameObject("bloodgo");
            blood.transform.parent = go.transform;
            blood.transform.localPosition = new Vector3(0f, 2.5f, 0f);
            foreach (string part in new[] { "blood", "bg" })
            {
                var sprite = new GameObject(part);
                sprite.transform.parent = blood.transform;
                sprite.transform.localPosition = Vector3.zero;
                sprite.AddComponent<UISprite>();
            }
            go.AddComponent<BattleNodeHpShow>();
        }
        if (go.GetComponentsInChildren<AnimationChecker>().Length == 0)
        {
            go.AddComponent<AnimationChecker>();
        }
    }

    /// <summary>
    /// Loads the node's model and AI, gives it the default AI and states when its AI prefab
    /// brings none, and hands it its data.
    /// </summary>
    private IEnumerator SetupNode(BattleNode node, BattleNodeData data, bool isLeft, int row, int genid, bool isEmploy)
    {
        // One frame first, so the node's parts have started (HurtAction finds its node in Start).
        yield return null;
        if (node == null)
        {
            yield break;
        }
        var avatar = node.GetComponent<AvatarCreator>();
        if (!string.IsNullOrEmpty(data.ModelID))
        {
            string wing = data.wing > 0 ? data.wing.ToString() : null;
            yield return StartCoroutine(avatar.CreateModel(data.ModelID, false, wing, data.god));
        }
        if (node == null)
        {
            yield break;
        }
        if (node.GetComponentsInChildren<Animation>().Length == 0)
        {
            GameObject model = avatar.Model;
            if (model == null)
            {
                model = new GameObject("model");
                model.transform.parent = node.transform;
                model.transform.localPosition = Vector3.zero;
            }
            model.AddComponent<Animation>();
        }
        if (!string.IsNullOrEmpty(data.AI))
        {
            yield return StartCoroutine(avatar.AddAI(data.AI));
        }
        if (node == null)
        {
            yield break;
        }
        AddDefaultAI(node, data);
        node.InitData(genid > 0 ? genid : ++m_genId, row, isLeft, data, this, isEmploy);
        if (genid > m_genId)
        {
            m_genId = genid;
        }
        AddNode(node);
    }

    /// <summary>
    /// Heroes (HeroType 0) get the hero AI with its skill state; every other node the unit AI.
    /// Buildings have no speed, so their move state never walks.
    /// </summary>
    private void AddDefaultAI(BattleNode node, BattleNodeData data)
    {
        if (node.GetComponentsInChildren<BattleNodeAI>().Length > 0)
        {
            return;
        }
        Transform aiTrans = string.IsNullOrEmpty(data.AI) ? null : node.transform.Find(data.AI);
        GameObject ai = aiTrans != null ? aiTrans.gameObject : null;
        if (ai == null)
        {
            ai = new GameObject("ai");
            ai.transform.parent = node.transform;
            ai.transform.localPosition = Vector3.zero;
        }
        ai.AddComponent<MoveAction>();
        ai.AddComponent<NoneAction>();
        ai.AddComponent<StopState>();
        ai.AddComponent<DeathAction>();
        ai.AddComponent<AttackNormalAction>();
        if (data.HeroType == 0)
        {
            ai.AddComponent<SkillAction>();
            ai.AddComponent<AINormalHero>();
        }
        else
        {
            ai.AddComponent<AINormalUnit>();
        }
    }

    /// <summary>
    /// Puts a node the player brought onto the field (dragged from the panel, or replayed) into
    /// the fight on the left side. genid 0 gives it a new id; a replay passes its recorded id.
    /// </summary>
    public void AddGenHeroNode(BattleNodeData data, int row, BattleNode node, bool isdrag, int genid, bool isEmploy)
    {
        if (node == null || data == null)
        {
            return;
        }
        Vector3 pos = node.transform.position;
        pos.y = 0;
        pos.z = BattleNode.GetRowPos(row);
        node.transform.position = pos;
        CompleteNode(node);
        if (Report != null && GameStart)
        {
            Report.AddNodeAddStep(m_fightTime, pos.x, row, genid > 0 ? genid : m_genId + 1, data.CfgID, data.Lv);
        }
        StartCoroutine(SetupNode(node, data, true, row, genid, isEmploy));
    }

    public BattleNode GetStaticNode(string nodeName)
    {
        foreach (BattleNode node in Nodes)
        {
            if (node != null && node.name == nodeName)
            {
                return node;
            }
        }
        return null;
    }

    private IBattleConsume CreateConsume(IBattleArg arg)
    {
        switch (arg.ArgType)
        {
            case EmBattleArgType.PVESpecial:
                return new SpecialBattleConsume();
            case EmBattleArgType.PVEBurning:
                return new BurningBattleConsume();
            case EmBattleArgType.Legion:
                return new LegionConsume();
            case EmBattleArgType.Precious:
                return new PreciouConsume();
            default:
                return new BattleConsume();
        }
    }

    #endregion

    #region fight

    /// <summary>
    /// Ends the preparation: every node's AI starts and the attack clock runs.
    /// </summary>
    public void ClearPrepare()
    {
        if (GameStart || GameOver || Arg == null)
        {
            return;
        }
        GameStart = true;
        if (Report != null)
        {
            Report.AtkTime = 0.001f;
        }
        foreach (BattleNode node in Nodes.ToArray())
        {
            if (node != null)
            {
                node.ReStart();
            }
        }
        SendMessage("OnBattleStartMsg", SendMessageOptions.DontRequireReceiver);
        BattleManager bm = AppRoot.GetInstance<BattleManager>();
        if (bm != null)
        {
            bm.SendMessage("SDMBattleStart", Arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    private IEnumerator RunBattle()
    {
        float prepare = PrepareTime;
        while (!GameStart && !GameOver && prepare > 0)
        {
            UI.SetTime(Mathf.CeilToInt(prepare), false);
            prepare -= Time.deltaTime;
            yield return null;
        }
        ClearPrepare();
        m_timeLeft = Arg.LimitTime > 0 ? Arg.LimitTime : PVEBattleArg.DefaultLimitTime;
        while (!GameOver)
        {
            if (!IsSkilling)
            {
                m_timeLeft -= Time.deltaTime;
                m_fightTime += Time.deltaTime;
            }
            UI.SetTime(Mathf.Max(0, Mathf.CeilToInt(m_timeLeft)), true);
            CheckEnd();
            yield return null;
        }
    }

    private void CheckEnd()
    {
        BattleNode leftBoss = GetStaticNode("leftboss");
        if (leftBoss != null && (int)leftBoss.Hp <= 0)
        {
            EndBattle(false);
            return;
        }
        if (m_hasRightCastle)
        {
            BattleNode rightBoss = GetStaticNode("rightboss");
            if (rightBoss == null || (int)rightBoss.Hp <= 0)
            {
                EndBattle(true);
                return;
            }
        }
        else if (CountAlive(false, true) == 0)
        {
            EndBattle(true);
            return;
        }
        if (m_timeLeft <= 0)
        {
            EndBattle(false);
            return;
        }
        if (CountAlive(true, false) == 0 && !HasUnitsLeft())
        {
            EndBattle(false);
        }
    }

    /// <summary>
    /// Living nodes of one side; buildings count only when asked for.
    /// </summary>
    private int CountAlive(bool isLeft, bool withBuildings)
    {
        int count = 0;
        foreach (BattleNode node in Nodes)
        {
            if (node == null || node.IsLeft != isLeft || (int)node.Hp <= 0)
            {
                continue;
            }
            if (!withBuildings && Building.Contains(node.name))
            {
                continue;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Whether the player still has soldiers to send in, or a node is on its way onto the field.
    /// </summary>
    private bool HasUnitsLeft()
    {
        if (Arg.Units != null)
        {
            foreach (BlackHeroData unit in Arg.Units)
            {
                if (unit != null && (int)unit.BattleData.Count > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The player gives up: the fight ends as lost.
    /// </summary>
    public void GiveUp()
    {
        EndBattle(false);
    }

    private void EndBattle(bool win)
    {
        if (GameOver || Arg == null)
        {
            return;
        }
        GameOver = true;
        GameStart = false;
        IsWin = win;
        Arg.IsWin = win;
        IsSkilling = false;
        Time.timeScale = 1f;
        if (Report != null)
        {
            Report.StopTime = Mathf.Max(m_fightTime, 0.001f);
        }
        foreach (BattleNode node in Nodes.ToArray())
        {
            if (node != null)
            {
                node.Stop();
            }
        }
        UI.SetTime(Mathf.Max(0, Mathf.CeilToInt(m_timeLeft)), true);
        StartCoroutine(ReportResult());
    }

    protected override void OnNodeRemoved(BattleNode node)
    {
        m_fated.Remove(node);
        m_roleFated.Remove(node);
        if (!node.IsLeft && !Building.Contains(node.name))
        {
            SendMessage("OnEnemyDeadMsg", node.transform.position, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Records a cast in the PvP replay.
    /// </summary>
    public void OnPlaySkill(BattleNode node, NodeSkillData skill)
    {
        if (Report != null && node != null && skill != null)
        {
            Report.AddSkillStep(m_fightTime, node.BattleID, skill.CfgID, (int)skill.Level);
        }
    }

    #endregion

    #region result

    private IEnumerator ReportResult()
    {
        yield return new WaitForSeconds(ReportDelay);
        FillConsume();
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        if (!(Arg is IRealBattleArg) || net == null)
        {
            BattleExit();
            yield break;
        }
        switch (Arg.ArgType)
        {
            case EmBattleArgType.PVENormal:
            case EmBattleArgType.Tutorials:
                yield return StartCoroutine(net.Post<BattleRewardRes>("BattlePost", OnPvERewardRes,
                    "cid", StageID, "consume", Consume));
                break;
            case EmBattleArgType.PVP:
                yield return StartCoroutine(net.Post<BattleRewardRes>("PvPBattlePost", OnPvPRewardRes,
                    "uid", ((PVPBattleArg)Arg).Uid, "consume", Consume));
                break;
            case EmBattleArgType.PVESpecial:
                yield return StartCoroutine(net.Post<SpecialRewardRes>("SpecialBattlePost", OnSpecialRewardRes,
                    "consume", Consume));
                break;
            case EmBattleArgType.Legion:
                yield return StartCoroutine(net.Post<LegionBattleConsume>("LegionBattlePost", OnLegionRes,
                    "consume", Consume));
                break;
            case EmBattleArgType.Boss:
                yield return StartCoroutine(net.Post<WorldBossRes>("BossBattlePost", OnBossRes,
                    "consume", Consume));
                break;
            case EmBattleArgType.Precious:
                yield return StartCoroutine(net.Post<GetIncome>("PreciousBattlePost", OnPreciousRes,
                    "consume", Consume));
                break;
            case EmBattleArgType.PVEBurning:
                yield return StartCoroutine(net.Post<SpecialRewardRes>("PVEBurningBattlePost", OnBurningRes,
                    "consume", Consume));
                break;
        }
    }

    /// <summary>
    /// The id the result is posted for: the stage of a PvE fight.
    /// </summary>
    private string StageID
    {
        get
        {
            var pve = Arg as PVEBattleArg;
            if (pve != null)
            {
                return pve.ChildID;
            }
            var tutorial = Arg as TutorialsBattleArg;
            return tutorial != null ? tutorial.Cpid : string.Empty;
        }
    }

    /// <summary>
    /// Heroes that fought, the security summary, and for a plunder what was taken.
    /// </summary>
    private void FillConsume()
    {
        int result = IsWin ? 1 : 0;
        GameBattleSecurity security = AppRoot.GetInstance<GameBattleSecurity>();
        string[] log = security != null ? security.GetAfterAttData() : new string[0];
        var consume = Consume as BattleConsume;
        if (consume != null)
        {
            consume.result = result;
            consume.securityLog = log;
            if (Arg.Heros != null)
            {
                foreach (RedHeroData hero in Arg.Heros)
                {
                    consume.heros.Add((int)hero.BattleData.GeneralID);
                }
            }
            if (Arg.Employe != null)
            {
                consume.employ = new EmployUse { target_general_id = (int)Arg.Employe.BattleData.GeneralID };
            }
            consume.over_wall = Arg.Wall != null && GetStaticNode("rightwall") == null ? 1 : 0;
            consume.over_boss = m_hasRightCastle && IsWin ? 1 : 0;
            consume.get_gold = Taken(Arg.Gold, "rightres2");
            consume.get_food = Taken(Arg.Food, "rightres1");
            return;
        }
        var special = Consume as SpecialBattleConsume;
        if (special != null)
        {
            special.result = result;
            special.heros = KeptHeros();
            var sarg = (PVESpecialBattleArg)Arg;
            special.cp_id = sarg.DefData != null ? sarg.DefData.ID : string.Empty;
            return;
        }
        var burning = Consume as BurningBattleConsume;
        if (burning != null)
        {
            burning.result = result;
            burning.securityLog = log;
            burning.heros = KeptHeros();
            burning.target = KeptNodes(false);
            return;
        }
        var legion = Consume as LegionConsume;
        if (legion != null)
        {
            legion.result = result;
            legion.securityLog = log;
            legion.atkHeros = HpOf(true);
            legion.defHeros = HpOf(false);
            return;
        }
        var precious = Consume as PreciouConsume;
        if (precious != null)
        {
            precious.result = result;
            precious.securityLog = log;
            precious.atkHeros = HpOf(true);
            precious.defHeros = HpOf(false);
        }
    }

    /// <summary>
    /// What of a building's store the attacker took: the share of its hp destroyed.
    /// </summary>
    private int Taken(int all, string nodeName)
    {
        BattleNode res = GetStaticNode(nodeName);
        if (res == null)
        {
            return all;
        }
        float left = (int)res.HpMax > 0 ? (float)(int)res.Hp / (int)res.HpMax : 0;
        return all - (int)(left * all);
    }

    private Dictionary<string, SpecialHeroData> KeptHeros()
    {
        return KeptNodes(true);
    }

    /// <summary>
    /// Hp and anger each hero of a side ends with (dead heroes: 0), keyed by hero id.
    /// </summary>
    private Dictionary<string, SpecialHeroData> KeptNodes(bool isLeft)
    {
        var ret = new Dictionary<string, SpecialHeroData>();
        foreach (BattleNode node in Nodes)
        {
            if (node == null || node.IsLeft != isLeft || node.OriData == null || node.OriData.HeroType != 0)
            {
                continue;
            }
            string id = node.OriData.HeroID.ToString();
            ret[id] = new SpecialHeroData
            {
                general_id = node.OriData.HeroID,
                hp = Mathf.Max(0, (int)node.Hp),
                sp = (int)node.Angry
            };
        }
        if (isLeft && Arg.Heros != null)
        {
            foreach (RedHeroData hero in Arg.Heros)
            {
                string id = hero.BattleData.GeneralID.ToString();
                if (!ret.ContainsKey(id))
                {
                    ret[id] = new SpecialHeroData { general_id = (int)hero.BattleData.GeneralID };
                }
            }
        }
        return ret;
    }

    private Dictionary<string, int> HpOf(bool isLeft)
    {
        var ret = new Dictionary<string, int>();
        foreach (KeyValuePair<string, SpecialHeroData> kept in KeptNodes(isLeft))
        {
            ret[kept.Key] = kept.Value.hp;
        }
        return ret;
    }

    private void AfterSecurity(BattleRewardRes res)
    {
        GameBattleSecurity security = AppRoot.GetInstance<GameBattleSecurity>();
        if (security == null || !(Arg is IRealBattleArg))
        {
            return;
        }
        security.CreateAfterBattle(res, Arg);
    }

    private void OnPvERewardRes(BattleRewardRes res)
    {
        BattleManager bm = AppRoot.GetInstance<BattleManager>();
        int lastCid = LocalStoreData.SLevel != null ? LocalStoreData.SLevel.CurLevel : 0;
        RewardOldData old = bm.DealResultValueInPVE(res, IsWin, Arg.Energy, false);
        var pve = Arg as PVEBattleArg;
        if (IsWin && pve != null && pve.PVEType == EmPVEType.Normal)
        {
            bm.AttackMapNodeSuccess(pve.ChildID);
            GuideManager guide = AppRoot.GetInstance<GuideManager>();
            guide.StartCoroutine(guide.OnMapNodeComplete(Arg));
        }
        AfterSecurity(res);
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.ShowReport(this, res, old, lastCid));
    }

    private void OnPvPRewardRes(BattleRewardRes res)
    {
        RewardOldData old = BattleManager.DealResultValueInPVP(res, IsWin, 0);
        AfterSecurity(res);
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.ShowPvPReport(this, res, old));
    }

    private void OnSpecialRewardRes(SpecialRewardRes res)
    {
        BattleManager.DealResultValue(res, IsWin, 0);
        if (IsWin)
        {
            var sarg = (PVESpecialBattleArg)Arg;
            BattleManager.AttackSpecialBattleSuccess(sarg.DefData != null ? sarg.DefData.ID : string.Empty);
        }
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.ShowSpecialReport(this, res));
    }

    /// <summary>
    /// The legion result screen: the gold, food and contribution won for the city; its close goes back to the war.
    /// </summary>
    private void OnLegionRes(LegionBattleConsume res)
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.ShowLegionReport(res.rwd_gold, res.rwd_wine, ((PVPLegionArg)Arg).Index, res.rwd_contribute,
            IsWin, res.occupied_uid, res.is_occupied_late));
    }

    /// <summary>
    /// The world boss result screen: the reward and the damage done to the boss's side in this fight.
    /// </summary>
    private void OnBossRes(WorldBossRes res)
    {
        int dmg = 0;
        foreach (BattleNode node in Nodes)
        {
            if (node != null && !node.IsLeft)
            {
                dmg += (int)node.HpMax - Mathf.Max(0, (int)node.Hp);
            }
        }
        if (res.reward != null)
        {
            // The gold and wine won reach the player, as the legion's reward does (LegionReward.Show).
            PlayerData.Cost(-new PlayerCost { Gold = res.reward.gold, Food = res.reward.wine });
        }
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(ui.ShowBossReport(res.reward != null ? res.reward.gold.ToString() : "0",
            res.reward != null ? res.reward.wine.ToString() : "0", dmg.ToString(), IsWin, res.killer == PlayerData.Name));
    }

    /// <summary>
    /// The plunder result screen: what the site yields and the heroes; its close goes back to the plunder map.
    /// </summary>
    private void OnPreciousRes(GetIncome res)
    {
        StartCoroutine(AppRoot.GetInstance<GameUIManager>().ShowPreciousRepot(res));
    }

    /// <summary>
    /// The burning result: the run (BattleManager.BurningInfo) keeps the heroes' hp and sp and a win takes
    /// the stage; the report's close goes back to the burning map, which asks the next stage.
    /// </summary>
    private void OnBurningRes(SpecialRewardRes res)
    {
        BurningInfo run = ((PVEBurningArg)Arg).CurData;
        run.selfInfo = ((BurningBattleConsume)Consume).heros;
        run.index += IsWin ? 1 : 0;
        StartCoroutine(AppRoot.GetInstance<GameUIManager>().ShowSpecialReport(this, res));
    }

    /// <summary>
    /// The result could not be posted: nothing is granted, and the player goes back.
    /// </summary>
    public void OnNetRevierError(GameResponseBase response)
    {
        BattleExit();
    }

    /// <summary>
    /// Leaves the battle level for the level the argument names.
    /// </summary>
    public void BattleExit()
    {
        Time.timeScale = 1f;
        string back = Arg != null && !string.IsNullOrEmpty(Arg.BackLevel) ? Arg.BackLevel : Const.TOWNLEVEL;
        GameManager.LoadLevel(back);
    }

    #endregion

    #region halos, fates, equipment buffs

    public void AddHalo(GameObject go, NodeSkillData skill, bool isLeft)
    {
        if (go == null || skill == null)
        {
            return;
        }
        (isLeft ? m_leftHalos : m_rightHalos)[go] = skill;
    }

    public void RemoveHalo(GameObject go, bool isLeft)
    {
        if (go != null)
        {
            (isLeft ? m_leftHalos : m_rightHalos).Remove(go);
        }
    }

    /// <summary>
    /// The halo skills one side's heroes spread, by the hero that spreads each.
    /// </summary>
    public Dictionary<GameObject, NodeSkillData> GetHaloDatas(bool isLeft)
    {
        return isLeft ? m_leftHalos : m_rightHalos;
    }

    /// <summary>
    /// The words shown before a buff's amount, e.g. "attack" in "attack 20%↑".
    /// </summary>
    public string GetShowText(BuffConfigItem item)
    {
        return item == null ? string.Empty : item.BuffName;
    }

    /// <summary>
    /// Hero bonds: a hero whose partners (ModelConfigItem.Partner) all fight on its side gets its
    /// bond, announced over its head count * 0.5 s after the halo texts. Checked again for the
    /// heroes already on the field each time one arrives, since it may complete their bonds.
    /// </summary>
    public void CheckFateAndAttach(BattleNode node, int count = -1)
    {
        if (node == null || node.OriData == null)
        {
            return;
        }
        foreach (BattleNode other in Nodes.ToArray())
        {
            if (other != null && other.IsLeft == node.IsLeft && other != node)
            {
                TryFate(other, 0);
            }
        }
        TryFate(node, Mathf.Max(count, 0));
    }

    private void TryFate(BattleNode node, int count)
    {
        if (m_fated.Contains(node) || node.OriData.HeroType != 0 || (int)node.Hp <= 0)
        {
            return;
        }
        ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(node.OriData.CfgID);
        if (cfg == null || cfg.Partner == null || cfg.Partner.Count == 0)
        {
            return;
        }
        var names = new List<string>();
        // Partner holds PairsData ids (as HeroPanel and StarControl read them); a pair lists its heroes.
        var heroes = new List<int>();
        foreach (int pair in cfg.Partner)
        {
            PairsConfigItem pcfg = ConfigManager.GetConfig<PairsConfigItem>(pair);
            if (pcfg != null)
            {
                heroes.AddRange(pcfg.Heros);
            }
        }
        if (heroes.Count == 0)
        {
            return;
        }
        foreach (int partner in heroes)
        {
            if (partner == 0)
            {
                continue;
            }
            BattleNode found = null;
            foreach (BattleNode other in Nodes)
            {
                if (other != null && other != node && other.IsLeft == node.IsLeft && (int)other.Hp > 0 &&
                    other.OriData != null && other.OriData.CfgID == partner.ToString())
                {
                    found = other;
                    break;
                }
            }
            if (found == null && node != null && node.OriData.CfgID != partner.ToString())
            {
                return;
            }
            if (found != null)
            {
                names.Add(found.OriData.Name);
            }
        }
        m_fated.Add(node);
        ShowText(node, string.Join("・", names.ToArray()), count);
    }

    /// <summary>
    /// The player's own bonds (PlayerData.RoleYuanInfo): a left hero bound to the player gets the
    /// bond's attribute (pro) raised by its value.
    /// </summary>
    public void CheckRoleFateAndAttach(BattleNode node)
    {
        if (node == null || !node.IsLeft || m_roleFated.Contains(node) || PlayerData.RoleYuanInfo == null ||
            PlayerData.RoleYuanInfo.loves == null)
        {
            return;
        }
        foreach (YuanInfo love in PlayerData.RoleYuanInfo.loves.Values)
        {
            if (love == null || love.general_id != node.OriData.HeroID)
            {
                continue;
            }
            m_roleFated.Add(node);
            switch ((EmAttribute)love.pro)
            {
                case EmAttribute.AtrHP:
                    node.HpMax = (int)node.HpMax + love.value;
                    node.Hp = (int)node.Hp + love.value;
                    break;
                case EmAttribute.AtrAtk:
                    node.AtkMax += love.value;
                    break;
                case EmAttribute.AtrDef:
                    node.Def += love.value;
                    break;
                case EmAttribute.AtrHit:
                    node.Hit += love.value;
                    break;
                case EmAttribute.AtrDge:
                    node.Dge += love.value;
                    break;
                case EmAttribute.AtrCrit:
                    node.Crt += love.value;
                    break;
            }
        }
    }

    /// <summary>
    /// Buffs of the hero's warcraft equipment.
    /// </summary>
    public void CheckWarcraft(BattleNode node)
    {
        if (node != null && node.OriData != null)
        {
            AddBuffs(node, node.OriData.WarcraftBuffIDLst);
        }
    }

    /// <summary>
    /// Buffs of the hero's set gems.
    /// </summary>
    public void CheckGemBuff(BattleNode node)
    {
        if (node != null && node.OriData != null)
        {
            AddBuffs(node, node.OriData.GemBuffIDLst);
        }
    }

    /// <summary>
    /// The three buffs of the hero's wing.
    /// </summary>
    public void CheckWingBuff(BattleNode node)
    {
        if (node == null || node.OriData == null || node.OriData.wing <= 0)
        {
            return;
        }
        WingItemConfig wing = ConfigManager.GetConfig<WingItemConfig>(node.OriData.wing);
        if (wing != null)
        {
            AddBuffs(node, new List<int> { wing.BuffId1, wing.BuffId2, wing.BuffId3 });
        }
    }

    private void AddBuffs(BattleNode node, List<int> buffs)
    {
        if (buffs == null)
        {
            return;
        }
        EffectManager manager = AppRoot.GetInstance<EffectManager>();
        foreach (int buff in buffs)
        {
            if (buff > 0)
            {
                manager.BuffAdd(1, buff, node, true);
            }
        }
    }

    private void ShowText(BattleNode node, string text, int count)
    {
        var hurt = node.GetComponent<HurtAction>();
        if (hurt != null && !string.IsNullOrEmpty(text))
        {
            StartCoroutine(hurt.PlayHaloMsg(text, new Color(1, 0.8f, 0), count * 0.5f));
        }
    }

    #endregion
}
