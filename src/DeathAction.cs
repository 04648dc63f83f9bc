/*
 * Death state. Activation starts PlayDead, which waits Delay seconds and then disables the node's
 * collider. It also sleeps the rigidbody and disables every other BattleNodeAction. It can play
 * the death animation to its end, then spawns DeadEft under the battle's effect layer. Last, it
 * counts the death in the side's combat records, removes the node's halo and removes the node.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("SGZ/Battle/DeathAction/DeathAction")]
public class DeathAction : BattleNodeAction
{
    public float Delay;
    public GameObject DeadEft;
    public virtual bool NeedAni
    {
        get
        {
            return true;
        }
    }

    bool m_dead;
    IEnumerator PlayDead()
    {
        // The flag makes repeated activations run the sequence only once.
        if( m_dead ){
            yield break;
        }
        m_dead = true;
        yield return new WaitForSeconds(Delay);
        //死亡时处理
        Collider cd=Node.GetComponent<Collider>();
        if(cd!=null){
            cd.enabled = false;
        }
        Rigidbody rig = Node.GetComponent<Rigidbody>();
        if (rig != null)
        {
            rig.Sleep();
        }
        // Disabling the other actions also stops their coroutines through OnDisable, so no attack
        // or move runs during the death.
        BattleNodeAction[] acts = Node.GetComponents<BattleNodeAction>();
        foreach (BattleNodeAction act in acts)
        {
            if (act != this)
                act.enabled = false;
        }
        if (NeedAni)
        {
            // Yielding on the started coroutine waits until the animation finishes.
            yield return StartCoroutine(Node.PlayAni(EmAnimation.Dead11, 0));
        }
       if (DeadEft != null && Node.Battle != null)
        {
            BattleField bt = Node.Battle as BattleField;
            var go = (GameObject)Instantiate(DeadEft, Node.transform.position, Quaternion.identity);
            go.transform.parent = bt.EftLayer;
        }
        DeadSecurity();
        DelHalo();
        Node.Remove();
    }

    private void DeadSecurity()
    {
        // The dictionary is picked by the dying node's own side.
        Dictionary<string, CombatData> enemyData;
        if (Node.IsLeft)
        {
            enemyData = Node.GameSecurity.LeftCombatDatas;
        }
        else
        {
            enemyData = Node.GameSecurity.RightCombatDatas;
        }
        CombatData cidHero = null;
        // Heroes with HeroType 0 or less are keyed by HeroID as a string, others by CfgID; a
        // missing key leaves the counts unchanged.
        if (Node.OriData.HeroType <= 0)
        {
            string cid = Node.OriData.HeroID.ToString();
            if (enemyData.ContainsKey(cid))
            {
                cidHero = enemyData[cid];
            }
        }
        else
        {
            string cid = Node.OriData.CfgID;
            if (enemyData.ContainsKey(cid))
            {
                cidHero = enemyData[cid];
            }
        }
        if (cidHero != null)
        {
            cidHero.DeadCount++;
        }
    }

    private void DelHalo()
    {
        BattleField bf = Node.Battle as BattleField;
        bf.RemoveHalo(Node.gameObject, Node.IsLeft);
    }
    public override bool IsPlaying
    {
        get
        {
            return true;
        }
    }

    public override void OnActive()
    {
        StartCoroutine(PlayDead());
    }
}
