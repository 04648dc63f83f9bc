/*
 * Spawns item drops where enemies die. At battle start it reads how many items are left from the
 * battle's start resources. Each enemy death rolls DropProbability out of 100 for one drop, and a
 * won, finished battle releases all remaining items at once. Each drop runs the item's
 * toss-and-fly sequence and then adds one to the UI item count.
 */
using System;
using System.Collections;
using UnityEngine;

public class ItemDropScript : MonoBehaviour
{

    //金币
    public GameObject Prefab;

    public Transform EftLayer;

    //掉落概率
    public float DropProbability = 20;

    /// <summary>
    /// Items still left to drop. It is set by Init and lowered when each drop begins.
    /// </summary>
    private int m_curcount;

    /// <summary> 
    /// Use this for initialization 
    /// </summary> 
    void Start()
    {
    }

    void OnBattleStartMsg()
    {
        BattleField battle = GetComponent<BattleField>();
        // Needs a BattleField on this object with an Arg set, or the count stays 0.
        if (battle != null&&battle.Arg!=null)
        {
            IStartRes startRes = battle.StartRes;
            if (startRes != null)
            {
                // Only the count is kept; the gold amount is ignored here.
                Init(startRes.Gold, startRes.Count);
            }
        }
    }

    void OnEnemyDeadMsg(Vector3 pos)
    {
        BattleField battle = GetComponent<BattleField>();
        Drop(pos, battle.GameOver, battle.IsWin);
    }

    //初始化金币数量
    private void Init(int gold, int count)
    {
        m_curcount = count;
    }

    private void Drop(Vector3 pos, bool all = false, bool iswin = false)
    {
        if (all)
        {
            if (iswin)
            {
                // The loop ends because StartCoroutine runs WaitDropItem up to its first yield at
                // once, and that part already lowers m_curcount.
                while (m_curcount > 0)
                {
                    StartCoroutine(WaitDropItem(pos));
                }
            }
        }
        else
        {
            int random = UnityEngine.Random.Range(0, 100);
            // Random drops happen only while more than one item remains, so the last item drops
            // only when the battle is won.
            if (random < DropProbability&& m_curcount>1)
            {
                StartCoroutine(WaitDropItem(pos));
            }
        }
    }

    IEnumerator WaitDropItem(Vector3 pos)
    {
        m_curcount--;
        var go = GameObject.Instantiate(Prefab);
        go.transform.parent = EftLayer;
        go.transform.position = pos;
        go.transform.localEulerAngles = new Vector3(0f,0f,0f);
        ItemDropSelfAction idsa = go.GetComponent<ItemDropSelfAction>();
        // The count shown in the UI goes up only after the item has finished flying to it.
        yield return StartCoroutine(idsa.WaitPlay());
        BattleField battle = GetComponent<BattleField>();
        battle.UI.AddItemCount();
    }
}
