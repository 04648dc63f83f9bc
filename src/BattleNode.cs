/*
 * Drives one combatant on the battlefield as a Unity component. InitData seeds its mutable stats
 * from config data, records it in a per-side combat log, schedules a per-second energy gain and
 * starts the AI if the battle is already running. Stat properties forward to CurData and read as
 * zero until it exists. Buffs are keyed by cover ID and also filed into per-type lists. Anger
 * (energy) is clamped to 0..100 and grows from time, attacks, damage taken and deaths, with most
 * gains also tallied in the side's combat data. Animation and sound coroutines play clips by
 * lower-cased enum name, and sounds wait until their clips finish loading.
 */
using JetBrains.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleNode : MonoBehaviour
{
    public GameBattleSecurity GameSecurity;
    /// <summary>
    /// Vertical spacing between rows along z; GetRowPos and GetRow both use it, so positions and
    /// row numbers convert back and forth.
    /// </summary>
    private const float RowGap = 3.5f;
    [SerializeField]
    private BattleNodeData m_data;
    public int CantMove;
    public int CantAtt;
    public int Dizziness;
    public int Dance;
    public BattleNodeData OriData
    {
        get { return m_data; }
    }

    public NodeDataBase CurData
    {
        get;
        private set;
    }

    internal void Start()
    {
        m_musicPlayer = GetComponent<MusicPlayer>();
        GameSecurity = AppRoot.GetInstance<GameBattleSecurity>();

    }
    
    private bool m_full;

    public int Side;
    public bool IsEmploy
    {
        get;
        private set;
    }

    private int m_row;

    public bool IsLeft;
    public bool CanThrough;
    private bool m_ai;
    private BattleNodeAI m_stateManager;
    public static float ChargePowerTime = 2;

    /// <summary>
    /// Maps a row number to its z position, with rows stepping toward negative z: row 2 gives -7.0.
    /// </summary>
    public static float GetRowPos(int row)
    {
        return -row * RowGap;
    }

    /// <summary>
    /// Inverse of GetRowPos, with band edges halfway between rows. With a gap of 3.5, z above 1.75
    /// is row -1, above -1.75 is row 0, above -5.25 is row 1, above -8.75 is row 2, and anything
    /// lower is row 3. So GetRowPos(1) = -3.5 maps back to 1.
    /// </summary>
    public static int GetRow(float zpos)
    {
        if (zpos > 1.0f * RowGap / 2) return -1;
        if (zpos > -1.0f * RowGap / 2) return 0;
        if (zpos > -3.0f * RowGap / 2) return 1;
        if (zpos > -5.0f * RowGap / 2) return 2;

        return 3;
    }

    public bool IsPasue
    {
        get;
        set;
    }


    /// <summary>
    /// Active buffs keyed by cover ID; AddBuff detaches an existing buff before storing a new one
    /// under the same ID.
    /// </summary>
    public Dictionary<int, BuffStatus> BuffDic = new Dictionary<int, BuffStatus>();

    /// <summary>
    /// Per-type views of the buffs, filled by AddBuffData and emptied by RemoveBuffData.
    /// </summary>
    public List<BuffVampire> BuffVampLst = new List<BuffVampire>();

    public List<BuffRebound> BuffReboundLst = new List<BuffRebound>();

    public List<BuffAddDmg> BuffAddDmgLst = new List<BuffAddDmg>();

    public List<BuffSubDmg> BuffSubDmgLst = new List<BuffSubDmg>();

    public List<BuffAttckAdd> BuffAttackAddLst = new List<BuffAttckAdd>();

    public List<BuffDodgePro> BuffDodgeProLst = new List<BuffDodgePro>();

    public List<BuffCriPro> BuffCriProLst = new List<BuffCriPro>();

    public List<BuffHitPro> BuffHitProLst = new List<BuffHitPro>();

    public List<BuffPlusCriDmg> BuffPlusCriLst = new List<BuffPlusCriDmg>();

    public List<BuffAddSkillDmg> BuffAddSkillDmgLst = new List<BuffAddSkillDmg>();

    public List<BuffSubSkillDmg> BuffSubSkillDmgLst = new List<BuffSubSkillDmg>();

    public List<BuffNoDef> BuffNoDefLst = new List<BuffNoDef>();

    public List<BuffNoDebuff> BuffNoDeBuffLst = new List<BuffNoDebuff>();

    public void AddBuff(int coverID, BuffStatus buff)
    {
        // Nodes whose name is in BattleField.Building never take buffs.
        if (BattleField.Building.Contains(name))
            return;

        // A buff already under this cover ID is detached first. Dictionary.Add below throws on a
        // duplicate key, so this relies on the detach removing the old entry, as RemoveBuffData
        // does when the buff's bci.CoverID matches.
        if (BuffDic.ContainsKey(coverID))
        {
            BuffDic[coverID].DettchBuff();
        }

        AddBuffData(buff);

        BuffDic.Add(coverID, buff);
    }

    /// <summary>
    /// Files the buff in the list for its type. Each cast throws InvalidCastException if the object
    /// isn't the matching subclass, and types with no case live only in BuffDic.
    /// </summary>
    private void AddBuffData(BuffStatus buff)
    {
        var type = (EmBuffType)buff.bci.BuffType;
        switch (type)
        {
            case EmBuffType.SuckBlood:
                BuffVampLst.Add((BuffVampire)buff);
                break;
            case EmBuffType.ReduceDmg:
                BuffSubDmgLst.Add((BuffSubDmg)buff);
                break;
            case EmBuffType.PlusDmg:
                BuffAddDmgLst.Add((BuffAddDmg)buff);
                break;
            case EmBuffType.ReboundDmg:
                BuffReboundLst.Add((BuffRebound)buff);
                break;
                case EmBuffType.ReduceSkillDmg:
                BuffSubSkillDmgLst.Add((BuffSubSkillDmg)buff);
                break;
            case EmBuffType.PlusSkillDmg:
                BuffAddSkillDmgLst.Add((BuffAddSkillDmg)buff);
                break;
            case EmBuffType.DodgePro:
                BuffDodgeProLst.Add((BuffDodgePro)buff);
                break;
            case EmBuffType.CriPro:
                BuffCriProLst.Add((BuffCriPro)buff);
                break;
            case EmBuffType.HitPro:
                BuffHitProLst.Add((BuffHitPro)buff);
                break;
            case EmBuffType.PlusCriDmg:
                BuffPlusCriLst.Add((BuffPlusCriDmg)buff);
                break;
            // Both attack-buff kinds share one list.
            case EmBuffType.AttBuffSelf:
            case EmBuffType.AttBuffOther:
                BuffAttackAddLst.Add((BuffAttckAdd)buff);
                break;
            case EmBuffType.NoDef:
                BuffNoDefLst.Add((BuffNoDef)buff);
                break;
            case EmBuffType.NoDebuff:
                BuffNoDeBuffLst.Add((BuffNoDebuff)buff);
                break;
        }
    }

    /// <summary>
    /// Mirrors AddBuffData, then drops the buff from BuffDic under its own bci.CoverID. A missing
    /// entry is ignored by both List.Remove and Dictionary.Remove.
    /// </summary>
    public void RemoveBuffData(BuffStatus buff)
    {
        var type = (EmBuffType) buff.bci.BuffType;
        switch (type)
        {
            case EmBuffType.SuckBlood:
                BuffVampLst.Remove((BuffVampire)buff);
                break;
            case EmBuffType.ReduceDmg:
                BuffSubDmgLst.Remove((BuffSubDmg) buff);
                break;
            case EmBuffType.PlusDmg:
                BuffAddDmgLst.Remove((BuffAddDmg)buff);
                break;
            case EmBuffType.ReboundDmg:
                BuffReboundLst.Remove((BuffRebound)buff);
                break;
            case EmBuffType.PlusSkillDmg:
                BuffAddSkillDmgLst.Remove((BuffAddSkillDmg)buff);
                break;
            case EmBuffType.ReduceSkillDmg:
                BuffSubSkillDmgLst.Remove((BuffSubSkillDmg)buff);
                break;
            case EmBuffType.DodgePro:
                BuffDodgeProLst.Remove((BuffDodgePro)buff);
                break;
            case EmBuffType.CriPro:
                BuffCriProLst.Remove((BuffCriPro)buff);
                break;
            case EmBuffType.HitPro:
                BuffHitProLst.Remove((BuffHitPro)buff);
                break;
            case EmBuffType.PlusCriDmg:
                BuffPlusCriLst.Remove((BuffPlusCriDmg)buff);
                break;
            case EmBuffType.AttBuffSelf:
            case EmBuffType.AttBuffOther:
                BuffAttackAddLst.Remove((BuffAttckAdd)buff);
                break;
            case EmBuffType.NoDef:
                BuffNoDefLst.Remove((BuffNoDef)buff);
                break;
            case EmBuffType.NoDebuff:
                BuffNoDeBuffLst.Remove((BuffNoDebuff)buff);
                break;
        }
        BuffDic.Remove(buff.bci.CoverID);
    }

    public int CfgBattleID
    {
        get
        {
            // Convert.ToInt32 throws FormatException if CfgID isn't numeric.
            return Convert.ToInt32(OriData.CfgID);
        }
    }

    public int BattleID
    {
        get; private set;
    }

    public int Row
    {
        get { return m_row; }
        set
        {
            m_row = value;
        }
    }

    /// <summary>
    /// The stat properties below forward to CurData and read as 0 before InitData creates it.
    /// </summary>
    public TssSdtInt HpMax
    {
        get
        {
            if (CurData == null)
            {
                return 0;
            }
            
            return CurData.MaxHp;
        }
        set { CurData.MaxHp = value; }
    }

    public TssSdtInt Hp
    {
        get
        {
            if (CurData == null)
            {
                return 0;
            }

            return CurData.HP;
        }


        set
        {
            if (CurData == null)
            {
                return;
            }

            // While the AI runs, a node already at 0 HP or below is pinned to 0 and the new value
            // is ignored, so it can't be healed back: with HP 0, setting 50 leaves 0.
            if (AIRun && (int)CurData.HP <= 0)
            {
                CurData.HP = 0;
                return;
            }
            CurData.HP = value;
        }
    }

    public int AtkMax
    {
        get
        {
            if (CurData == null)
            {
                return 0;
            }

            return CurData.AtkMax;
        }

        set
        {
            if (CurData == null)
            {
                return;
            }


            CurData.AtkMax = value;
        }
    }

    public int Def
    {
        get
        {
            if (CurData == null)
            {
                return 0;
            }

            return CurData.Def;
        }
        set
        {
            if (CurData == null)
            {
                return;
            }

            CurData.Def = value;
        }
    }

    public float Dge { get {
        if (CurData == null)
        {
            return 0;
        }

        return CurData.Dge; }
        set
        {
            if (CurData == null)
            {
                return;
            }

            CurData.Dge = value;
        }
    }

    public float Crt {
        get
        {
            if (CurData == null)
            {
                return 0;
            }

            return CurData.Crt;
        }
        set
        {
            if (CurData == null)
            {
                return;
            }

            CurData.Crt = value;
        }
    }

    public float Hit
    {
        get
        {
            if (CurData == null)
            {
                return 0;
            }

            return CurData.Hit;
        }
        set
        {
            if (CurData == null)
            {
                return;
            }

            CurData.Hit = value;
        }
    }

    public float AtkAreaX { get; set; }


    public int AtkAreaY {
        get; set;
    }

    public float AtkRate
    {
        get
        {
            return (float)OriData.AtkRate;
        }
    }
    public float MoveSpeed
    {
        get;
        set;
    }

    public BattleGame Battle
    {
        get; private set;
    }
    /// <summary>
    /// Asks the owning battle to drop this node; does nothing before InitData sets Battle.
    /// </summary>
    public void Remove()
    {
        if (Battle != null)
        {
            Battle.DelNode(this);
        }
    }

    /// <summary>
    /// Gates the Hp setter; only Stop and ReStart change it.
    /// </summary>
    public bool AIRun
    {
        get { return m_ai; }
        private set { m_ai = value; }
    }
    public void Stop()
    {
        AIRun = false;

    }

    /// <summary>
    /// Unpauses, resets the current clip to normal speed (PlayAni may have scaled it) and turns the
    /// AI back on.
    /// </summary>
    public void ReStart()
    {
        IsPasue = false;
        if (Ani != null && Ani.clip != null)
        {
            Ani[Ani.clip.name].speed = 1;
        }

        AIRun = true;

    }

    /// <summary>
    /// Finds the BattleNodeAI among children and caches it, searching again on each access while
    /// none is found.
    /// </summary>
    private BattleNodeAI StateManager
    {
        get
        {
            if (m_stateManager == null)
            {
                m_stateManager = GetComponentInChildren<BattleNodeAI>();
            }
            return m_stateManager;
        }
    }

    /// <summary>
    /// Switches the AI to the action component of type T found on the state manager's object.
    /// Returns null if either is missing, otherwise whatever SetState returns, cast to T.
    /// </summary>
    public T SetState<T>()  where T : BattleNodeAction
    {
        if (StateManager != null)
        {
            T state = StateManager.GetComponent<T>();
            if (state != null&&StateManager != null)
            {
                return (T)StateManager.SetState(state);
            }
        }

        return null;
    }

    public BattleNodeAction CurState
    {
        get
        {
            // Reads straight from the BattleNodeAI child, which must exist.
            return StateManager.CurState;
        }
    }
    public float CurAniTime
    {
        get; private set;
    }
    /// <summary>
    /// Hands this node to the state manager once InitData has set the stats.
    /// </summary>
    void InitStates()
    {
        if (StateManager != null)
            m_stateManager.Init(this);
    }

    /// <summary>
    /// Plays a skill clip by its exact name and waits for its length. If the clip is missing, the
    /// wait uses the previous CurAniTime.
    /// </summary>
    public IEnumerator PlaySkill(string aniname)
    {
        m_curAni = EmAnimation.SpSkill11;
        if (Ani != null && Ani[aniname] != null)
        {
            CurAniTime = Ani[aniname].length;
            Ani.Play(aniname);
        }

        yield return new WaitForSeconds(CurAniTime);
    }

    /// <summary>
    /// Caches the first Animation found under this object.
    /// </summary>
    public Animation Ani
    {
        get
        {
            if (m_ani == null)
            {
                m_ani = GetComponentInChildren<Animation>();
            }
            return m_ani;
        }
    }

    public EmAnimationType AniType
    {
        get; private set;
    }

    public void PlayVictory()
    {
        AniType = EmAnimationType.VictoryDancing;
        StartCoroutine(PlayAni(EmAnimation.Victory11));
    }

    public void PlayIdleAni()
    {
        AniType = EmAnimationType.Idle;
        StartCoroutine(PlayAni(EmAnimation.Idle11));
    }

    /// <summary>
    /// Turns the model to a fixed 90° yaw before running.
    /// </summary>
    public void PlayMoveAni()
    {
        AniType = EmAnimationType.Running;
        SetAngle(new Vector3(0,90,0));
        StartCoroutine(PlayAni(EmAnimation.Run11));
    }

    public void PlayAttackAni(bool isRand  =true,float maxtime = -1)
    {
        StartCoroutine(WaiPlayeAttackAni(isRand,maxtime));
    }

    /// <summary>
    /// With isRand, the clip is the enum member whose value BattleRandom.Range(0, 2) returns;
    /// otherwise it is Atk11. Waits until PlayAni finishes.
    /// </summary>
    public IEnumerator WaiPlayeAttackAni(bool isRand, float maxtime)
    {
        AniType = EmAnimationType.Atking;
        EmAnimation ani;
        if (isRand)
        {
            ani = (EmAnimation)(BattleRandom.Range(0, 2));
        }
        else
        {
            ani = EmAnimation.Atk11;
        }
        yield return StartCoroutine(PlayAni(ani,maxtime));
    }

    /// <summary>
    /// Restarts whichever looping animation AniType names. Cast, catch, victory and skill states
    /// are left as they are, and an unlisted value throws.
    /// </summary>
    public void PlayCurrent()
    {
        switch (AniType)
        {
            case EmAnimationType.Idle:
                PlayIdleAni();
                break;
            case EmAnimationType.Running:
                PlayMoveAni();
                break;
            case EmAnimationType.Atking:
                PlayAttackAni();
                break;
            case EmAnimationType.Casting:
                break;
            case EmAnimationType.Catching:
                break;
            case EmAnimationType.VictoryDancing:
                break;
            case EmAnimationType.Skilling:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

    }

    /// <summary>
    /// Plays the clip named by the lower-cased enum (Run11 becomes "run11") and waits for it.
    /// </summary>
    public IEnumerator PlayAni(EmAnimation ani, float maxtime = 0)
    {
        // A dead node plays only its death clip.
        if ((int)Hp <= 0 && ani != EmAnimation.Dead11)
        {
            yield break;
        }

        // Skill clips go through PlaySkill, PlaySkillAni or PlayBigSkillAni instead.
        if (ani == EmAnimation.SpSkill11 || ani == EmAnimation.Skill11)
        {
            yield break;
        }



        // The sound starts before the clip lookup, so it plays even when the clip is missing.
        PlayActionSound(ani);
        CurAniTime = 0;

        m_curAni = ani;

        var aniname = ani.ToString().ToLower();
        if (Ani != null)
        {
            if (Ani.GetClip(aniname) == null)
            {
                yield break;
            }

            if (Ani[aniname] != null)
            {
                Ani[aniname].speed = 1;
                float len = Ani[aniname].length;
                // A maxtime at or below 0, or longer than the clip, plays at normal speed. A
                // shorter maxtime speeds the clip up to fit: a 2 s clip with maxtime 0.5 gets
                // speed 4 and a 0.5 s wait.
                if (maxtime <= 0 || maxtime > len)
                {
                    CurAniTime = len;
                }
                else
                {
                    if (len > 0)
                    {
                        Ani[aniname].speed = len / maxtime;
                    }

                    CurAniTime = maxtime;
                }

                Ani.Play(aniname);

            }
        }

        // With no Animation or clip state, CurAniTime stays 0 and the coroutine ends at once.
        if (CurAniTime > 0)
        {
            yield return new WaitForSeconds(CurAniTime);
        }
    }

    float m_angry;
    public bool AngryLock = false;
    public int SSkillSecurityAngry;
    public int BSkillSecurityAngry;
    private EmAnimation m_curAni = EmAnimation.Idle11;
    public int DeadDelay = 5;
    float m_sa = 1;

    /// <summary>
    /// Energy added by each AddAngry tick, once per second.
    /// </summary>
    public float sencodAngry
    {
        get
        {
            return m_sa;
        }
        set
        {
            m_sa = value;
        }
    }
    /// <summary>
    /// Energy added by each AddAtkAngry call.
    /// </summary>
    public float attAngry = 4;
    public float Angry
    {
        get
        {
            return m_angry;
        }
        set
        {
            // While AngryLock is set, every write is ignored.
            if (AngryLock)
            {
                return;
            }

            // Clamped to 0..100, so 98 + 4 stores 100. m_full turns true on reaching 100 and
            // clears only when energy falls back to 0.
            m_angry = Mathf.Clamp(value, 0, 100);

            if (m_angry >= 100 && m_full == false)
            {
                m_full = true;
            }
            if (m_angry <= 0 && m_full)
            {
                m_full = false;
            }
        }
    }



    public bool InBattleGround
    {
        get
        {
            // True only strictly between Battle.Xmin and Battle.Xmax; needs Battle to be set.
            var b = (transform.position.x < Battle.Xmax && (transform.position.x > Battle.Xmin));
            return b;
        }
    }

    /// <summary>
    /// Returns this side's combat record keyed by HeroID, or null for a HeroType above 0 or when
    /// there is no record yet.
    /// </summary>
    CombatData GetCombatData()
    {
        Dictionary<string, CombatData> dataDic=null;
        CombatData data=null;
        if (IsLeft)
        {
            dataDic=GameSecurity.LeftCombatDatas;
        }
        else
        {
            dataDic = GameSecurity.RightCombatDatas;
        }

        if (OriData.HeroType <= 0&& dataDic.ContainsKey(OriData.HeroID.ToString()))
        {
            data = dataDic[OriData.HeroID.ToString()];
        }
        return data;
    }

    public void AddAtkAngry()
    {
        // Only HeroType 0 nodes gain energy from attacking.
        if(OriData.HeroType!=0)
        {
            return;
        }
        Angry += attAngry;
        //技能循环计数值
        CombatData combatData = GetCombatData();
        if (combatData != null)
        {
            // Max1/Min1 track the largest and smallest single gains, and a Min of 0 means unset.
            // The first call with attAngry 4 sets both to 4; a later gain of 2 lowers Min to 2.
            if (combatData.EnergyAddMax1 < attAngry)
            {
                combatData.EnergyAddMax1 = (int)attAngry;
                if (combatData.EnergyAddMin1 == 0)
                {
                    combatData.EnergyAddMin1 = combatData.EnergyAddMax1;
                }
            }
            if (combatData.EnergyAddMin1 > attAngry)
            {
                combatData.EnergyAddMin1 = (int)attAngry;
            }
            combatData.EnergyAddTimeCount1++;
            combatData.EnergyAddTotal1 += (int)attAngry;
        }
    }

    public void AddDefAngry(int dmg)
    {
        if (OriData.HeroType != 0)
        {
            return;
        }
        // Damage taken adds half of the lost share of original max HP, in percent: 200 damage on
        // 1000 max HP gives 10. Gains under 1 are dropped, so 5 damage adds nothing.
        float angry = (float)Mathf.Abs(dmg) / (int)OriData.MaxHp * 50;
        if(angry<1)
        {
            angry = 0;
        }
        Angry += angry;
        //技能循环计数值
        CombatData combatData = GetCombatData();
        if (combatData != null)
        {
            if (combatData.EnergyAddMax5 < angry)
            {
                combatData.EnergyAddMax5 = (int)angry;
                if (combatData.EnergyAddMin5 == 0)
                {
                    combatData.EnergyAddMin5 = combatData.EnergyAddMax5;
                }
            }
            if (combatData.EnergyAddMin5 > angry)
            {
                combatData.EnergyAddMin5 = (int)angry;
            }
            combatData.EnergyAddTimeCount5++;
            combatData.EnergyAddTotal5 += (int)angry;
        }
    }

    public void AddDeadAngry(bool ishero)
    {
        // A death awards 30 energy if ishero is set, 20 otherwise.
        int angryAdd=ishero ? 30 : 20;
        // A node whose HeroType isn't 0 splits the award evenly among living HeroType 0 nodes on
        // its side found anywhere in the scene, so 20 over 3 gives each about 6.67. These shares
        // aren't added to the combat record.
        if (OriData.HeroType != 0)
        {
            BattleNode[] nodes = FindObjectsOfType<BattleNode>();
            List<BattleNode> nodeList = new List<BattleNode>();
            foreach (BattleNode node in nodes)
            {
                if ((int)node.Hp > 0 && node.Side == Side && node.OriData.HeroType == 0)
                {
                    nodeList.Add(node);
                }
            }
            float angry = (float)angryAdd / nodeList.Count;
            foreach(BattleNode node in nodeList)
            {
                node.Angry += angry;
            }
        }
        else
        {
            // HeroType 0 nodes keep the whole award.
            Angry += angryAdd;
            //技能循环计数值
            CombatData combatData = GetCombatData();
            if (combatData != null)
            {
                if (combatData.EnergyAddMax2 < angryAdd)
                {
                    combatData.EnergyAddMax2 = angryAdd;
                    if (combatData.EnergyAddMin2 == 0)
                    {
                        combatData.EnergyAddMin2 = combatData.EnergyAddMax2;
                    }
                }
                if (combatData.EnergyAddMin2 > angryAdd)
                {
                    combatData.EnergyAddMin2 = angryAdd;
                }
                combatData.EnergyAddTimeCount2++;
                combatData.EnergyAddTotal2 += angryAdd;
            }
        }
    }

    /// <summary>
    /// InitData runs this once per second via InvokeRepeating, and only for BattleField battles,
    /// which the cast below relies on. Skips dead nodes, the time before GameStart and any skill in
    /// progress, and cancels itself once the game is over.
    /// </summary>
    internal void AddAngry()
    {
        if((int)Hp <= 0)
        {
            return;
        }
        if (!Battle.GameStart || (Battle as BattleField).IsSkilling)
        {
            return;
        }
        if (Battle.GameOver)
        {
            CancelInvoke("AddAngry");
            return;
        }

        Angry += sencodAngry;
        //技能循环计数值
        CombatData combatData = GetCombatData();
        if (combatData != null)
        {
            if (combatData.EnergyAddMax3 < sencodAngry)
            {
                combatData.EnergyAddMax3 = (int)sencodAngry;
                if (combatData.EnergyAddMin3 == 0)
                {
                    combatData.EnergyAddMin3 = combatData.EnergyAddMax3;
                }
            }
            if (combatData.EnergyAddMin3 > sencodAngry)
            {
                combatData.EnergyAddMin3 = (int)sencodAngry;
            }
            combatData.EnergyAddTimeCount3++;
            combatData.EnergyAddTotal3 += (int)sencodAngry;
        }
    }


    private Animation m_ani;

    [CanBeNull]
    private MusicPlayer m_musicPlayer;
    private bool m_soundready;

    #region sound

    /// <summary>
    /// Without sound config, sounds are marked ready at once; otherwise they are marked ready when
    /// AddSounds finishes.
    /// </summary>
    private void InitSound()
    {
        if (OriData.Sound != null)
        {
            StartCoroutine(AddSounds(OriData.Sound));
        }
        else
        {
            m_soundready = true;
        }
    }

    /// <summary>
    /// Loads the four clips one after another, then marks sounds ready so waiting PlaySound calls
    /// proceed.
    /// </summary>
    private IEnumerator AddSounds(SoundConfigItem sd)
    {
        yield return StartCoroutine(AddSound(sd.Prepare));
        yield return StartCoroutine(AddSound(sd.AtkDefault));
        yield return StartCoroutine(AddSound(sd.Dange));
        yield return StartCoroutine(AddSound(sd.Dead));

        m_soundready = true;
    }




    /// <summary>
    /// "0" or empty means no sound, and a clip that fails to load is skipped. Loaded clips are
    /// added to the MusicPlayer's list.
    /// </summary>
    private IEnumerator AddSound(string sound)
    {
        if (sound == "0" || string.IsNullOrEmpty(sound))
        {
            yield break;
        }
        var resm = new Loader(sound, EmResType.Sound, 9999);
        yield return StartCoroutine(resm.Load());
        var res = resm.GetContent<AudioClip>();

        if (res == null)
        {
            yield break;
        }

        if (m_musicPlayer != null)
        {
            m_musicPlayer.AudioClips.Add(res);
        }
    }


    private void PlayActionSound(EmAnimation ani)
    {
        var sound = GetSound(ani);
        StartCoroutine(PlaySound(sound));
    }

    public void PlayDangeSound()
    {
        if (OriData.Sound != null)
        {
            StartCoroutine(PlaySound(OriData.Sound.Dange));
        }
    }
    public void PlayPrepareSound()
    {
        if (OriData.Sound != null)
        {
            StartCoroutine(PlaySound(OriData.Sound.Prepare));
        }
    }
    /// <summary>
    /// Does nothing without a MusicPlayer. Otherwise waits a frame at a time until sounds are
    /// loaded, then plays by name.
    /// </summary>
    private IEnumerator PlaySound(string sound)
    {
        if (m_musicPlayer == null)
        {
            yield break;
        }

        while (!m_soundready)
        {
            yield return 1;
        }

        m_musicPlayer.Play(sound);
    }

    /// <summary>
    /// Only attack, death and skill clips have sounds; other clips and missing config give an empty
    /// name.
    /// </summary>
    private string GetSound(EmAnimation ani)
    {
        var data = OriData.Sound;
        if (data == null)
        {
            return string.Empty;
        }
        switch (ani)
        {
            case EmAnimation.Atk11:
            case EmAnimation.Atk12:
                return data.AtkDefault;
            case EmAnimation.Dead11:
                return data.Dead;
            case EmAnimation.Idle11:
                break;
            case EmAnimation.Run11:
                break;
            case EmAnimation.Victory11:
                break;
            case EmAnimation.Walk11:
                break;
            case EmAnimation.Skill11:
                return data.Skill;
            case EmAnimation.SpSkill11:
                return data.SpSkill;
            default:
                break;
        }
        return string.Empty;
    }
    /// <summary>
    /// Plays skill11 and resumes one second before its clip ends; a missing clip ends the coroutine
    /// at once.
    /// </summary>
    public IEnumerator PlaySkillAni()
    {
        string aniname = EmAnimation.Skill11.ToString().ToLower();
        float len = 0;
        if (Ani != null)
        {
            if (Ani.GetClip(aniname) == null)
            {
                yield break;
            }


            len = Ani[aniname].clip.length;

            Ani.Play(aniname);

        }
        yield return new WaitForSeconds(len - 1);

    }

    /// <summary>
    /// Starts the big skill clip without waiting for it.
    /// </summary>
    public IEnumerator PlayBigSkillAni()
    {
        m_curAni = EmAnimation.SpSkill11;

        string aniname = EmAnimation.SpSkill11.ToString().ToLower();

        if (Ani != null)
        {
            if (Ani.GetClip(aniname) == null)
            {
                yield break;
            }

            if (Ani[aniname] != null)
            {
                Ani.Play(aniname);
            }
        }
    }

    /// <summary>
    /// Clip length in seconds, or 0 when there's no Animation or clip.
    /// </summary>
    public float GetAnimLength(EmAnimation emAni)
    {
        string aniname = emAni.ToString().ToLower();
        if (Ani != null && Ani[aniname] != null)
        {
            float len = Ani[aniname].length;
            return len;
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// Sets up a freshly spawned node; the order of the steps below matters.
    /// </summary>
    public void InitData(int genid, int row, bool isleft, [CanBeNull]  BattleNodeData data, BattleGame battle,bool isEmploy=false)
    {

        BattleID = genid;

        Battle = battle;
        IsEmploy = isEmploy;

        // Unity names instantiated copies with a "(Clone)" suffix; those are renamed to "node"
        // plus the ID.
        if (name.ToLower().Contains("clone"))
        {
            name = "node" + BattleID;
        }
        m_row = row;

        IsLeft = isleft;
        // Side is +1 on the left and -1 on the right.
        Side = !IsLeft ? -1 : 1;

        if (data != null)
        {

            m_data = data;

            // CurData must exist before the setters below, which otherwise do nothing.
            CurData = new NodeDataBase(data);
            HpMax = data.MaxHp;
            Hp = data.HP;
            AtkMax = data.AtkMax;
            Def = data.Def;

            Hit = data.Hit;

            Dge = data.Dge;
            Crt = data.Crt;

            // Goes through the Angry setter, so the starting value is clamped to 0..100.
            Angry = data.Angry;

            MoveSpeed = (float)OriData.MoveSpeed;
            
            AtkAreaX = (float)OriData.AtkAreaX;

            AtkAreaY = (int)OriData.AtkAreaY;
        }

        tag = !IsLeft ? "rightTeam" : "leftTeam";

        // Needs a BattleNodeHpShow on the same object.
        GetComponent<BattleNodeHpShow>().Init();

        InitSound();
        InitStates();
        // After game over, the node is stopped and skips energy scheduling and combat records.
        if (battle.GameOver)
        {
            Stop();
            return;
        }
        if(name == "rightwall" || name == "rightres2" || name == "rightres1")
        {
            // These three named nodes get HeroType -2, so they're recorded under HeroID as
            // non-heroes and get no per-second energy.
            OriData.HeroType = -2;
        }
        if (this.Battle is BattleField)
        {
            if (OriData.HeroType == 0)
            {
                // Only HeroType 0 nodes gain energy over time.
                InvokeRepeating("AddAngry", 0, 1);
            }
            // Start may not have run yet, so the security instance is fetched here if it is
            // missing.
            if (GameSecurity == null)
            {
                GameSecurity = AppRoot.GetInstance<GameBattleSecurity>();
            }
            if (IsLeft)
            {
                CreateSecurityNode(GameSecurity.LeftCombatDatas);
            }
            else
            {
                CreateSecurityNode(GameSecurity.RightCombatDatas);
            }
        }

        if (battle.GameStart)
        {
            ReStart();
        }

    }

    /// <summary>
    /// Keeps one combat record per HeroID (HeroType 0 or below) or per CfgID (above 0). Later nodes
    /// sharing the key only raise Count; the first node stays as bNode and supplies the recorded
    /// stats.
    /// </summary>
    void CreateSecurityNode(Dictionary<string,CombatData> dic)
    {
        if (OriData.HeroType <= 0)
        {
            if (dic.ContainsKey(OriData.HeroID.ToString()))
            {
                dic[OriData.HeroID.ToString()].Count++;
            }
            else
            {
                CombatData data = new CombatData();
                // A negative HeroType counts as a non-hero, 0 as a hero.
                if (OriData.HeroType < 0)
                {
                    data.IsHero = false;
                }
                else
                {
                    data.IsHero = true;
                }
                data.NomalAtkMax = AtkMax;
                data.MaxHp = (int)HpMax;
                data.bNode = this;
                data.Count = 1;
                data.NomalAtkMax = AtkMax;
                data.EnergyInit = (int)Angry;
                dic.Add(OriData.HeroID.ToString(), data);
            }
        }
        else
        {
            if (dic.ContainsKey(OriData.CfgID))
            {
                dic[OriData.CfgID].Count++;
            }
            else
            {
                CombatData data = new CombatData();
                data.IsHero = false;
                data.MaxHp = (int)HpMax;
                data.bNode = this;
                data.Count = 1;
                data.NomalAtkMax = AtkMax;
                data.EnergyInit = (int)Angry;
                dic.Add(OriData.CfgID, data);
            }
        }
    }

    public void LookAt(BattleNode node)
    {
        Vector3 tar = node.transform.position;
        LookAt(tar);
    }

    /// <summary>
    /// Needs an AvatarCreator. A model mirrored by negative z scale looks at the target reflected
    /// through this node: with the node at x 0 and the target at x 5, it looks at x -5 to make up
    /// for the flipped axis. Pitch and roll are then zeroed, leaving only yaw.
    /// </summary>
    private void LookAt(Vector3 tar)
    {
        var avatar = GetComponent<AvatarCreator>();
        var model = avatar.Model;
        if (model != null)
        {
            if (model.transform.localScale.z < 0)
            {
                Vector3 newtarpos = 2 * transform.position - tar;
                model.transform.LookAt(newtarpos);
            }
            else
            {
                model.transform.LookAt(tar);
            }

            var ang = model.transform.localEulerAngles;
            ang.x = 0;
            ang.z = 0;
            model.transform.localEulerAngles = ang;
        }
    }

    private void SetAngle(Vector3 angle)
    {
        var avatar = GetComponent<AvatarCreator>();
        var model = avatar.Model;
        if (model != null)
        {
            model.transform.localEulerAngles = angle;
        }
    }

    /// <summary>
    /// Stops sound and the repeating energy tick.
    /// </summary>
    internal void OnDestroy()
    {
        if (m_musicPlayer != null)
            m_musicPlayer.Stop();
        CancelInvoke("AddAngry");
    }

    /// <summary>
    /// Hides only direct children: UI panels are faded to alpha 0, and everything else is
    /// deactivated.
    /// </summary>
    public void HideModel()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            var panel = child.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.alpha = 0;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

    }
}
