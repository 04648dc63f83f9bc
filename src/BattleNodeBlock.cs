/*
 * Holds two plain types: a component that only tags a game object with a side, and NodeDataBase,
 * the mutable stat block a battle node reads and writes.
 */
using UnityEngine;

public class BattleNodeBlock : MonoBehaviour
{
    public int Side;
}
public class NodeDataBase
{
    public TssSdtInt MaxHp;
    public TssSdtInt HP;
    public TssSdtInt AtkMax;
    public TssSdtInt Def;

    public TssSdtFloat Dge;
    public TssSdtFloat Crt;
    public TssSdtFloat Hit;

    public TssSdtInt Angry;

    /// <summary>
    /// Copies every stat from another block; BattleNode.InitData uses it to seed CurData.
    /// </summary>
    public NodeDataBase(NodeDataBase data)
    {
        MaxHp = data.MaxHp;
        HP = data.HP;
        AtkMax = data.AtkMax;
        Def = data.Def;
        Hit = data.Hit;
        Crt = data.Crt;
        Dge = data.Dge;
        Angry = data.Angry;
    }

    public NodeDataBase()
    {
        MaxHp = 0;
        HP = 0;
        AtkMax = 0;
        Def = 0;
        Hit = 0;
        Crt = 0;
        Dge = 0;
        Angry = 0;
    }
}
