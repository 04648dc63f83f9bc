/*
 * Drives a hero unit in battle: on top of the normal unit's attack-and-move logic it casts skills
 * taken from the node's configured skill list. OnInit files each skill by type as the anger-driven
 * big skill, a passive buff or the active small skill, applies halo and passive buffs, and sets up
 * the small skill's cooldown mode. Each OnUpdate measures elapsed time and asks SkillCheck for a
 * ready skill. If one is found and the node can act, it goes to DoSkill; otherwise the base unit
 * logic runs. HandSkill lets outside code fire the big skill directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AI/AINormalHero")]
public class AINormalHero : AINormalUnit
{
    /// <summary>
    /// Small-skill cooldown in seconds; -1 marks the random-chance mode, in which SkillCheck rolls
    /// against SkillProb instead of counting down.
    /// </summary>
    protected float m_skillcd;
    protected NodeSkillData m_bigSkill;
    protected NodeSkillData m_litSkill;
    /// <summary>
    /// Seconds left before the next chance roll in random mode; it starts at 0, so the first roll
    /// happens on the first check.
    /// </summary>
    protected float skillWaitTime;
    /// <summary>
    /// Every type "2" skill, applied as a passive or halo buff during OnInit.
    /// </summary>
    protected List<NodeSkillData> m_litSkill2 = new List<NodeSkillData>();
    /// <summary>
    /// Time.time at the last grounded OnUpdate, used to measure the elapsed time handed to
    /// SkillCheck.
    /// </summary>
    protected float m_time;
    
    public bool Skillable
    {
        // Anger of 100 or more is the same threshold SkillCheck uses for the big skill.
        get { return this.Node.Angry >= 100f; }
    }

    protected override void OnInit()
    {
        var skills = Node.OriData.Skills;
        foreach (var skillData in skills)
        {
            // Type "3" is the big skill and type "2" goes to the buff list; any other type becomes
            // the small skill, so when several exist the last one is kept.
            if (skillData.SkillType == "3")
            {
                m_bigSkill = skillData;
            }
            else if (skillData.SkillType == "2")
            {
                m_litSkill2.Add(skillData);
            }
            else
            {
                m_litSkill = skillData;
            }
        }

        // Halo buffs are applied first, and their message count is passed on so passive buff
        // messages appear after them.
        int count = AddBuffByHalos(Node.IsLeft);
        var eManager = AppRoot.GetInstance<EffectManager>();
        BattleField bf = (BattleField)Node.Battle;
        AddBuff(bf, m_litSkill, count, eManager);
        foreach (NodeSkillData nodeSkillData in m_litSkill2)
		{
            AddBuff (bf, nodeSkillData, count, eManager);
		}
        bf.CheckFateAndAttach(Node, count);
        bf.CheckRoleFateAndAttach(Node);
        bf.CheckWarcraft(Node);
        bf.CheckWingBuff(Node);
        bf.CheckGemBuff(Node);
        bf.CheckFateAndAttach(Node);
		// A CD of -1 selects random-chance mode; any other value starts at 0, so a fixed-interval
		// small skill is ready on the first check.
		if (m_litSkill!=null)
		{
	        if (-1 == m_litSkill.CD)
	        {
	            m_skillcd = -1;
	        }
	        else
	        {
	            m_skillcd = 0;
	        }
		}
        // Starting the clock here keeps the first elapsed time from covering all time since
        // launch.
        m_time = Time.time;
    }

    protected void AddBuff(BattleField bf, NodeSkillData skill, int count, EffectManager eManager)
    {
        // Buildings take no passive buffs.
        if (BattleField.Building.Contains(Node.name))
        {
            return;
        }
        // Only passive skills of type "2" are applied here.
        if (skill == null || skill.SkillType != "2")
        {
            return;
        }
        
        if (skill != null)
        {
            var curskill = ConfigManager.GetConfig<BuffConfigItem>(skill.BufferID.ToString());
            string showText = string.Empty;
            // A halo buff goes on this node with a floating message and then onto each other node
            // sharing its tag; a non-halo buff goes only onto this node.
            if (curskill.IsHalo)
            {

                bf.AddHalo(Node.gameObject, skill, this.Node.IsLeft);
                showText = bf.GetShowText(curskill);
                int convertValue = eManager.BuffAdd((int) skill.Level, (int) skill.BufferID, Node, true);
                HurtAction bHurtAction = Node.gameObject.GetComponent<HurtAction>();

                // The message is the config text followed by the value BuffAdd returned and an
                // arrow, e.g. text "X" with value 15 and Percentage set gives "X15%↑".
                showText = showText + convertValue;
                if (curskill.Percentage)
                {
                    showText += "%↑";
                }
                else
                {
                    showText += "↑";
                }
                // This node's message is delayed 0.5 s per earlier message so the messages don't
                // overlap. count is a copy, so the increment below never reaches OnInit, which
                // passes the same count to every call.
                StartCoroutine(bHurtAction.PlayHaloMsg(showText, new Color(0, 1, 0), count * 0.5f));
                count++;
                // Nodes sharing this node's tag are its own team. Buildings and this node, matched
                // by name, are skipped, and the rest show the message at once.
                GameObject[] gbs = GameObject.FindGameObjectsWithTag(Node.tag);
                BattleNode friend = null;
                foreach (var item in gbs)
                {
                    if (!BattleField.Building.Contains(item.name) && item.name != Node.name)
                    {
                        bHurtAction = item.GetComponent<HurtAction>();
                        if (bHurtAction)
                        {
                            StartCoroutine(bHurtAction.PlayHaloMsg(showText, new Color(0, 1, 0), 0));
                            friend = item.GetComponent<BattleNode>();
                            eManager.BuffAdd((int) skill.Level, (int) skill.BufferID, friend, false);
                        }
                    }
                }
            }
            else
            {
                eManager.BuffAdd((int) skill.Level, (int) skill.BufferID, Node, true);
            }
        }
    }

    protected override void OnUpdate()
    {
        // Skills are only considered while the node is at most 1 unit high.
        if (transform.position.y <= 1f)
        {
            // m_time only moves here, so the elapsed time also covers frames where OnUpdate was
            // skipped, such as while an attack was playing, and cooldowns keep running meanwhile.
            var skillTime = Time.time - m_time;
            m_time = Time.time;

            // A skill may start only when no other skill is running in the battle and the node is
            // attacking or idle.
            if (!base.Battle.IsSkilling && (this.CurState is AttackAction || this.CurState is NoneAction))
            {
                List<BattleNode> skilltars;
                var skill = SkillCheck(out skilltars,skillTime);

                if (skill != null)
                {
                    // A ready skill blocked by a move or attack lock also skips the base logic, so
                    // the node does nothing this frame.
                    if(Node.CantMove > 0 || Node.CantAtt > 0)
                    {
                        return;
                    }

                    DoSkill(skill, skilltars);
                    return;
                }
            }
        }

        base.OnUpdate();
    }

    protected void DoSkill(NodeSkillData skill, List<BattleNode> skilltars)
    {
        // Restarting the attack timer makes the next normal attack wait a full interval after the
        // skill.
        _attackTime = 0f;
        var skillState = Node.SetState<SkillAction>();

        skillState.PlayAni(skill, skilltars);

        // The big skill spends all anger. Other skills restart their cooldown; a random-mode skill
        // with CD -1 stays in random mode because m_skillcd becomes -1 again.
        if (skill.SkillType == "3")
        {
            Node.Angry = 0;
        }
        else
        {
            m_skillcd = (float)skill.CD;
        }

        Battle.OnPlaySkill(Node, skill);
    }

    /// <summary>
    /// 发动技能
    /// </summary>
    public void HandSkill()
    {
        // Unlike SkillCheck, this makes no anger or AutoSkill check, and targets are gathered
        // before the lock check.
        List<BattleNode> tars = this.SkillTargetCheck(this.m_bigSkill);
        if (Node.CantMove > 0 || Node.CantAtt > 0)
        {
            return;
        }

        this.DoSkill(this.m_bigSkill, tars);
    }

    /// <summary>
    /// Returns the skill to cast with its targets, or null with null targets; time is the seconds
    /// since the previous check.
    /// </summary>
    public NodeSkillData SkillCheck(out List<BattleNode> targets, float time)
    {
        // The big skill takes priority. Right-team nodes and nodes with AutoSkill cast it on their
        // own; others wait for HandSkill.
        if (this.m_bigSkill != null && this.Node.Angry >= 100f)
        {
            if (Node.tag == "rightTeam" || this.Node.OriData.AutoSkill)
            {
                targets = SkillTargetCheck(m_bigSkill);
                return this.m_bigSkill;
            }
        }

        if (this.m_litSkill != null && this.m_litSkill.SkillType != "2")
        {
            if (this.m_skillcd == -1f)
            {
                //随机几率判断
                skillWaitTime -= time;
                if (skillWaitTime <= 0)
                {
                    // Each roll is a SkillProb percent chance, e.g. SkillProb 30 casts on about 30
                    // of 100 rolls. A failed roll leaves skillWaitTime at or below 0, so the next
                    // check rolls again; a successful roll with no targets casts nothing.
                    int ranValue = UnityEngine.Random.Range(0, 100);
                    if (ranValue < (this.m_litSkill.SkillProb))
                    {
                        //发动技能
                        targets = this.SkillTargetCheck(this.m_litSkill);
                        if (targets.Count > 0)
                        {
                            skillWaitTime = 1f;
                            return this.m_litSkill;
                        }
                    }
                }
            }
            else
            {
                
                //固定間隔判断
                if (this.m_skillcd <= 0f)
                {
                    // In fixed mode the skill is returned as soon as the cooldown reaches 0, even
                    // with no targets.
                    targets = this.SkillTargetCheck(this.m_litSkill);
                    return this.m_litSkill;
                }
                else
                {
                    // Counting down and casting never happen in the same call, e.g. 0.3 s left
                    // with 0.5 s elapsed clamps to 0 and casts on the next check.
                    this.m_skillcd -= time;
                    if (this.m_skillcd < 0f)
                    {
                        this.m_skillcd = 0f;
                    }
                }
            }
        }
		targets = null;
        return null;
    }
    
    protected List<BattleNode> SkillTargetCheck(NodeSkillData skillData)
    {
        // AtkAreaY is the row-span code and AtkAreaX the reach passed to GetEnemyTargets, together
        // with the skill's own search type.
        var arex = skillData.AtkAreaX;
        var areay = skillData.AtkAreaY;

        var tars = this.GetEnemyTargets((int)areay, arex, this.Node.Row, skillData.SeachType);
       
        return tars;
    }

}
