/*
 * Plays a unit's skill and applies its effects. PlayAni starts WaitPlayAni, which loads the config
 * and runs the big skill path for SkillType "3" or the small path against the first target. The
 * small path spawns visuals by SubSkillType, adds self or side buffs, waits out the Skill11
 * animation and may count the cast. The big path freezes time, pauses both teams, moves objects to
 * layer 22 and may play a close-up and special camera; after SpSkill11 it applies self damage,
 * buffs and the count, and OnAniEnd undoes the setup. HitEnemy and HitTeamFriend handle single
 * hits.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using LinKingLib;
using UnityEngine;

[AddComponentMenu("SGZ/Battle/SkillAction/SkillAction")]
public class SkillAction : BattleNodeAction
{
    const float Playcd = 1f;

    /// <summary>
    /// Config and data of the skill now playing; WaitPlayAni sets them first, and every later step,
    /// the hit handlers included, reads them.
    /// </summary>
    SkillConfigItem m_skillcfg;
    NodeSkillData m_skillData;
    /// <summary>
    /// Fetched from the node the first time either skill path runs, then reused.
    /// </summary>
    AvatarCreator m_ac;
    /// <summary>
    /// Every node struck by an enemy-targeting hit, each added only once.
    /// </summary>
    readonly List<BattleNode> m_tars = new List<BattleNode>();

    /// <summary>
    /// Set while the small or big skill runs; IsPlaying reports either one, and OnAniEnd clears
    /// both.
    /// </summary>
    bool m_litskilling, m_bigskilling;

    /// <summary>
    /// Returns at once because the skill runs in a coroutine; the end of the skill shows only
    /// through IsPlaying.
    /// </summary>
    public void PlayAni(NodeSkillData skillData, List<BattleNode> nodes)
    {
        StartCoroutine(WaitPlayAni(skillData, nodes));
    }

    public override bool IsPlaying
    {
        get { return m_litskilling || m_bigskilling; }
    }

    /// <summary>
    /// Big skills run even with no target and receive null; any other skill needs at least one node
    /// and uses only the first, and that branch reads nodes.Count directly, so nodes must not be
    /// null there.
    /// </summary>
    IEnumerator WaitPlayAni(NodeSkillData skillData, List<BattleNode> nodes)
    {
        Node.transform.rotation = Quaternion.identity;

        m_skillData = skillData;
        string id = m_skillData.CfgID;
        // Kept in a field so the hit handlers later read the same config.
        m_skillcfg = ConfigManager.GetConfig<SkillConfigItem>(id);

        if (m_skillcfg.SkillType == "3")
        {
            yield return StartCoroutine(nodes == null || nodes.Count == 0 ? PlayBigSkill(null) : PlayBigSkill(nodes[0]));
        }
        else if (nodes.Count > 0)
        {
            yield return StartCoroutine(PlaySmallSkill(nodes[0]));
        }
    }

    /// <summary>
    /// Sets the layer of every transform under this object's parent, the parent included, except
    /// those named "bloodgo", which keep theirs.
    /// </summary>
    void SetNodeLayer(int layID)
    {
        Transform[] nodeObjEffects = gameObject.transform.parent.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform item in nodeObjEffects)
        {
            if (item.name == "bloodgo")
            {
                continue;
            }
            item.gameObject.layer = layID;
        }
    }

    /// <summary>
    /// Shows the skill close-up UI with the hero's model and the skill resource, then waits until
    /// it has played; with no sound config the clip name passed is "test".
    /// </summary>
    IEnumerator PlayStartAnim(EffectManager eManger, ModelConfigItem mci, SkillListConfigItem slci, SoundConfigItem sci)
    {
        eManger.CamSkillUI.gameObject.SetActive(true);

        string mname = mci.DefaultModel;
        // For HeroID 4999000 the model name comes from the player's sex instead of the model
        // config.
        if (Node.OriData.HeroID == 4999000)
        {
            mname = PlayerData.GetPlayerModel(PlayerData.Sex, 0);
        }
        eManger.CamSkillUI.SetData(mname, slci.ResName);
        yield return StartCoroutine(eManger.CamSkillUI.Play(sci == null ? "test" : sci.SpSkill));
    }

    /// <summary>
    /// Moves the scene object "EffCamObj" onto the attach point, copies the pose of the attach
    /// point's "Camera" child onto its own "Camera" child, then loads the clip Anim/&lt;ResName&gt;
    /// and plays it; nothing happens when no such object exists.
    /// </summary>
    void PlaySpecialSkillCam(Transform attachTrans, SkillListConfigItem slci, GameObject obj, bool isLeft)
    {
        GameObject effCamObj = GameObject.Find("EffCamObj");
        if (effCamObj)
        {
            EffectCamera3D cam = effCamObj.GetComponent<EffectCamera3D>();
            cam.isShowSkill = false;
            effCamObj.transform.position = attachTrans.transform.position;
            effCamObj.transform.rotation = attachTrans.transform.rotation;
            Transform attahcTransCam = attachTrans.transform.Find("Camera");
            Transform effCamObjTrans = effCamObj.transform.Find("Camera");
            effCamObjTrans.localPosition = attahcTransCam.localPosition;
            effCamObjTrans.localRotation = attahcTransCam.localRotation;
            AnimationClip clip = Resources.Load("Anim/" + slci.ResName) as AnimationClip;
            effCamObj.GetComponent<Animation>().AddClip(clip, slci.ResName);
            effCamObj.GetComponent<Animation>().Play(slci.ResName);
            EffectCamera3D effCam = effCamObj.GetComponent<EffectCamera3D>();
            effCam.baseObj = transform.root.gameObject;
            effCam.childObj = attachTrans.gameObject;
            effCam.effectObj = obj;
            // On the right side the hero's root is mirrored on X and the effect's root on Z.
            if (isLeft == false)
            {
                effCam.childObj.transform.root.localScale = new Vector3(-1, 1, 1);
                effCam.effectObj.transform.root.localScale = new Vector3(1, 1, -1);
            }
        }
    }

    void AddSkillServerSecurity()
    {
    }

    /// <summary>
    /// Picks the combat record of this node's side, keyed by its HeroID as text; a hero missing
    /// from that dictionary is not counted. A big cast also writes 100 into the min and max energy
    /// fields and adds 100 to both cost totals and 1 to the energy count, so two big casts raise
    /// EnergyCostTotal1 by 200 and EnergyCountTotal1 by 2 while min and max stay 100.
    /// </summary>
    void AddSkillSecurityCount(bool isBig)
    {
        Dictionary<string, CombatData> temp;
        if (Node.IsLeft)
        {
            temp = AppRoot.GetInstance<GameBattleSecurity>().LeftCombatDatas;
        }
        else
        {
            temp = AppRoot.GetInstance<GameBattleSecurity>().RightCombatDatas;
        }

        SkillCombatData curData = null;
        string nodeId = Node.OriData.HeroID.ToString();
        if (temp.ContainsKey(nodeId))
        {
            if (isBig)
            {
                curData = temp[nodeId].BigSkillData;
                temp[nodeId].EnergyCostMax1 = 100;
                temp[nodeId].EnergyCostMin1 = 100;
                temp[nodeId].EnergyCostTotal1 += 100;
                temp[nodeId].EnergyCountTotal1 += 1;
                temp[nodeId].EnergyCostTotal += 100;
            }
            else
            {
                curData = temp[nodeId].SmallSkillData;
            }

        }

        if (curData != null)
        {
            curData.SkillCount++;
        }
    }

    IEnumerator PlaySmallSkill(BattleNode bn)
    {
        // Saves the node's anger, as an int, at the moment the cast starts.
        Node.SSkillSecurityAngry = (int)Node.Angry;
        EffectManager eManger = AppRoot.GetInstance<EffectManager>();
        if (m_skillcfg.IsRotation)
        {
            Node.transform.GetComponentInChildren<Animation>().transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        m_litskilling = true;
        SkillListConfigItem slci = ConfigManager.GetConfig<SkillListConfigItem>(m_skillcfg.PlaySkillId);

        if (m_ac == null)
        {
            m_ac = Node.GetComponent<AvatarCreator>();
        }

        Transform attachTrans = m_ac.Model.transform;
        // The side comes from the root object's tag; any tag other than "leftTeam" counts as the
        // right side.
        bool isLeft = "leftTeam" == transform.root.tag;
        // Sub type "1" starts chain lightning and "2" a chain weapon, each after a short delay;
        // any other sub type creates the prefab Skill/<ResName> at the model root, turned 180
        // degrees for the right side, and hands it to its Skill3D component if it has one.
        if (slci != null)
        {
            //如果是连锁闪电的绘制
            if (m_skillcfg.SubSkillType == "1")
            {
                StartCoroutine(this.CreateChainLight(slci, bn));
            }
            else if (m_skillcfg.SubSkillType == "2")
            {
                StartCoroutine(this.CreateChainWeapon(slci, bn));
            }
            else
            {
                GameObject pref = Resources.Load("Skill/" + slci.ResName) as GameObject;
                if (pref)
                {
                    GameObject obj = GameObject.Instantiate(pref) as GameObject;
                    Vector3 temp1 = attachTrans.root.localPosition;
                    obj.transform.position = temp1;
                    obj.transform.eulerAngles = attachTrans.eulerAngles;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    if (isLeft == false)
                    {
                        obj.transform.eulerAngles += new Vector3(0, 180, 0);
                    }
                    Skill3D skill3D = obj.GetComponent<Skill3D>();
                    if (skill3D)
                    {
                        skill3D.SetSkillData(Node, !isLeft);
                        skill3D.SetBanding(m_skillcfg.isBinding, Node.gameObject);
                    }
                }
            }

        }

        // Sub type "3" plays a curve effect from this node to the target; other sub types play a
        // point effect only when EffID is positive. Both need a target.
        if (m_skillcfg.SubSkillType == "3")
        {
            if (bn)
            {
                StartCoroutine(eManger.PlayCurveEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, 0.5f, Node, bn.gameObject));
            }
        }
        else if (m_skillcfg.EffID > 0 && bn)
        {
            StartCoroutine(eManger.PlayPointEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, Node, bn.gameObject));
        }

        var bt = (BattleField)Node.Battle;

        // Sub type "5" adds the skill's three buffs to this node only; "6" adds them to every node
        // on the same side. The level comes from the node's own skill entry with the matching
        // config id, and if several match, the last one wins.
        if (m_skillcfg.SubSkillType == "6" || m_skillcfg.SubSkillType == "5")
        {
            NodeSkillData skd = null;
            if (Node.OriData.Skills != null)
            {
                foreach (var data in Node.OriData.Skills)
                {
                    if (m_skillcfg.ID == data.CfgID)
                    {
                        skd = data;
                    }
                }
            }
            EffectManager emanger = AppRoot.GetInstance<EffectManager>();
            if (m_skillcfg.SubSkillType == "5")
            {
                emanger.BuffAdd(skd.Level, m_skillcfg.BufferID, Node);
                emanger.BuffAdd(skd.Level, m_skillcfg.BufferID2, Node);
                emanger.BuffAdd(skd.Level, m_skillcfg.BufferID3, Node);
            }
            else
            {
                foreach (var node in bt.Nodes)
                {
                    if (node.IsLeft == isLeft)
                    {
                        emanger.BuffAdd(skd.Level, m_skillcfg.BufferID, node);
                        emanger.BuffAdd(skd.Level, m_skillcfg.BufferID2, node);
                        emanger.BuffAdd(skd.Level, m_skillcfg.BufferID3, node);
                    }
                }
            }
        }

        // Waits for the length that PlayAni returns for Skill11, in scaled time, before clearing
        // the small-skill flag.
        float time = m_ac.PlayAni(EmAnimation.Skill11);
        yield return new WaitForSeconds(time);
        m_litskilling = false;

        // Small casts are counted only for nodes of HeroType 0.
        if (Node.OriData.HeroType == 0)
        {
            AddSkillSecurityCount(false);
            AddSkillServerSecurity();
        }
    }

    /// <summary>
    /// Runs the big skill. Each of its three endings calls OnAniEnd, which restores the time scale,
    /// the pause state, HurtAction, the layer, the UI and the flags changed here.
    /// </summary>
    IEnumerator PlayBigSkill(BattleNode bn)
    {
        Node.BSkillSecurityAngry = (int)Node.Angry;
        EffectManager eManger = AppRoot.GetInstance<EffectManager>();
        Transform roleModelObj = Node.transform.GetComponentInChildren<Animation>().transform;
        if (m_skillcfg.IsRotation)
        {
            roleModelObj.localEulerAngles = new Vector3(0, 90, 0);
        }

        Battle.IsSkilling = true;

        // Time.timeScale stays 0 from here until the optional close-up has finished, and
        // WaitForSeconds counts scaled time, so no scaled wait may be placed in that window.
        m_bigskilling = true;
        //暂停所有单位
        Time.timeScale = 0;
        HurtAction ha = Node.GetComponent<HurtAction>();
        // The caster's own HurtAction is off for the whole skill; OnAniEnd turns it back on.
        ha.enabled = false;

        // Layer 22 is set on the parent's subtree here and reset to 0 in OnAniEnd.
        int bigskillLayer = 22;

        SetNodeLayer(bigskillLayer);

        ModelConfigItem mci = ConfigManager.GetConfig<ModelConfigItem>(Node.OriData.CfgID);
        SkillListConfigItem slci = ConfigManager.GetConfig<SkillListConfigItem>(m_skillcfg.PlaySkillId);
        SoundConfigItem sci = Node.OriData.Sound;
        // The sound is created whenever the unit has a sound config, even when the close-up is
        // switched off.
        if (sci != null)
        {
            eManger.CamSkillUI.CreateSound(sci.SpSkill);
        }
        // The close-up plays only when the player has it switched on and a skill list entry
        // exists.
        if (PlayerData.IsActiveBigSkillCam && slci != null)
        {
            yield return StartCoroutine(PlayStartAnim(eManger, mci, slci, sci));
        }
        //技能设置
        eManger.SetNodePasue(true, "leftTeam", Node.gameObject);
        eManger.SetNodePasue(true, "rightTeam", Node.gameObject);

        Time.timeScale = 1f;

        if (m_ac == null)
        {
            m_ac = Node.GetComponent<AvatarCreator>();
        }

        // The effect, self damage, buffs and count below run only when the model has a
        // "Camera" child; the cleanup runs either way.
        string skillResName = m_ac.Model.gameObject.name + "/Camera";

        Transform camTran = transform.parent.Find(skillResName);
        if (camTran != null)
        {
            Transform attachTrans = m_ac.Model.transform;
            //创建特效
            GameObject pref = slci == null ? null : Resources.Load("Skill/" + slci.ResName) as GameObject;
            // Without a prefab the skill ends at once through OnAniEnd, skipping self damage,
            // buffs and the count.
            if (pref == null)
            {
                OnAniEnd();
                yield break;
            }
            GameObject obj = GameObject.Instantiate(pref) as GameObject;
            bool isLeft = "leftTeam" == transform.root.tag;
            Vector3 temp = attachTrans.root.localPosition;
            obj.transform.position = temp;
            obj.transform.eulerAngles = attachTrans.eulerAngles;
            obj.transform.localScale = new Vector3(1, 1, 1);
            if (isLeft == false)
            {
                obj.transform.eulerAngles += new Vector3(0, 180, 0);
                attachTrans.localRotation = new Quaternion(0, 1, 0, 1);
            }

            var bt = (BattleField)Node.Battle;
            Skill3D skill3D = obj.GetComponent<Skill3D>();
            if (skill3D)
            {
                skill3D.SetSkillData(Node, !isLeft);
                skill3D.SetBanding(m_skillcfg.isBinding, Node.gameObject);
            }

            // With the camera switched off the game runs at 1.5 times speed until OnAniEnd resets
            // it, so a 3 second SpSkill11 wait passes in 2 real seconds.
            if (PlayerData.IsActiveBigSkillCam)
            {
                PlaySpecialSkillCam(attachTrans, slci, obj, isLeft);
            }
            else
            {
                Time.timeScale = 1.5f;
            }

            // Sub type "3" fires three curve effects at the target, with 0.5, 1 and 1.5 as the
            // third argument; "4" plays a suck-line effect that needs no target; any other sub
            // type plays a point effect when EffID is positive and a target exists.
            if (m_skillcfg.SubSkillType == "3")
            {
                if (bn)
                {
                    StartCoroutine(eManger.PlayCurveEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, 0.5f, Node, bn.gameObject));
                    StartCoroutine(eManger.PlayCurveEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, 1f, Node, bn.gameObject));
                    StartCoroutine(eManger.PlayCurveEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, 1.5f, Node, bn.gameObject));
                }
            }
            else if (m_skillcfg.SubSkillType == "4")
            {
                StartCoroutine(eManger.PlaySuckLineEff(isLeft, m_skillcfg.EffID.ToString(), Node, m_skillcfg, 1.5f));
            }
            else if (m_skillcfg.EffID > 0 && bn)
            {
                StartCoroutine(eManger.PlayPointEff(m_skillcfg.EffID.ToString(), m_skillcfg.PlayTime, Node, bn.gameObject, m_skillcfg.isBinding));
            }

            // The battle UI stays hidden until OnAniEnd shows it again.
            bt.UI.HideUI();
            float time = m_ac.PlayAni(EmAnimation.SpSkill11);

            yield return new WaitForSeconds(time);

            // The amount passed is the negative of Hp times HurtSelf, cast to int, which truncates
            // toward zero.
            if (m_skillcfg.HurtSelf > 0)
            {
                var hurtScrpit = Node.GetComponent<HurtAction>();
                float tempValue = -Node.Hp * m_skillcfg.HurtSelf;
                hurtScrpit.HurtSelf((int)tempValue);
            }

            // Same self or side buff rule as in the small skill, applied here after the animation.
            if (m_skillcfg.SubSkillType == "6" || m_skillcfg.SubSkillType == "5")
            {
                NodeSkillData skd = null;
                if (Node.OriData.Skills != null)
                {
                    foreach (var data in Node.OriData.Skills)
                    {
                        if (m_skillcfg.ID == data.CfgID)
                        {
                            skd = data;
                        }
                    }
                }
                EffectManager emanger = AppRoot.GetInstance<EffectManager>();
                if (m_skillcfg.SubSkillType == "5")
                {
                    emanger.BuffAdd(skd.Level, m_skillcfg.BufferID, Node);
                    emanger.BuffAdd(skd.Level, m_skillcfg.BufferID2, Node);
                    emanger.BuffAdd(skd.Level, m_skillcfg.BufferID3, Node);
                }
                else
                {
                    foreach (var node in bt.Nodes)
                    {
                        if (node.IsLeft == isLeft)
                        {
                            emanger.BuffAdd(skd.Level, m_skillcfg.BufferID, node);
                            emanger.BuffAdd(skd.Level, m_skillcfg.BufferID2, node);
                            emanger.BuffAdd(skd.Level, m_skillcfg.BufferID3, node);
                        }
                    }
                }
            }

            // Big casts are counted for every hero type, unlike small casts.
            AddSkillSecurityCount(true);

            OnAniEnd();
        }
        else
        {
            OnAniEnd();
        }
    }

    /// <summary>
    /// Acts only for the Enemy and EnemyHp search types and only on objects with a HurtAction: it
    /// plays the hit effect, adds the node to m_tars, then hits the node while its Hp is above
    /// zero.
    /// </summary>
    internal void HitEnemy(GameObject obj)
    {
        SeachType tp = (SeachType)m_skillcfg.SeachType;

        if (m_skillcfg != null)
        {
            if (tp == SeachType.Enemy || tp == SeachType.EnemyHp)
            {
                if (obj == null)
                {
                    return;
                }
                var ha = obj.GetComponent<HurtAction>();
                if (ha == null)
                {
                    return;
                }

                EffectManager emanger = AppRoot.GetInstance<EffectManager>();
                StartCoroutine(emanger.CreateEffectRes(m_skillcfg.ID, EffectPlayType.Hit, transform.root.gameObject, obj));
                var bn = obj.GetComponent<BattleNode>();

                if (!m_tars.Contains(bn))
                {
                    m_tars.Add(bn);
                }

                if (ha != null && bn != null && bn.Hp > 0)
                {
                    // The damage value goes to the target's AddDefAngry, and a kill gives the
                    // caster anger flagged by whether the victim is HeroType 0. Non-zero damage
                    // adds the three buffs to the target, at the level of the caster's matching
                    // skill entry, except for sub types "5" and "6", which buffed their own side
                    // when the skill was cast.
                    var info = ha.BeAttatk(Node, m_skillcfg);
                    if (info != null)
                    {
                        bn.AddDefAngry(info.Value);
                        if (info.Kill)
                        {
                            Node.AddDeadAngry(bn.OriData.HeroType == 0);
                        }
                        if (info.Value != 0)
                        {
                            NodeSkillData skd = null;
                            if (Node.OriData.Skills != null)
                            {
                                foreach (var data in Node.OriData.Skills)
                                {
                                    if (m_skillcfg.ID == data.CfgID)
                                    {
                                        skd = data;
                                    }
                                }
                            }

                            if (m_skillcfg.SubSkillType != "6" && m_skillcfg.SubSkillType != "5")
                            {
                                EffectManager em = AppRoot.GetInstance<EffectManager>();
                                em.BuffAdd(skd.Level, m_skillcfg.BufferID, bn);
                                em.BuffAdd(skd.Level, m_skillcfg.BufferID2, bn);
                                em.BuffAdd(skd.Level, m_skillcfg.BufferID3, bn);
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For the Owner and FriendHp search types, adds the skill's three buffs to the object's node
    /// at the level of the caster's matching skill entry; other search types do nothing.
    /// </summary>
    internal void HitTeamFriend(GameObject obj)
    {
        SeachType tp = (SeachType)m_skillcfg.SeachType;

        if (m_skillcfg != null)
        {
            if (tp == SeachType.Owner || tp == SeachType.FriendHp)
            {
                var bn = obj.GetComponent<BattleNode>();
                NodeSkillData skd = null;
                if (Node.OriData.Skills != null)
                {
                    foreach (var data in Node.OriData.Skills)
                    {
                        if (m_skillcfg.ID == data.CfgID)
                        {
                            skd = data;
                        }
                    }
                }

                EffectManager em = AppRoot.GetInstance<EffectManager>();
                em.BuffAdd(skd.Level, m_skillcfg.BufferID, bn);
                em.BuffAdd(skd.Level, m_skillcfg.BufferID2, bn);
                em.BuffAdd(skd.Level, m_skillcfg.BufferID3, bn);
            }
        }
    }

    /// <summary>
    /// After this every object under the parent except "bloodgo" ends on layer 0, whatever layer it
    /// had before the skill.
    /// </summary>
    void OnAniEnd()
    {
        Battle.UI.ShowUI();
        EffectManager eManger = AppRoot.GetInstance<EffectManager>();
        eManger.SetNodePasue(false, "leftTeam", Node.gameObject);
        eManger.SetNodePasue(false, "rightTeam", Node.gameObject);

        var ha = Node.GetComponent<HurtAction>();
        ha.enabled = true;
        SetNodeLayer(0);

        m_bigskilling = false;
        m_litskilling = false;
        Battle.IsSkilling = false;
        //恢复正常时间流
        Time.timeScale = 1f;

    }

    /// <summary>
    /// A deactivation during a big skill runs OnAniEnd, so the battle isn't left paused or on a
    /// changed time scale; the time scale is reset to 1 in every case.
    /// </summary>
    public override void OnDective()
    {
        if (m_bigskilling)
        {
            OnAniEnd();
        }

        Time.timeScale = 1f;
    }

    /// <summary>
    /// After 0.5 seconds of scaled time, creates a new object with a ChainWeapon that uses the
    /// prefab Skill/zhurongwuqi, binds it from this object to the target and calls Link(0).
    /// </summary>
    IEnumerator CreateChainWeapon(SkillListConfigItem slci, BattleNode bn)
    {
        yield return new WaitForSeconds(0.5f);
        GameObject obj = new GameObject();
        obj.name = "ChainWeapon";


        ChainWeapon cl = obj.AddComponent<ChainWeapon>();
        bool isLeft = "leftTeam" == transform.root.tag;
        cl.Weapon = Resources.Load("Skill/zhurongwuqi") as GameObject;
        cl.SetBattleNode(this.gameObject, Node, bn, isLeft);
        cl.Link(0);

    }

    /// <summary>
    /// After 0.4 seconds, creates a ChainLightning that uses the skill's prefab and is anchored at
    /// the left-hand bone, found by its full Bip001 path under the parent; a model without exactly
    /// that bone path makes the lookup fail.
    /// </summary>
    IEnumerator CreateChainLight(SkillListConfigItem slci, BattleNode bn)
    {
        yield return new WaitForSeconds(0.4f);
        GameObject obj = new GameObject();
        obj.name = "ChainLightEff";

        ChainLightning cl = obj.AddComponent<ChainLightning>();
        bool isLeft = "leftTeam" == transform.root.tag;
        cl.Light = Resources.Load("Skill/" + slci.ResName) as GameObject;
        Transform lHand = transform.parent.Find(m_ac.Model.gameObject.name + "/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
        cl.SetBattleNode(lHand.gameObject, Node, bn, isLeft);
        cl.Link(0);
    }
}
