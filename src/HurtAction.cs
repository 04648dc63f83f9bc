/*
 * Resolves one attack against the BattleNode on the same GameObject: rolls hit and crit, scales
 * damage by defence, skill level, buffs and level gap, applies the HP change with floating text
 * and effects, and logs per-hero combat statistics. BeAttatk is the main entry; it calls
 * BuffNoDef, IsHit, IsCrit and DoBuff to build a HitInfo, then DealHpChange to apply it, and
 * AttSecurity and HurtSecurity to record it. Heals and buff damage (BeHeal, HurtSelf, AddHp,
 * ChangeHp) go through DealHpChange too. Start must have cached m_node before any of these run,
 * and every stat table is reached through m_node.GameSecurity or the attacker's GameSecurity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LinKingLib;
using UnityEngine;

public class HurtAction : MonoBehaviour
{
    #region  可调节的伤害参数

    //防御系数
    private const float S2 = 20f;
    /// <summary>
    /// Every ratio here has the form x / (x + level * S2 + S3). With def 300 against a level 10
    /// attacker that is 300 / (300 + 200 + 100) = 0.5, which halves the damage.
    /// </summary>
    private const float S3 = 100f;

    //最小命中
    private const float Minhit = 0.15f;

    // 固定命中率
    private const float Ihit = 0.9f;

    // 固定闪避率
    private const float Idge = 0f;

    // 固定暴击系数
    private const float CritHurt = 2f;

    #endregion



    /// <summary>
    /// Base offset from this node's position for the hurt effect, before the random jitter below is
    /// added.
    /// </summary>
    public Vector3 Offset = new Vector3(0, 1.5f, -1);

    /// <summary>
    /// Half-ranges of the random X and Y jitter added to the hurt effect position; Z is not
    /// jittered.
    /// </summary>
    public Vector2 RandomXYZ = new Vector2(0.5f, 0.5f);

    public Transform EftLayer;

    public GameObject HurtEft;

    public GameObject HealEft;

    public GameObject MsgEft;

    public Color CritColor;

    public Color DgeColor;

    public Color HpDownColor;

    public Color HpUpColor;

    /// <summary>
    /// Cached in Start; every method here reads or writes the defender's HP and stats through it.
    /// </summary>
    BattleNode m_node;

    private BattleField Battle{
        // Null when the node's Battle is not a BattleField, and every effect and message method
        // returns early in that case.
        get{ return m_node.Battle as BattleField; }
    }

    /// <summary> 
    /// Use this for initialization 
    /// </summary> 
    void Start()
    {

        // Must run before any damage or heal call, because every other method reads m_node.
        m_node = GetComponent<BattleNode>(); 

    }

    void DealHp(int delta)
    {
        // Pulls HP back to HpMax first, so the missing-HP amount below is never negative.
        if (m_node.Hp > m_node.HpMax)
        {
            m_node.Hp = m_node.HpMax;
        }
        if (delta > 0)
        {
            int hp = m_node.HpMax - m_node.Hp;
            // Healing is logged only for left-side nodes that are missing HP, and only the part
            // that fills missing HP counts. With HpMax 1000, Hp 900 and delta 250, HealHp grows by
            // 100.
            if (m_node.IsLeft&&hp>0)
            {
                Dictionary<string, AttackServerSecurity2> dic = m_node.GameSecurity.ServerData.dic;

                string heroID = m_node.OriData.HeroID.ToString();
                if (m_node.IsEmploy)
                {
                    // Hired heroes are logged under their ID with a suffix, apart from an owned
                    // hero with the same ID.
                    heroID += "_em";
                }
                if (dic.ContainsKey(heroID))
                {
                    if (hp > delta)
                    {
                        dic[heroID].HealHp += delta;
                    }
                    else
                    {
                        dic[heroID].HealHp += hp;
                    }
                }
            }
        }
        m_node.Hp += delta;
        // HP floors at 0. Below 20% of HpMax it plays the danger sound on every change, and above
        // HpMax it is capped.
        if (m_node.Hp <= 0)
        {
            m_node.Hp = 0;
        }
        else if (m_node.Hp < m_node.HpMax * 0.2f)
        {
            m_node.PlayDangeSound();
        }
        else if (m_node.Hp > m_node.HpMax)
        {
            m_node.Hp = m_node.HpMax;
        }
    }

    /// <summary> 
    /// 播放受伤特效 
    /// </summary> 
    void PlayHurtEft()
    {
        if (Battle == null)
        {
            return;
        }
        if (HurtEft == null)
        {
            return;
        }
        // The effect starts at the offset point, moved up to RandomXYZ in each direction on X and
        // Y.
        Vector3 startPos = transform.position + Offset;
        startPos += new Vector3(UnityEngine.Random.Range(-RandomXYZ.x, RandomXYZ.x), UnityEngine.Random.Range(-RandomXYZ.y, RandomXYZ.y), 0);
        GameObject go = Instantiate(HurtEft, startPos, Quaternion.identity) as GameObject;
        go.transform.parent = Battle.EftLayer;
    }

    /// <summary> 
    /// 播放治疗特效 
    /// </summary> 
    void PlayHealEft()
    {
        if (Battle == null)
        {
            return;
        }
        if (HealEft == null)
        {
            return;
        }
        GameObject go = Instantiate(HealEft, transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = Battle.EftLayer;
        // The heal effect follows this node, so it stays on the target while the target moves.
        FollowScript follow = go.AddComponent<FollowScript>();
        follow.Target = this.transform;
    }

    /// <summary> 
    /// 播放飘字
    /// </summary> 
    void PlayMsg(string msg, Color color)
    {
        if (Battle == null)
        {
            return;
        }
        if (MsgEft == null)
        {
            return;
        }
        GameObject go = Instantiate(MsgEft, transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = Battle.EftLayer;
        // The message prefab receives the text and colour as one object array through SendMessage.
        go.SendMessage("PlayMsg", new object[] { msg, color });
    }

    /// <summary>
    /// Coroutine version of the floating text that waits waitTime seconds first, and calls
    /// PlayHaloMsg on the prefab instead of PlayMsg.
    /// </summary>
    public IEnumerator PlayHaloMsg(string msg, Color color, float waitTime = 0)
    {
        if (Battle == null)
        {
            yield break;
        }
        if (MsgEft == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(waitTime);
        GameObject go = Instantiate(MsgEft, transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = Battle.EftLayer;
        go.SendMessage("PlayHaloMsg", new object[] { msg, color });
    }

    /// <summary> 
    /// 受到治疗 
    /// </summary>  
    public void BeHeal(BattleNode node)
    {
        // Heals by the healer's AtkMax and goes through AddHp, so a dead target is skipped.
        AddHp(node.AtkMax);
    }

    public void BeHeal(int value)
    {
        // Unlike AddHp, this path does not check whether the node is dead and does not clamp the
        // value.
        ChangeHp(value);
    }

    public void HurtSelf(int value)
    {
        ChangeHp(value);
    }

    // 类似自己受击 (buff导致扣血)
    void ChangeHp(int value)
    {
        // Positive values show in the heal colour and all others in the damage colour. The value
        // is also the text shown.
        Color color = value > 0 ? HpUpColor : HpDownColor;
        HitInfo hitInfo = new HitInfo(value, value.ToString(), EmHitState.Hit, color);
        DealHpChange(hitInfo, true);
    }

    /// <summary> 
    /// 受到治疗 
    /// </summary>  
    void AddHp(int value)
    {
        if (m_node.Hp <= 0)
        {
            // 死亡之后不能加血
            return;
        }

        // Any heal of 0 or less becomes 1, so a heal always adds at least one point.
        int n = (int)(Mathf.Clamp(value, 1, Int32.MaxValue));
        HitInfo hitInfo = new HitInfo(n, n.ToString(), EmHitState.Hit, HpUpColor);
        DealHpChange(hitInfo, true);
    }

    /// <summary>
    /// 攻击安全数据赋值
    /// </summary>
    private void AttSecurity(BattleNode node, SkillConfigItem sci, int dmg, bool ishit, bool iscrit, float rand)
    {
        // Records the attacker's side of one hit. It picks the attacker side's table, keyed by
        // HeroID when HeroType is 0 or less and by CfgID otherwise. For such heroes a skill hit
        // updates only the skill record, because combatData stays null.
        CombatData combatData = null;
        // Damage arrives as a negative HitInfo value, or 1 on a miss, and is stored as a
        // magnitude.
        dmg = Mathf.Abs(dmg);
        Dictionary<string, CombatData> securityData;
        if (node.IsLeft)
        {
            securityData = m_node.GameSecurity.LeftCombatDatas;
        }
        else
        {
            securityData = m_node.GameSecurity.RightCombatDatas;
        }
        if (node.OriData.HeroType <= 0)
        {
            if (sci == null)
            {
                if (securityData.ContainsKey(node.OriData.HeroID.ToString()))
                {
                    combatData = securityData[node.OriData.HeroID.ToString()];
                }
            }
            else
            {
                SkillCombatData skillData;
                // Skill type "3" goes to BigSkillData and every other type goes to SmallSkillData.
                // With no table entry for the hero, nothing is recorded.
                if (sci.SkillType == "3")
                {
                    if (securityData.ContainsKey(node.OriData.HeroID.ToString()))
                    {

                        skillData = securityData[node.OriData.HeroID.ToString()].BigSkillData;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if (securityData.ContainsKey(node.OriData.HeroID.ToString()))
                    {
                        skillData = securityData[node.OriData.HeroID.ToString()].SmallSkillData;
                    }
                    else
                    {
                        return;
                    }
                }
                // A new maximum resets both hit counters to 1. The minimum is set only while it is
                // still 0, the unset value.
                if (skillData.SkillDmgMax < dmg)
                {
                    skillData.SkillDmgMax = dmg;
                    skillData.SkillHitMax = 1;
                    skillData.SkillHitMin = 1;
                    if (skillData.SkillDmgMin == 0)
                    {
                        skillData.SkillDmgMin = dmg;
                    }
                }
                else if (skillData.SkillDmgMin > dmg)
                {
                    skillData.SkillDmgMin = dmg;
                }
                skillData.SkillDmgTotal += dmg;

                if (ishit)
                {
                    skillData.SkillHitCount++;
                }
                else
                {
                    skillData.SkillMiss++;
                }
            }
        }
        else
        {
            if (securityData.ContainsKey(node.OriData.CfgID))
            {
                combatData = securityData[node.OriData.CfgID];
            }
        }
        if (combatData != null)
        {
            // Only normal attacks by left-side HeroType 0 heroes are logged for the server. Each
            // row holds the damage, the crit roll, the defender's level, and a trailing "1" when
            // the defender is a building.
            if (node.OriData.HeroType == 0 && node.IsLeft && sci == null)
            {
                Dictionary<string, AttackServerSecurity2> dic = node.GameSecurity.ServerData.dic;
                string heroID = string.Empty;
                if (node.OriData.HeroID != 0)
                {
                    heroID = node.OriData.HeroID.ToString();
                }
                else
                {
                    // A HeroID of 0 is logged under the key "1".
                    heroID = "1";
                }
                List<string> lstSaveData = new List<string>();
                lstSaveData.Add(dmg.ToString());
                lstSaveData.Add(rand.ToString());
                lstSaveData.Add(m_node.OriData.Lv.ToString());
                if (BattleField.Building.Contains(m_node.name))
                {
                    lstSaveData.Add("1");
                }
                if (node.IsEmploy)
                {
                    heroID += "_em";
                }
                if (dic.ContainsKey(heroID))
                {
                    dic[heroID].AttData.Add(lstSaveData);
                }
                else
                {
                    // The first row for a hero creates its record and stores the attacker's MaxHp
                    // as text.
                    AttackServerSecurity2 serverSecurity = new AttackServerSecurity2();
                    serverSecurity.AttData.Add(lstSaveData);
                    dic.Add(heroID, serverSecurity);
                    serverSecurity.Hp = node.OriData.MaxHp.ToString();
                }
            }
            if (combatData.NAttMin > dmg)
            {
                combatData.NAttMin = dmg;
            }
            combatData.NAttTotal += dmg;

            if (ishit)
            {
                combatData.NHitCount++;
            }
            else
            {
                combatData.NMissCount++;
            }
            combatData.NAttCount++;

            // Crits update only the crit maximum. Non-crit damage updates NAttMax and NAttMin, and
            // an unset 0 minimum is seeded from the first maximum.
            if (iscrit)
            {
                if (combatData.NAttCrtMax < dmg)
                {
                    combatData.NAttCrtMax = dmg;
                }
                combatData.NCrtCount++;
            }
            else
            {
                if (combatData.NAttMax < dmg)
                {
                    combatData.NAttMax = dmg;
                    if (combatData.NAttMin == 0)
                    {
                        combatData.NAttMin = dmg;
                    }
                }
                if (combatData.NAttMin > dmg)
                {
                    combatData.NAttMin = dmg;
                }
            }

        }
    }

    private void HurtSecurity(BattleNode node, SkillConfigItem sci, int dmg, bool ishit, float randHit)
    {

        // Records the defender's side of one hit. combatData is the attacker's record on the
        // attacker's side, and the per-hero server logs are keyed by the defender's ID, or by the
        // attacker's ID for the skill log.
        dmg = Mathf.Abs(dmg);
        Dictionary<string, CombatData> securityData;
        if (node.IsLeft)
        {
            securityData = m_node.GameSecurity.LeftCombatDatas;
        }
        else
        {
            securityData = m_node.GameSecurity.RightCombatDatas;
        }
        CombatData combatData = null;
        if (node.OriData.HeroType <= 0)
        {
            if (securityData.ContainsKey(node.OriData.HeroID.ToString()))
            {
                combatData = securityData[node.OriData.HeroID.ToString()];
            }
        }
        else if (securityData.ContainsKey(node.OriData.CfgID))
        {
            combatData = securityData[node.OriData.CfgID];
        }
        if (combatData == null)
        {
            return;
        }
        string heroID = m_node.OriData.HeroID.ToString();
        if (m_node.IsEmploy)
        {
            heroID += "_em";
        }
        // A miss is logged as 0 damage in the server rows, while combatData below still receives
        // the absolute value.
        int hurtName = !ishit ? 0 : dmg;
        if (m_node.IsLeft)
        {
            // A left defender is logged only when its HeroType is 0, and a right defender only
            // when its HeroType is -1.
            if (m_node.OriData.HeroType == 0)
            {
                CreateServerSecurityHurt(heroID, sci, node, m_node, hurtName, randHit);
            }
        }
        else
        {
            if (m_node.OriData.HeroType == -1)
            {
                CreateServerSecurityHurt(heroID, sci, node, m_node, hurtName, randHit);
            }
            // Skill hits on a right-side defender by a HeroType 0 attacker are grouped per cast
            // under "b" or "s" plus the attacker's current SkillCount. Each group is [anger as an
            // int, list of hit rows, security anger value], and later hits of the same cast are
            // appended to element 1.
            if (sci != null)
            {
                string arrName = string.Empty;
                heroID = node.OriData.HeroID.ToString();
                if (node.IsEmploy)
                {
                    heroID += "_em";
                }

                if (node.OriData.HeroType == 0)
                {
                    Dictionary<string, AttackServerSecurity2> dic = node.GameSecurity.ServerData.dic;
                    List<string> lstSaveData = new List<string>();
                    lstSaveData.Add(hurtName.ToString());
                    lstSaveData.Add(m_node.OriData.Lv.ToString());
                    // The defender's HP is read after DealHpChange has run in BeAttatk, so it is
                    // the HP left after this hit.
                    lstSaveData.Add(m_node.Hp.ToString());
                    if (!dic.ContainsKey(heroID))
                    {
                        AttackServerSecurity2 serverSecurity = new AttackServerSecurity2();
                        dic.Add(heroID, serverSecurity);
                        serverSecurity.Hp = node.OriData.MaxHp.ToString();
                    }
                    if (sci.SkillType == "3")
                    {
                        arrName = "b" + combatData.BigSkillData.SkillCount;
                        if (dic[heroID].SkillData.ContainsKey(arrName))
                        {
                            List<List<string>> lstHit = (List<List<string>>)dic[heroID].SkillData[arrName][1];
                            lstHit.Add(lstSaveData);
                        }
                        else
                        {
                            List<List<string>> lstHit = new List<List<string>>();
                            lstHit.Add(lstSaveData);
                            List<object> lst = new List<object>();
                            lst.Add((int)node.Angry);
                            lst.Add(lstHit);
                            lst.Add(node.BSkillSecurityAngry);
                            dic[heroID].SkillData.Add(arrName, lst);
                        }
                    }
                    else
                    {
                        arrName = "s" + combatData.SmallSkillData.SkillCount;
                        if (dic[heroID].SkillData.ContainsKey(arrName))
                        {
                            List<List<string>> lstHit = (List<List<string>>)dic[heroID].SkillData[arrName][1];
                            lstHit.Add(lstSaveData);
                        }
                        else
                        {
                            List<List<string>> lstHit = new List<List<string>>();
                            lstHit.Add(lstSaveData);
                            List<object> lst = new List<object>();
                            lst.Add((int)node.Angry);
                            lst.Add(lstHit);
                            lst.Add(node.SSkillSecurityAngry);
                            dic[heroID].SkillData.Add(arrName, lst);
                        }
                    }
                }
            }
        }
        // Same min and max rules as AttSecurity. Only hits that land raise the hurt counters.
        if (combatData.HurtMax < dmg)
        {
            combatData.HurtMax = dmg;
            if (combatData.HurtMin == 0)
            {
                combatData.HurtMin = dmg;
            }
        }
        else if (combatData.HurtMin > dmg)
        {
            combatData.HurtMin = dmg;
        }
        combatData.HurtTotal += dmg;

        if (ishit)
        {
            combatData.HurtCount++;
            combatData.HurtMinCount++;
            combatData.HurtMaxCount++;
        }
    }

    private void CreateServerSecurityHurt(string heroID, SkillConfigItem sci, BattleNode node, BattleNode hurtNode, int localDmg, float randHit)
    {
        // Flag 0 marks a normal attack and 1 marks a skill.
        int flag;
        if (sci == null)
        {
            flag = 0;
        }
        else
        {
            flag = 1;
        }
        Dictionary<string, AttackServerSecurity2> dic = node.GameSecurity.ServerData.dic;
        List<string> lstSaveData = new List<string>();
        lstSaveData.Add(flag.ToString());
        lstSaveData.Add(localDmg.ToString());
        lstSaveData.Add(randHit.ToString());
        lstSaveData.Add(node.OriData.Lv.ToString());
        // Row layout is flag, damage, hit roll, attacker level, the hurt node's current HP and the
        // attacker's Hit stat. Rebound damage from DoBuff passes 100 as the roll.
        lstSaveData.Add(hurtNode.Hp.ToString());
        lstSaveData.Add(node.Hit.ToString());
        if (dic.ContainsKey(heroID))
        {
            dic[heroID].HutData.Add(lstSaveData);
        }
        else
        {
            AttackServerSecurity2 serverSecurity = new AttackServerSecurity2();
            serverSecurity.HutData.Add(lstSaveData);
            dic.Add(heroID, serverSecurity);
            serverSecurity.Hp = hurtNode.OriData.MaxHp.ToString();
        }
        // Adds this hit to the running damage total for the key, whether the record is new or
        // already existed.
        dic[heroID].HurtDmg += localDmg;
    }

    public HitInfo BeAttatk(BattleNode node, SkillConfigItem sci = null, bool showEff = true)
    {
        // A disabled component takes no hits, and callers get null instead of a HitInfo.
        if (!enabled)
        {
            return null;
        }
        if (node == null || m_node == null || node.transform == null || m_node.transform == null)
        {
            // 因为有可能被魂技召唤而消失，所以会空
            return null;
        }
        if (m_node.Hp <= 0)
        {
            // 死亡后不能被攻击了
            return null;
        }
        string rightName = this.name;
        string leftName = node.name;
        float skillCoe = 0;
        NodeSkillData nsd = null;
        // 只有必杀和魂技需要处理
        if (sci != null && node.OriData.Skills != null)
        {
            // If several skills share the CfgID, the last one wins.
            foreach (NodeSkillData nsdata in node.OriData.Skills)
            {
                if (sci.ID == nsdata.CfgID)
                {
                    nsd = nsdata;
                }
            }
            if (nsd != null)
            {
                // The skill coefficient is c1 * L^2 + c2 * L + c3. At level 3 with coefficients 1,
                // 10 and 50 that is 9 + 30 + 50 = 89.
                skillCoe = (sci.HurtCoefficient1 * nsd.Level * nsd.Level);
                skillCoe += (sci.HurtCoefficient2 * nsd.Level + sci.HurtCoefficient3);
            }
        }
        // 判断是否命中
        float randHit = 0;
        // Buildings are always hit and use no roll, so randHit stays 0 for them.
        bool isHit = BattleField.Building.Contains(name)
                     || IsHit(node.OriData.Lv,
                         node.Hit,
                         this.m_node.OriData.Lv,
                         this.m_node.Dge,
                         ref randHit,
                         node,
                         m_node);

        // 戮恶怒气技固定100%命中
        if (sci != null && Mathf.RoundToInt(sci.ApdHit) == -1)
        {
            isHit = true;
        }

        // 伤害
        HitInfo hitInfo;

        // 基础伤害
        float dmg = 0;

        // 物抗
        int phyDef = this.m_node.Def;

        // 物抗无视
        BuffNoDef(node, ref phyDef);

        // 物理减免
        float factor = phyDef / (phyDef + node.OriData.Lv * S2 + S3);

        // 暴击
        bool iscrit = false;
        float randCrit = 0;
        if (isHit)
        {
            // Base damage is AtkMax reduced by the defence factor, times a random 0.95 to 1.1, and
            // never below 1.
            dmg = node.AtkMax * (1f - factor) * BattleRandom.Range(0.95f, 1.1f);
            dmg = Mathf.Clamp(dmg, 1, Int32.MaxValue);
            // 是否暴击
            iscrit = IsCrit(node.Crt, this.m_node.OriData.Lv, ref randCrit, node);
            if (sci != null)
            {
                // The crit roll is still made for skills, but skills cannot crit.
                iscrit = false;
            }
            if (iscrit)
            {
                dmg *= CritHurt;
            }
            if (nsd != null)
            {
                if (skillCoe <= 0)
                {
                    dmg = 0;
                }
                else if (sci.Percentage)
                {
                    // A percentage skill adds coe percent of the base damage: coe 89 turns 100
                    // into 189.
                    dmg += dmg * (skillCoe / S3);
                }
                else
                {
                    // A flat skill replaces the base damage with the coefficient, reduced by
                    // defence and scaled by two separate random 0.9 to 1.1 factors.
                    dmg = skillCoe * (1f - factor) * BattleRandom.Range(Ihit, 1.1f); //技能伤害
					dmg *= BattleRandom.Range(Ihit, 1.1f);
                }
            }
            dmg = DoBuff(node, dmg, sci, iscrit);
            // 显示
            EmHitState hs = iscrit ? EmHitState.Crit : EmHitState.Hit;
            Color color = iscrit ? CritColor : HpDownColor;
            // The clamp comes after the buffs because DoBuff can also lower damage, and a landed
            // hit must deal at least 1.
            dmg = Mathf.Clamp(dmg, 1, Int32.MaxValue);
            int value = (int)dmg;
            string text = (-value).ToString();
            if (iscrit)
            {
                text = LocalizationManager.GetCommonWord("BattleHitCrit") + text;
            }
            hitInfo = new HitInfo(-value, text, hs, color);
        }
        else
        {
            string text = LocalizationManager.GetCommonWord("BattleHitDodge");
            // On a miss the damage stays 0 and is clamped to 1. The NoHit state keeps DealHpChange
            // from applying it.
            dmg = Mathf.Clamp(dmg, 1, Int32.MaxValue);
            hitInfo = new HitInfo((int)dmg, text, EmHitState.NoHit, DgeColor);
        }

        if (sci != null && sci.SuckBlood > 0f)
        {
			HurtAction sucker = node.GetComponentInChildren<HurtAction>();
            // Lifesteal uses the damage before level scaling, and the miss value 1 on a miss. The
            // heal lands after the skill's PlayTime.
            int hp = (int)(dmg * sci.SuckBlood);
            StartCoroutine(SkillAddHp(sucker, hp, sci.PlayTime));
        }
        if (hitInfo.Value < 0)
        {
            if (!BattleField.Building.Contains(leftName) && !BattleField.Building.Contains(rightName))
            {
                bool flag = hitInfo.Value > 0;
                // Level gap scales damage by 1 + (attacker level - defender level) / 15, clamped
                // to 0.5..1.5. Attacker 20 against defender 5 gives 2, capped to 1.5, so -100
                // becomes -150. Buildings on either side skip this step.
                hitInfo.Value = (int)(hitInfo.Value * Mathf.Max(0.5f, Mathf.Min(1.5f, 1f + (node.OriData.Lv - this.m_node.OriData.Lv) / 15f)));
                if (hitInfo.Value == 0)
                {
                    int v = -1;
                    if (flag)
                    {
                        v = 1;
                    }
                    // A value truncated to 0 becomes -1.
                    hitInfo.Value = v;
                }
            }
        }
        // DoBuff's bonus attacks and rebound run before this point, so this node may already be
        // dead from them.
        if (m_node.Hp <= 0)
        {
            // 这一次受到伤害后已经死亡，这个条件是为了防止这样的bug： 这一次之上受到了致死伤害，但是因为血量不够扣，导致忽略了这一次的伤害
            return null;
        }
        if (this.m_node.Hp + hitInfo.Value <= 0)
        {
            // Kill only marks the result. DealHp below does the clamping to 0.
            hitInfo.Kill = true;
        }
        // 魂技即使没有伤害，也会返回HitInfo，其他情况severity和battlenode的数据无法对应，所以跳出
        if (nsd != null && skillCoe == 0)
        {
            // HP is not changed and no statistics are recorded in this case.
            return hitInfo;
        }
        // 扣血
        DealHpChange(hitInfo, showEff);

        AttSecurity(node, sci, hitInfo.Value, isHit, iscrit, randCrit);
        HurtSecurity(node, sci, hitInfo.Value, isHit, randHit);

        return hitInfo;
    }

    #region buff


    // 物抗无视
    private void BuffNoDef(BattleNode node, ref int def)
    {
        // Flat and percentage armour ignore from all attacker buffs are summed. Percentages use
        // the defender's base Def: Def 200 with 25% and a flat 30 drops by 80 to 120, and it never
        // goes below 0.
        if (node.BuffNoDefLst.Count > 0)
        {
            float p = 0;
            float f = 0;
            float temp = 0;
            foreach (BuffNoDef nodef in node.BuffNoDefLst)
            {
                if (nodef.IsPercentage)
                {
                    p += nodef.SubDef;
                }
                else
                {
                    f += nodef.SubDef;
                }
            }
            temp += m_node.Def * (p / 100.0f);
            temp += f;
            def -= (int)temp;
            if (def < 0)
            {
                def = 0;
            }
        }
    }


    /// <summary>
    /// 无视一定护甲伤害，减伤，吸血
    /// </summary>
    private float DoBuff(BattleNode node, float dmg, SkillConfigItem sci, bool isCri)
    {
        if (node == null || m_node == null)
        {
            return dmg;
        }
        float addDmg = 0;
        float subDmg = 0;
        float addblood = 0;
        // Each percentage bonus and reduction is taken from the same incoming damage, so they add
        // up instead of compounding.
        foreach (BuffAddDmg add in node.BuffAddDmgLst)
        {
            if (add.bPercentage)
            {
                addDmg += dmg * (add.addDmg * 0.01f);
            }
            else
            {
                addDmg += add.addDmg;
            }
        }
        foreach (BuffSubDmg Sub in m_node.BuffSubDmgLst)
        {
            if (Sub.bPercentage)
            {
                subDmg += dmg * (Sub.subDmg * 0.01f);
            }
            else
            {
                subDmg += Sub.subDmg;
            }
        }
        if (isCri)
        {
            foreach (BuffPlusCriDmg add in node.BuffPlusCriLst)
            {
                addDmg += dmg * (add.addCriDmg * 0.01f);
            }
        }
        if (sci != null)
        {
            foreach (BuffAddSkillDmg add in node.BuffAddSkillDmgLst)
            {
                addDmg += dmg * (add.addDmg * 0.01f);
            }
            foreach (BuffSubSkillDmg skill in m_node.BuffSubSkillDmgLst)
            {
                subDmg += dmg * (skill.subDmg * 0.01f);
            }
        }
        dmg = dmg + addDmg - subDmg;
        if (dmg <= 0)
        {
            // Reductions that exceed the damage leave 1, never 0 or less.
            dmg = 1;
        }
        if (node.BuffVampLst.Count > 0)
        {
            foreach (BuffVampire vamp in node.BuffVampLst)
            {
                if (vamp.bPercentage)
                {
                    addblood += dmg * (vamp.suckAmount * 0.01f);
                }
                else
                {
                    addblood += vamp.suckAmount;
                }
            }
            HurtAction hAction = node.GetComponentInChildren<HurtAction>();

            if (hAction != null)
            {
                // Lifesteal heals the attacker through AddHp, which turns a 0 amount into 1 and
                // skips a dead attacker.
                hAction.AddHp((int)addblood);
            }
        }

        // 仅仅是普通攻击
        if (sci == null && node.BuffAttackAddLst.Count > 0)
        {
            foreach (BuffAttckAdd add in node.BuffAttackAddLst)
            {
                // Extra attack buffs fire only on normal attacks, and they target this defender
                // before its own HP is changed.
                add.DoAttack(m_node);
            }
        }

        if (m_node.BuffReboundLst.Count > 0)
        {
            float rebound = 0;
            foreach (BuffRebound add in m_node.BuffReboundLst)
            {
                if (add.bPercentage)
                {
                    rebound += dmg * (add.reboundNum * 0.01f);
                }
                else
                {
                    rebound += add.reboundNum;
                }

            }
            // Thorns damage is capped at the defender's HpMax and applied to the attacker through
            // ChangeHp, so it shows as buff damage.
            if (rebound > m_node.HpMax)
            {
                rebound = (int)m_node.HpMax;
            }
            // 进行伤害
            rebound = -rebound;
            HurtAction hAction = node.GetComponentInChildren<HurtAction>();
            if (hAction != null)
            {
                hAction.ChangeHp((int)rebound);
            }
            string heroID = node.OriData.HeroID.ToString();
            if (node.IsEmploy)
            {
                heroID += "_em";
            }
            if (node.IsLeft)
            {
                if (node.OriData.HeroType == 0)
                {
                    CreateServerSecurityHurt(heroID, null, m_node, node, (int)Mathf.Abs(rebound), 100);
                }
            }
            else
            {
                if (node.OriData.HeroType == -1)
                {
                    CreateServerSecurityHurt(heroID, null, m_node, node, (int)Mathf.Abs(rebound), 100);
                }
            }
        }
        return dmg;
    }

    IEnumerator SkillAddHp(HurtAction hAction, int addHp, float waitTime)
    {
        // Heals the attacker after the delay.
        yield return new WaitForSeconds(waitTime);
        hAction.AddHp(addHp);
    }

    #endregion

    //播放飘字，特效
    private void PlayMsgAndEft(HitInfo hitinfo, bool showEff)
    {
        if (hitinfo.HitState == EmHitState.NoHit)
        {
            // A miss shows its text, such as the dodge word. Any other hit shows the numeric value
            // instead of Msg.
            PlayMsg(hitinfo.Msg, hitinfo.Color);
        }
        else
        {
            Color color = hitinfo.Color;
            if (showEff)
            {
                // Zero or negative values play the hurt effect. Positive ones play the heal effect
                // and switch to the heal colour, but only when showEff is true.
                if (hitinfo.Value <= 0)
                {
                    PlayHurtEft(); //播放受伤
                }
                else
                {
                    PlayHealEft(); //播放治疗 
                    color = HpUpColor;
                }
            }
            PlayMsg(hitinfo.Value.ToString(), color);
        }
    }

    //处理血量变化
    private void DealHpChange(HitInfo hitinfo, bool showEff)
    {
        // Text and effects play first, and HP is changed only for states other than NoHit.
        PlayMsgAndEft(hitinfo, showEff);
        if (hitinfo.HitState != EmHitState.NoHit)
        {
            DealHp(hitinfo.Value);
        }
    }

    //是否暴击
    private bool IsCrit(float crit, int dlv, ref float randNum, BattleNode battleNode)
    {
        // Crit chance is crit / (crit + defender level * 20 + 100) plus each buff's addCri
        // percent. Crit 100 against level 10 gives 100 / 400 = 0.25.
        randNum = BattleRandom.Range(0, 1f);
        float factor = crit / (crit + dlv * S2 + S3);
        foreach (BuffCriPro bcp in battleNode.BuffCriProLst)
        {
            factor += bcp.addCri * 0.01f;
        }
        return randNum < factor;
    }

    //是否命中，参数=>攻击方等级，攻击方命中率，防守方等级，防守方闪避率
    private static bool IsHit(int alv, float hit, int dlv, float dge, ref float randHit, BattleNode attNode, BattleNode hurtNode)
    {
        // 必中的技能
        if (hit < 0)
        {
            return true;
        }
        // Hit chance starts at 0.9 plus Hit / (Hit + defender level * 20 + 100). Dodge is Dge /
        // (Dge + attacker level * 20 + 100), and buffs add whole-number percentages to each.
        float cmp = Ihit + hit / (hit + dlv * S2 + S3);
        float pd = 0 + dge / (dge + alv * S2 + S3);
        foreach (BuffHitPro bhp in attNode.BuffHitProLst)
        {
            cmp += bhp.addHit * 0.01f;
        }
        foreach (BuffDodgePro bdp in hurtNode.BuffDodgeProLst)
        {
            pd += bdp.Dodge * 0.01f;
        }
        // The chance never falls below 0.15. With Hit 100, Dge 50 and both sides at level 10, that
        // is 0.9 + 0.25 - 0.143, about 1.007.
        float factor = Mathf.Max(Minhit, cmp - pd);
        randHit = BattleRandom.Range(0, 1f);
        return randHit < factor;
    }
}
