/*
 * Replays a prerecorded arena fight: it builds both teams and their two towns from cached data,
 * then walks a log of frame-keyed actions and hands each action to the nodes it names. Start
 * appends an "end" entry to the log and launches Init, which spawns the left roles and then the
 * right ones, registers the towns, fills the hero panels and finally runs ArenaStart. FixedUpdate
 * advances FrameCount on every second physics step, and DoArenaWarLogic dispatches whatever the
 * log holds for that frame. SelfRoles and EnemyRoles are the shared lookup that the log's role
 * names resolve against. When endFightCount reaches zero the fight stops and ArenaEnd runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;

public class ArenaField : MonoBehaviour
{
    public int EnemyCount = 5;
    
    public int SelfCount = 5;
    
    public int FrameCount;

    /// <summary>
    /// Toggles between 0 and 1 in FixedUpdate so the log advances on every second physics step.
    /// </summary>
    private int count ;

    /// <summary>
    /// Set once in Start from fightResult == 1; decides which side is stopped when the log runs
    /// out.
    /// </summary>
    public bool IsWin { get; protected set; }
    
    /// <summary>
    /// Read by ArenaHurtAction.DealHp: while false, a hit that would drop a node to zero or below
    /// leaves it at 10 HP instead.
    /// </summary>
    public bool IsSkilling { get; set; }

    public bool GameStart;
 
    public bool GameOver;

    public bool ShowOverUI;

    protected BattleMusicPlayer Musicplayer { get; private set; }
    
    public GameObject ArenaNodeLoad;
    
    /// <summary>
    /// Keyed by "row_column_A" for heroes plus "ba" for LeftTown; the "A" in hero keys is what the
    /// atk case tests to pick the attacker's side.
    /// </summary>
    public Dictionary<string, ArenaNode> SelfRoles = new Dictionary<string, ArenaNode>();
    /// <summary>
    /// Keyed by "row_column_B" for heroes plus "bb" for RightTown.
    /// </summary>
    public Dictionary<string, ArenaNode> EnemyRoles = new Dictionary<string, ArenaNode>();

    /// <summary>
    /// Frame number as a string, mapped to the actions recorded on that frame; each action is a
    /// list whose first element names its type.
    /// </summary>
    private Dictionary<string, List<List<object>>> fightLog;
    
    /// <summary>
    /// Indexed [Point[0], Point[1]]: the first index picks the depth line (z 0, -3.5, -7), the
    /// second the column, from x -8 at the back to -5 nearest the middle.
    /// </summary>
    readonly Vector3[,] SelfTeamPos = {
                                          { new Vector3(-8f, 0, 0), new Vector3(-6.5f, 0f, 0), new Vector3(-5f, 0f, 0) },
                                          { new Vector3(-8f, 0, -3.5f), new Vector3(-6.5f, 0f, -3.5f), new Vector3(-5f, 0f, -3.5f) },
                                          { new Vector3(-8f, 0, -7f), new Vector3(-6.5f, 0f, -7f), new Vector3(-5f, 0f, -7f) }
                                      };

    /// <summary>
    /// Mirror of SelfTeamPos for the right side: columns run from x 8.5 at the back to 3.5 nearest
    /// the middle.
    /// </summary>
    public static readonly Vector3[,] EnemyTeam = {
                                                      { new Vector3(8.5f, 0, 0), new Vector3(6f, 0f, 0), new Vector3(3.5f, 0f, 0) },
                                                      { new Vector3(8.5f, 0, -3.5f), new Vector3(6f, 0f, -3.5f), new Vector3(3.5f, 0f, -3.5f) },
                                                      { new Vector3(8.5f, 0, -7f), new Vector3(6f, 0f, -7f), new Vector3(3.5f, 0f, -7f) }
                                                  };

    /// <summary>
    /// Frame keys still to replay; set to the log's size after the "end" entry is added and
    /// decremented once per frame key found, not once per action.
    /// </summary>
    private int endFightCount;

    /// <summary>
    /// Countdown shown through SetTime; drops by one every 24 replayed frames.
    /// </summary>
    private int m_endTime = 90;
    
    public ArenaNode LeftTown;

    public ArenaNode RightTown;

    private EffectCamera3D effCam;

    private CacheData cdata;

    public Transform EftLayer;

    public GameObject CameraAni;

    public CameraSkillUI m_effectUI;

    public ArenaUIPanel UI;

    public Transform Bg;

    public GameObject BossEftPrefab;
    private static Dictionary<string, int> apt;

    void Start()
    {   
        // With 0.021 s per physics step and one log frame per two steps, each log frame takes
        // 0.042 s, so 24 frames are about one second of the countdown.
        Time.fixedDeltaTime = 0.021f;
        GameObject obj = GameObject.Find("EffCamObj");
        effCam = obj.GetComponent<EffectCamera3D>();
        cdata = AppRoot.GetInstance<CacheData>();
        
        fightLog = cdata.Arena.fightLog.Log;
        List<string> logKeys = fightLog.Keys.ToList<string>();
        // Takes the key enumerated last as the final frame; an empty log makes this index -1 and
        // throws, and a non-numeric key makes Convert throw.
        string strCount = logKeys[logKeys.Count -1];
        int intCount = Convert.ToInt32(strCount);

        // The end marker goes three frames later, e.g. a last key of "120" adds an "end" action
        // under "123".
        intCount = intCount + 3;
        List<List<object>> endLst = new List<List<object>>();
        List<object> endData = new List<object>();
        endData.Add("end");
        endLst.Add(endData);
        fightLog.Add(intCount.ToString(),endLst);

        IsWin = cdata.Arena.fightResult == 1;
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        // Clear must run first: it destroys hero objects from any earlier fight and empties both
        // dictionaries.
        Clear();
        UI.SetSpr_oneclick();
        // Each spawn is awaited in turn, so the left roles finish loading before the right ones
        // start.
        yield return StartCoroutine(InitRoles(true, cdata.MyForm));
        yield return StartCoroutine(InitRoles(false, cdata.OpponentForm));
        
        // Towns are added after the heroes, and InitHeroUI then skips them by name.
        InitTowns();
        InitHeroUI();

        UI.Init(LeftTown,RightTown);
        
        // This count includes the added "end" entry, so the fight only finishes after that frame
        // has been replayed.
        endFightCount = fightLog.Count;
        StartCoroutine(ArenaStart());

    }
    /// <summary>
    /// Fills the hero panels in dictionary order, skipping the town whose object is named "ba" or
    /// "bb"; the panel index advances only for heroes, so each panel array needs at least as many
    /// slots as that side has heroes.
    /// </summary>
    private void InitHeroUI()
    {
        int i = 0;
        foreach (var item in SelfRoles)
        {   
            if(item.Value.name != "ba"){
                UI.LeftHerosPanel[i].Init(item.Value);
                i++;
            }
            
        }
        i=0;
        foreach (var item in EnemyRoles)
        {
            if(item.Value.name != "bb"){
                UI.RightHerosPanel[i].Init(item.Value);
                i++;
            }
        }
    }
    /// <summary>
    /// Destroys every hero object but keeps the towns, which are reused by InitTowns, then empties
    /// both dictionaries.
    /// </summary>
    private void Clear()
    {
        FrameCount = 0;
        GameStart = false;

        
        foreach (var role in SelfRoles)
        {   
            if(role.Key != "bb" && role.Key != "ba"){
                DestroyObject(role.Value.gameObject);
            }
        }
        foreach (var role in EnemyRoles)
        {
            if(role.Key != "bb" && role.Key != "ba"){
                DestroyObject(role.Value.gameObject);
            }
            
        }
        
        SelfRoles.Clear();
        EnemyRoles.Clear();
    }
    
    /// <summary>
    /// Registers the towns under "ba" and "bb" only if they are absent, so a second call does not
    /// throw on a duplicate key; HP and max HP both come from element 1 of the town's HeroBlood
    /// entry.
    /// </summary>
    public void InitTowns()
    {
        LeftTown.Battle = this;
        RightTown.Battle = this;

        if (!SelfRoles.ContainsKey("ba"))
        {
            SelfRoles.Add("ba", LeftTown);
        }
        
        if (!EnemyRoles.ContainsKey("bb"))
        {
            EnemyRoles.Add("bb", RightTown);
        }

        LeftTown.Hp = cdata.HeroBlood["ba"][1];
        LeftTown.HpMax = cdata.HeroBlood["ba"][1];

        RightTown.Hp = cdata.HeroBlood["bb"][1];
        RightTown.HpMax = cdata.HeroBlood["bb"][1];
    }
    
    /// <summary>
    /// For each role in a formation, builds its BattleNodeData and spawns it on the given side. A
    /// role is spawned only when HeroBlood exists and that side's blood map ("A" for left, "B" for
    /// right) holds its numeric ID; otherwise it is skipped without notice.
    /// </summary>
    IEnumerator InitRoles(bool isLeft, Dictionary<string, CacheData.RoleInformation> data)
    {
        foreach (var item in data)
        {

            // 战斗属性
            BattleNodeData bnd = new BattleNodeData();
            bnd.CfgID = item.Key;

            // 模型属性
            var mciInfo = ConfigManager.GetConfig<ModelConfigItem>(item.Key);
            // Config ID 4999000 takes its model from cdata.Model, "A" for the left side and "B"
            // for the right, instead of the config's default model.
            if(mciInfo.ID == "4999000"){
                if (isLeft)
                {
                    bnd.ModelID = cdata.Model["A"];
                }
                else
                {
                    bnd.ModelID = cdata.Model["B"];
                }

            }else{
                bnd.ModelID = mciInfo.DefaultModel;
            }
            bnd.AtkRate = mciInfo.AtkRate;

            // Role keys must be numeric, because this ID indexes the blood and wing maps.
            int id = Convert.ToInt32(bnd.CfgID);

            bnd.AI = "ArenaAI";
            bnd.Size = 1f;

            if (isLeft)
            {
                if (cdata.HeroBlood != null)
                {
                    var nowBlood = cdata.HeroBlood["A"];
                    if (nowBlood.ContainsKey(id))
                    {
                        // Point[0] and Point[1] are the grid indices; the blood value becomes both
                        // HP and max HP.
                        yield return StartCoroutine(AddSelfNode(bnd, item.Value.Point[0], item.Value.Point[1], nowBlood[id], cdata.MyWing[id], item.Value.GodID));
                    }
                }
            }
            else
            {
                if (cdata.HeroBlood != null)
                {
                    var nowBlood = cdata.HeroBlood["B"];
                    if (nowBlood.ContainsKey(id))
                    {
                        yield return StartCoroutine(AddEnemyNode(bnd, item.Value.Point[0], item.Value.Point[1], nowBlood[id], cdata.RivalWing[id], item.Value.GodID));
                    }
                }
            }
        }
        yield return 1;
    }

    /// <summary>
    /// Positions and mirrors the loader, waits for the model and then the AI to be built,
    /// configures the ArenaNode, and registers it in the side's dictionary under keyName.
    /// </summary>
    protected IEnumerator CreateModel(GameObject loader, Vector3 pos, bool isleft, BattleNodeData data, string keyName, int row, int hp,string wingID,int godId)
    {
        float size = data.Size;
        loader.transform.position = pos;

        AvatarCreator avatar = loader.GetComponent<AvatarCreator>();
        // Right-side models get a negative z scale so they face the other way, e.g. size 1 gives
        // (1, 1, 1) on the left and (1, 1, -1) on the right.
        float scale = size * (isleft ? 1 : -1);
        avatar.Angle = new Vector3(0, 90, 0);//角度
        avatar.Scale = new Vector3(size, size, scale);
        
        yield return StartCoroutine(avatar.CreateModel(data.ModelID, false,wingID,godId));
        yield return StartCoroutine(avatar.AddAI(data.AI));

        ArenaNode node = loader.GetComponent<ArenaNode>();
        node.IsLeft = isleft;
        node.InitArenaStates();
        node.SetData(this, data);
        node.SetState<ANoneAction>();
        node.name = keyName;
        node.HpMax = hp;
        node.Hp = hp;
        // Row is the first grid index, not the column.
        node.Row = row;
        node.GodId = godId;
        ArenaNodeHpShow anhs = loader.GetComponent<ArenaNodeHpShow>();
        anhs.Init();

        if (isleft)
        {
            // Dictionary.Add throws if two roles on one side share a grid cell, since the key is
            // built from the cell.
            SelfRoles.Add(keyName, node);
            node.tag = "leftTeam";

        }
        else
        {
            EnemyRoles.Add(keyName, node);
            node.tag = "rightTeam";

        }
    }

    /// <summary>
    /// Spawns a left-side hero at SelfTeamPos[x, y]; e.g. x 1, y 2 puts it at (-5, 0, -3.5) under
    /// the name "1_2_A". Both indices must be 0 to 2.
    /// </summary>
    IEnumerator AddSelfNode(BattleNodeData data, int x, int y, int hp,string wingID,int godid)
    {
        Vector3 pos = SelfTeamPos[x, y];
        GameObject loader = Instantiate(ArenaNodeLoad);
        
        string name = x + "_" + y + "_A";
        //武翼相关
        WingItemConfig wic = ConfigManager.GetConfig<WingItemConfig>(wingID);
        // An unknown wing ID yields no config, and the model is then built with an empty wing
        // name.
        if (wic != null)
        {
            yield return StartCoroutine(CreateModel(loader, pos, true, data, name, x, hp, wic.Model,godid));
        }
        else
        {
            yield return StartCoroutine(CreateModel(loader, pos, true, data, name, x, hp, string.Empty,godid));
        }
        
    }

    /// <summary>
    /// Right-side counterpart of AddSelfNode; x 1, y 2 gives (3.5, 0, -3.5) under the name "1_2_B".
    /// </summary>
    IEnumerator AddEnemyNode(BattleNodeData data, int x, int y, int hp,string wingID,int godid)
    {
        Vector3 pos = EnemyTeam[x, y];
        GameObject loader = Instantiate(ArenaNodeLoad);
        
        string name = x + "_" + y + "_B";
        //武翼相关
        WingItemConfig wic = ConfigManager.GetConfig<WingItemConfig>(wingID);
        if (wic != null)
        {
            yield return StartCoroutine(CreateModel(loader, pos, false, data, name, x, hp, wic.Model,godid));
        }
        else
        {
            yield return StartCoroutine(CreateModel(loader, pos, false, data, name, x, hp, string.Empty,godid));
        }
    }

    /// <summary>
    /// Shows the start banner for 2.3 s before the replay begins; the towns are switched to
    /// AMoveAction along with every hero.
    /// </summary>
    IEnumerator ArenaStart()
    {
        UI.StartObj.SetActive(true);
        yield return new WaitForSeconds(2.3f);
        GameStart = true;
        foreach (var role in SelfRoles)
        {
            role.Value.SetState<AMoveAction>();
            
        }
        foreach (var role in EnemyRoles)
        {
            role.Value.SetState<AMoveAction>();
            
        }
        
    }

    /// <summary>
    /// When cdata.JjcType is set, the results panel is shown at most once, guarded by ShowOverUI,
    /// so both the skip button and the end timer can call this; otherwise the Game_Jjc level is
    /// loaded.
    /// </summary>
    IEnumerator ArenaEnd(float time)
    {
        yield return new WaitForSeconds(time);

        if (cdata.JjcType)
        {
            
            if (!ShowOverUI)
            {   
                GameStart = false;
                ShowOverUI = true;
                GameOver = true;
                GameUIManager uiManager = AppRoot.GetInstance<GameUIManager>();
                uiManager.ShowJjcResults(cdata.Arena.fightResult, cdata.Arena.rank.ToString(), cdata.Arena.gold_bond.ToString(), cdata.Arena.gold.ToString(), cdata.Arena.maxRank.ToString());
            }
            
        }
        else
        {

            GameManager.LoadLevel("Game_Jjc", false, false);
        }
        
    }

    void FixedUpdate()
    {   
        // endFightCount reaches zero while the "end" frame is processed, and this check sees it on
        // the next physics step.
        if (GameStart && endFightCount == 0)
        {
            //进行最后一次次攻击结算
            GameOver = true;
            GameStart = false;
            // Results follow three seconds later; meanwhile only living nodes on the winning side
            // (left if IsWin, right otherwise) are stopped and set idle.
            StartCoroutine(ArenaEnd(3));
            
            if (IsWin)
            {
                //胜利
                foreach (var role in SelfRoles)
                {
                    if (role.Value.Hp > 0)
                    {
                        role.Value.SetState<AStopState>();
                        role.Value.SetState<ANoneAction>();
                    }
                }
            }
            else
            {   
                //失败
                foreach (var role in EnemyRoles)
                {   
                    if (role.Value.Hp > 0)
                    {
                        role.Value.SetState<AStopState>();
                        role.Value.SetState<ANoneAction>();
                    }
                }
            }
        }
        
        // Replay pauses while the effect camera plays an arena skill, so neither frames nor the
        // countdown advance.
        if (GameStart && !effCam.isArenaSkill)
        {
            // Processes the current frame and then increments FrameCount, so frame 0 runs on the
            // second qualifying step.
            if(count == 1)
            {
                count = 0;
                DoArenaWarLogic();
                FrameCount++;
                // E.g. frames 24, 48 and 72 each take one second off m_endTime.
                if (FrameCount != 0 && FrameCount % 24 == 0)
                {

                    m_endTime--;
                    
                }
            }
            else
            {
                count ++;
            }
        }
    }

    /// <summary>
    /// Runs every action logged under the current frame, in list order. Role names are looked up in
    /// SelfRoles or EnemyRoles; the side is chosen by dictionary membership, except in atk, which
    /// checks the name.
    /// </summary>
    private void DoArenaWarLogic()
    {
        if (GameStart)
        {
            string strFrameCount = FrameCount.ToString();

            if (fightLog.ContainsKey(strFrameCount))
            {   
                endFightCount--;

                List<List<object>> allDataLst = fightLog[strFrameCount];
                foreach (var item in allDataLst)
                {   
                    string attrKey = (string)item[0];
                    switch (attrKey)
                    {
                        // Halos only add a visual buff effect on the named role; HP is not touched
                        // here.
                        case "halo":
                            Halo halo = new Halo(item);
                            
                            Dictionary<string, ArenaNode> haloDatas;
                            // Roles not found on the left are looked up on the right, where a
                            // missing name throws KeyNotFoundException.
                            if(SelfRoles.ContainsKey(halo.attRole))
                            {
                                haloDatas = SelfRoles;
                            }
                            else
                            {
                                haloDatas = EnemyRoles;
                            }
                            ArenaBuff haloBuff = haloDatas[halo.attRole].GetComponent<ArenaBuff>();
                            haloBuff.CreateEffBuff(halo.buffID.ToString());
                            break;
                        //普通攻击
                        case "atk":
                            NomalAttack nomalAtk = new NomalAttack(item);

                            // Left heroes carry "A" in their key, so the attacker's side comes
                            // from its name and the target is taken from the other side.
                            if (nomalAtk.attRole.Contains("A"))
                            {
                                if (SelfRoles.ContainsKey(nomalAtk.attRole))
                                {   

                                    // Anger is overwritten with the logged value before the attack
                                    // coroutine starts.
                                    SelfRoles[nomalAtk.attRole].Angry = nomalAtk.attEngry;
                                    AAttackAction aAtt = SelfRoles[nomalAtk.attRole].SetState<AAttackAction>();
                                    aAtt.AttData.Add(strFrameCount, nomalAtk);
                                    StartCoroutine(aAtt.DoAttack(EnemyRoles[nomalAtk.hurtRole]));
                                }
                            }
                            else
                            {
                                if (EnemyRoles.ContainsKey(nomalAtk.attRole))
                                {
                                    EnemyRoles[nomalAtk.attRole].Angry = nomalAtk.attEngry;
                                    AAttackAction aAtt = EnemyRoles[nomalAtk.attRole].SetState<AAttackAction>();
                                    aAtt.AttData.Add(strFrameCount, nomalAtk);
                                    StartCoroutine(aAtt.DoAttack(SelfRoles[nomalAtk.hurtRole]));
                                }
                            }

                            break;
                        //施小技能
                        case "sSk":
                            
                            SkillAttack skillSmall = new SkillAttack(item);
                            print("Skill: "+strFrameCount);
                            // Each cast is recorded in SkillData, but a new animation starts only
                            // if the caster is not already skilling; later casts before the
                            // matching skill-over entry are only recorded.
                            if (SelfRoles.ContainsKey(skillSmall.attRole))
                            {
                                ASkillAction aSkill = SelfRoles[skillSmall.attRole].SetState<ASkillAction>();
                                aSkill.SkillData.Add(strFrameCount, skillSmall);
                                SelfRoles[skillSmall.attRole].Angry = skillSmall.attEngry;
                                
                                if(!SelfRoles[skillSmall.attRole].isSkilling)
                                {   
                                    // The target defaults to the caster, and only the first hurt
                                    // entry is checked; if that entry names an opposing role, the
                                    // skill is aimed there.
                                    ArenaNode toPos = SelfRoles[skillSmall.attRole];
                                    foreach (var skillHurt in skillSmall.skillHurtLst)
                                    {
                                        if(EnemyRoles.ContainsKey(skillHurt.hurtRole)){
                                            toPos = EnemyRoles[skillHurt.hurtRole];
                                        }
                                        break;
                                    }
                                    // Set before the coroutine starts, so a further cast by this
                                    // role cannot start a second animation until an sSkOver or
                                    // bSkOver entry clears it.
                                    SelfRoles[skillSmall.attRole].isSkilling = true;  
                                    StartCoroutine(aSkill.PlaySmallSkill(skillSmall.skillID.ToString(), toPos));
                                }

                            }
                            else if (EnemyRoles.ContainsKey(skillSmall.attRole))
                            {
                                ASkillAction aSkill = EnemyRoles[skillSmall.attRole].SetState<ASkillAction>();
                                aSkill.SkillData.Add(strFrameCount, skillSmall);
                                EnemyRoles[skillSmall.attRole].Angry = skillSmall.attEngry;

                                if(!EnemyRoles[skillSmall.attRole].isSkilling)
                                {
                                    ArenaNode toPos = EnemyRoles[skillSmall.attRole];
                                    foreach (var skillHurt in skillSmall.skillHurtLst)
                                    {
                                        if(SelfRoles.ContainsKey(skillHurt.hurtRole)){
                                            toPos = SelfRoles[skillHurt.hurtRole];
                                        }
                                        break;
                                    }

                                    EnemyRoles[skillSmall.attRole].isSkilling = true;  
                                    StartCoroutine(aSkill.PlaySmallSkill(skillSmall.skillID.ToString(),toPos));
                                }


                            }
                            break;
                        //施大技能
                        case "bSk":

                            SkillAttack skillBig = new SkillAttack(item);

                            // Big skills are aimed at the caster itself rather than at a target.
                            if (SelfRoles.ContainsKey(skillBig.attRole))
                            {
                                ASkillAction aSkill = SelfRoles[skillBig.attRole].SetState<ASkillAction>();
                                aSkill.SkillData.Add(strFrameCount, skillBig);
                                SelfRoles[skillBig.attRole].Angry = skillBig.attEngry;

                                if(!SelfRoles[skillBig.attRole].isSkilling){
                                    SelfRoles[skillBig.attRole].isSkilling = true;
                                    StartCoroutine(aSkill.PlayBigSkill(skillBig.skillID.ToString(),SelfRoles[skillBig.attRole]));
                                }
                            }
                            if (EnemyRoles.ContainsKey(skillBig.attRole))
                            {
                                ASkillAction aSkill = EnemyRoles[skillBig.attRole].SetState<ASkillAction>();
                                aSkill.SkillData.Add(strFrameCount, skillBig);
                                EnemyRoles[skillBig.attRole].Angry = skillBig.attEngry;
                                if(!EnemyRoles[skillBig.attRole].isSkilling){
                                    EnemyRoles[skillBig.attRole].isSkilling = true;
                                    StartCoroutine(aSkill.PlayBigSkill(skillBig.skillID.ToString(),EnemyRoles[skillBig.attRole]));
                                }
                            }

                            break;
                        //放技能结束
                        case "bSkOver":
                        // Clearing isSkilling lets the role's next logged skill play again;
                        // CheckHitLst goes to the node and its children, and objects without a
                        // handler are ignored.
                        case "sSkOver":
                            SkillOver sskOver = new SkillOver(item);
                            
                            if (SelfRoles.ContainsKey(sskOver.attRole))
                            {
                                SelfRoles[sskOver.attRole].isSkilling = false;
                                SelfRoles[sskOver.attRole].BroadcastMessage("CheckHitLst", null, SendMessageOptions.DontRequireReceiver);
                            }
                            if (EnemyRoles.ContainsKey(sskOver.attRole))
                            {
                                EnemyRoles[sskOver.attRole].isSkilling = false;
                                EnemyRoles[sskOver.attRole].BroadcastMessage("CheckHitLst", null, SendMessageOptions.DontRequireReceiver);
                            }
                            break;
                        //加buff
                        case "buf":
                            // The buff lands on the role named in attRole; its hurtHp values go
                            // through ArenaHurtAction, positive as healing and negative as damage.
                            BuffAttach battach = new BuffAttach(item);
                            Dictionary<string, ArenaNode> br;
                            if(SelfRoles.ContainsKey(battach.attRole))
                            {
                                br = SelfRoles;
                            }
                            else
                            {
                                br = EnemyRoles;
                            }
                            
                            BuffConfigItem buffInfo = ConfigManager.GetConfig<BuffConfigItem>(battach.buffID);
       
                            ArenaBuff arenaBuff = br[battach.attRole].GetComponent<ArenaBuff>();
                            
                            // A positive AddBuffID in the buff config replaces the logged buff ID,
                            // but only for the visual effect.
                            if(buffInfo.AddBuffID > 0)
                            {
                                arenaBuff.CreateEffBuff(buffInfo.AddBuffID.ToString());
                            }
                            else
                            {
                                arenaBuff.CreateEffBuff(battach.buffID.ToString());
                            }

                            ArenaHurtAction hurtAction = br[battach.attRole].GetComponent<ArenaHurtAction>();

                            foreach (var item2 in battach.buffLst)
                            {
                                if (item2.hurtHp != 0)
                                {
                                    hurtAction.ChangeHp(item2.hurtHp);

                                }

                                // Death comes from the log: HP is forced to 0 directly, bypassing
                                // DealHp, and the node enters ADeathAction.
                                if (item2.isDead)
                                {
                                    br[battach.attRole].Hp = 0;
                                    br[battach.attRole].SetState<ADeathAction>();
                                }
                            }

                            break;
                        //结束buff
                        case "bufOver":
                            // Removes the effect registered under the logged buff ID from the
                            // named role.
                            BuffOver bOver = new BuffOver(item);
                            Dictionary<string, ArenaNode> ch;
                            if(SelfRoles.ContainsKey(bOver.attRole))
                            {
                                ch = SelfRoles;
                            }
                            else
                            {
                                ch = EnemyRoles;
                            }
                            ArenaBuff changeBuff = ch[bOver.attRole].GetComponent<ArenaBuff>();
                            changeBuff.RemoveEffBuff(bOver.buffID.ToString());
                            break;
                        case "reAtk":
                            ReAtk reAtk = new ReAtk(item);
                            print("reAtk:");
                            break;
                        case "end":
                            // Flushes pending normal-attack and hit lists on every node of both
                            // sides; GameStart stays true until FixedUpdate sees endFightCount at
                            // zero.
                            EndGameCheck(SelfRoles);
                            EndGameCheck(EnemyRoles);
                            GameOver = true;
                            break;
                    }
                    
                }
            }
        }
    }


    private void EndGameCheck(Dictionary<string, ArenaNode> checkData)
    {
        foreach (var node in checkData)
        {
            node.Value.BroadcastMessage("CheckNomalAttLst",null,SendMessageOptions.DontRequireReceiver);
            node.Value.BroadcastMessage("CheckHitLst", null, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Returns the remaining countdown as text; nothing clamps it at zero.
    /// </summary>
    public string SetTime(){
        
        return m_endTime.ToString();
    }

    /// <summary>
    /// Ends the replay at once; when JjcType is set, a later ArenaEnd call finds ShowOverUI set and
    /// shows nothing more.
    /// </summary>
    public void OnBtnClick(){
        StartCoroutine(ArenaEnd(0f));
    }
}
