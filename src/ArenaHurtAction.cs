/*
 * Turns HP changes on an ArenaNode into floating numbers and hit or heal effects, then applies
 * them to the node's HP. ChangeHp and Miss build a HitInfo and pass it to DealHpChange, which
 * first shows the message and effect and then, unless the state is NoHit, updates HP through
 * DealHp. Effects are parented under the scene object "eftlayer", found in Start, which also
 * caches the node that Battle reads through.
 */
using UnityEngine;
using System.Collections;

public class ArenaHurtAction : MonoBehaviour
{
    /// <summary>
    /// Spawn offset from the node for hurt effects; RandomXYZ bounds a random shift of up to ±0.5
    /// in x and y added in PlayHurtEft.
    /// </summary>
    public Vector3 Offset = new Vector3(0, 1.5f, -1f);
    public Vector2 RandomXYZ = new Vector2(0.5f, 0.5f);
    public Transform EftLayer;

    public GameObject HurtEft;
    public GameObject HealEft;
    public GameObject MsgEft;
    public Color CritColor;
    public Color DgeColor;
    public Color HpDownColor;
    public Color HpUpColor;

    private ArenaNode m_node;

    private const float Minhit = 0.15f;
    private const float Ihit = 0.9f;
    private const float Idge = 0.0f;
    private const float Icrit = 0.0f;
    private const float S2 = 20.0f;
    private const float S3 = 100.0f;
    private const float CritHurt = 2.0f;

    ArenaField Battle { get { return m_node.Battle; } }

    void Start()
    {
        m_node = GetComponent<ArenaNode>();
        GameObject o = GameObject.Find("eftlayer");
        EftLayer = o.transform;
    }

    /// <summary>
    /// At zero or below, HP is reset to 10 while Battle.IsSkilling is false and left as is
    /// otherwise; e.g. 100 HP taking -150 ends at 10. Above zero but under 20% of max, e.g. 150 of
    /// 1000, the danger sound plays, and heals are capped at HpMax.
    /// </summary>
    private void DealHp(int delta)
    {
        m_node.Hp += delta;
        if (m_node.Hp <= 0)
        {
            //便于观察，添加点保命机制
            if(!m_node.Battle.IsSkilling){
                m_node.Hp = 10;
            }
            return;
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

    void PlayHurtEft()
    {
        // No effect is spawned when the node has no Battle or no prefab is assigned.
        if (Battle == null) { return; }
        if (HurtEft == null) { return; }
        Vector3 StartPos = m_node.transform.position + Offset;
        StartPos += new Vector3(Random.Range(-RandomXYZ.x, RandomXYZ.x), Random.Range(-RandomXYZ.y, RandomXYZ.y), 0);
        var eft = Instantiate(HurtEft, StartPos, Quaternion.identity) as GameObject;
        eft.transform.parent = EftLayer;
    }

    void PlayHealEft()
    {
        if (Battle == null) { return; }
        if (HealEft == null) { return; }
        var eft = Instantiate(HealEft, transform.position, Quaternion.identity) as GameObject;
        eft.transform.parent = EftLayer;
        // The heal effect follows the node instead of staying at the spawn point.
        var follow = eft.AddComponent<FollowScript>();
        follow.Target = transform;
    }

    void PlayMsg(string msg, Color color)
    {
        if (Battle == null) { return; }
        if (MsgEft == null) { return; }
        var eft = Instantiate(MsgEft, transform.position, Quaternion.identity) as GameObject;
        eft.transform.parent = EftLayer;
        // The message effect receives the text and colour together as one object array.
        eft.SendMessage("PlayMsg", new object[] { msg, color });
    }

    public void ChangeHp(int value)
    {
        // Positive values are heals shown in HpUpColor; zero and negative values use HpDownColor.
        Color showColor = value > 0 ? HpUpColor : HpDownColor;
        HitInfo hitinfo = new HitInfo(value, value.ToString(), EmHitState.Hit, showColor);
        DealHpChange(hitinfo, true);
    }

    public void Miss()
    {
        string str = LocalizationManager.GetCommonWord("BattleHitDodge");
        // NoHit shows only the dodge text, and DealHpChange then leaves HP untouched.
        HitInfo hitinfo = new HitInfo(0, str, EmHitState.NoHit, DgeColor);
        DealHpChange(hitinfo, true);
    }

    private void AddHp(int value)
    {
        if (m_node.Hp <= 0) { return; }
        // Heals apply at least 1 HP, and dead nodes receive none.
        int addhp = (int)Mathf.Clamp((float)value, 1, int.MaxValue);
        HitInfo hitinfo = new HitInfo(addhp, addhp.ToString(), EmHitState.Hit, HpUpColor);
        DealHpChange(hitinfo, true);
    }

    private IEnumerator SkillAddHp(ArenaHurtAction hAction, int addHp, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        hAction.AddHp(addHp);
    }

    private static bool IsHit(int alv, float hit, int dlv, float dge)
    {
        if (hit < 0) { return true; }
        float rate = Ihit + hit / (hit + dlv * S2 + S3);
        float fee = Idge + dge / (dge + alv * S2 + S3);
        float nhit = Mathf.Max(Minhit, rate - fee);
        float ran = BattleRandom.Range(0.0f, 1.0f);
        return ran < nhit;
    }

    private void PlayMsgAndEft(HitInfo hitinfo, bool showEff)
    {
        if (hitinfo.HitState == EmHitState.NoHit)
        {
            PlayMsg(hitinfo.Msg, hitinfo.Color);
        }
        else
        {
            Color color = hitinfo.Color;
            if (showEff)
            {
                // With effects on, zero or negative values play the hurt effect; positive values
                // play the heal effect and switch the number to HpUpColor.
                if (hitinfo.Value <= 0)
                {
                    PlayHurtEft();
                }
                else
                {
                    PlayHealEft();
                    color = HpUpColor;
                }
            }
            PlayMsg(hitinfo.Value.ToString(), color);
        }
    }

    private void DealHpChange(HitInfo hitinfo, bool showEff)
    {
        PlayMsgAndEft(hitinfo, showEff);
        if (hitinfo.HitState != EmHitState.NoHit)
        {
            DealHp(hitinfo.Value);
        }
    }
}
