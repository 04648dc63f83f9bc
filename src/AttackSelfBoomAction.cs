/*
 * Self-destructing attack. At start the node removes its own HurtAction and slides forward at
 * MoveSpeed for the length of the current animation. At end it sets its own Hp to 0 and spawns
 * EftGo. It then strikes every living enemy that the 9-around search returns for its row and x
 * position, and switches itself to DeathAction.
 */
using UnityEngine;
using System.Collections;

public class AttackSelfBoomAction : AttackAction
{
    public GameObject EftGo;
    public float MoveDelayFac = 0.5f;

    protected override IEnumerator OnAttackStart()
    {
        HurtAction myhurt = Node.GetComponent<HurtAction>();
        Destroy(myhurt);
        StartCoroutine(WaitJump());
        yield break;
    }

    IEnumerator WaitJump()
    {
        float t =0 ;
        // Distance is about MoveSpeed times CurAniTime: speed 2 over 1.2 seconds moves about 2.4
        // units along MoveDir.
        while (t < Node.CurAniTime)
        {
            Node.transform.Translate( Time.deltaTime * Node.MoveSpeed * MoveDir, 0, 0);
            t += Time.deltaTime;
            yield return 1;
        }
    }

    protected override IEnumerator OnAttackEnd()
    {
        // Hp reaches 0 before the blast, and the node then finishes through the death state.
        Node.Hp = 0;
        if (EftGo != null)
            Instantiate(EftGo, Node.transform.position, Quaternion.identity);
        BattleField bt = Node.Battle as BattleField;
        var targets = AISearch.GetTargetsAround9(Node.Row, Node.transform.position.x, bt.Nodes);
        foreach (var node in targets)
        {
            // Null entries, allies and targets already at truncated Hp 0 are skipped.
            if (node == null || node.Side == Node.Side || (int)node.Hp<=0)
            {
                continue;
            }
            HurtAction hurt = node.GetComponent<HurtAction>();
            if (hurt == null)
            {
                continue;
            }
            HitInfo hit=hurt.BeAttatk(Node, null, true);
            if (hit != null)
            {
                node.AddDefAngry( hit.Value);
                if (hit.Kill)
                {
                    Node.AddDeadAngry((int)node.OriData.HeroType== 0);
                }
            }
        }
        // Changing state after the blast hands the node to death handling.
        Node.SetState<DeathAction>();
        yield break;
    }
}
