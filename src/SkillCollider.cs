/*
 * Turns collider contacts into team-aware hit messages for a skill. With a battle node, trigger
 * colliders hit through the inherited lasting check in OnTriggerStay, while solid colliders count
 * hits per collider name in OnCollisionEnter. OnHit sends HitEnemy for the opposing team and
 * HitTeamFriend for the own team. With an arena node, Update starts a repeating HitTrigger
 * broadcast once the effect is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillCollider : LastingEffect {
    private BattleNode bNode;
    private ArenaNode aNode;
    private bool isTrigger, activeATrigger;
    private Dictionary<string, int> HitObjs = new Dictionary<string, int>();
    void Start()
    {
        Collider cs = GetComponent <Collider>();
        isTrigger = cs.isTrigger;
    }
    public void SetShooterBattleNode(BattleNode node)
    {
        bNode = node;
    }
    public void SetShooterBattleNode(ArenaNode node)
    {
        aNode = node;
    }
    protected override void OnHit(GameObject go)
    {
        if (bNode != null)
        {
            if ((bNode.tag == "leftTeam" && go.tag == "rightTeam") || (bNode.tag == "rightTeam" && go.tag == "leftTeam"))
            {
                bNode.BroadcastMessage("HitEnemy", go, SendMessageOptions.DontRequireReceiver);
            }
            else if ((bNode.tag == "leftTeam" && go.tag == "leftTeam") || (bNode.tag == "rightTeam" && go.tag == "rightTeam"))
            {
                bNode.BroadcastMessage("HitTeamFriend",go,SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    private void OnTriggerStay(Collider c)
    {
        if (bNode && isTrigger)
        {
            LastingCheckHit(c.gameObject);
        }
    }
    protected override void Update()
    {
        base.Update();
        if (aNode != null)
        {
            if (!activeATrigger)
            {
                if (isTrigger&&isActive)
                {
                    // Started only once, guarded by activeATrigger. Each call spends one hitCount:
                    // with hitCount 3 there are three HitTrigger broadcasts, and the fourth call
                    // cancels the repeat.
                    InvokeRepeating("ArenaTriggerEnter", 0, fIntervalTime);
                    activeATrigger = true;
                }
            }
        }
    }

    void ArenaTriggerEnter()
    {
        if (hitCount > 0)
        {
            aNode.BroadcastMessage("HitTrigger", null, SendMessageOptions.DontRequireReceiver);
            --hitCount;
        }
        else
        {
            CancelInvoke("ArenaTriggerEnter");
        }
    }

    //碰撞触发
    void OnCollisionEnter(Collision c)
    {
        if (isTrigger)
        {
            return;
        }
        if (isActive)
        {
            string cName = c.collider.name;
            // Counts are keyed by collider name, so colliders that share a name share one count.
            // With hitCount 2, a name is hit on its first two contacts and ignored after that.
            if (HitObjs.ContainsKey(cName))
            {
                if (HitObjs[cName] < hitCount)
                {
                    HitObjs[cName] += 1;
                    OnHit(c.collider.gameObject);
                }
            }
            else
            {
                HitObjs.Add(cName, 1);
                OnHit(c.collider.gameObject);
            }
        }
    }
}
