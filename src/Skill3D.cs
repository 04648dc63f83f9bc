/*
 * Configures a multi-hit skill effect. SetSkillData stores the caster node and sets the mirror
 * state of the materials. Start hands the hit count, timings and both nodes to the SkillCollider
 * on this object or its children, so SetSkillData must run before Start for the collider to get
 * the node. Once SetBanding enables following, Update copies the bound object's position every
 * frame.
 */
using UnityEngine;

public class Skill3D : MonoBehaviour {
    public float fActiveTime = -1f;//技能激活的初始持续时间（ui3D没法裁剪哈）
    public SkillCollider cSkillCollider;
    public string effID;
    public int iHitCount;//伤害击中的次数
    public BattleNode bNode;
    public ArenaNode aNode;
    public float fIntervalTime;//伤害段之间的间隔
    public float fCloseATime;//最后一次伤害之后结尾间隔(作为最后特效的动画)
    public Material[] MirrorLst;

    private bool isBanding;//绑定对象
    private GameObject BandingObj;
    void Start()
    {
        if (cSkillCollider == null)
        {
            cSkillCollider = gameObject.GetComponentInChildren<SkillCollider>();
        }
      
        if (cSkillCollider)
        {
            cSkillCollider.SetLastingData(iHitCount, fActiveTime, fIntervalTime, fCloseATime);
            cSkillCollider.SetShooterBattleNode(bNode);
            cSkillCollider.SetShooterBattleNode(aNode);
        }
        else
        {
            Debug.LogError(gameObject.name + "cannt find SkillCollider");
        }
    }

    public void SetSkillData(BattleNode node,bool isMirror=false)
    {
        bNode = node;
        SetMirrorMaterial(isMirror);
    }
    public void SetSkillData(ArenaNode node,bool isMirror=false) {
        aNode = node;
        SetMirrorMaterial(isMirror);
    }
    //数据初始化
    public void SetBanding(bool isBand,GameObject node)
    {
        isBanding = isBand;
        BandingObj = node;
    }
    //update
    public void Update()
    {
        if (isBanding)
        {
            if (BandingObj)
            {
                gameObject.transform.position = BandingObj.transform.position;
            }
            if (BandingObj)
            {
                gameObject.transform.position = BandingObj.transform.position;
            }
        }
    }
    public void SetMirrorMaterial(bool isMirror)
    {
        foreach (Material ml in MirrorLst)
        {
            if (isMirror)
            {
                // A texture scale of -1 on x mirrors the main texture horizontally; passing false
                // sets it back to 1, which also undoes an earlier mirror.
                ml.SetTextureScale("_MainTex", new Vector2(-1, 1));
            }
            else {
                ml.SetTextureScale("_MainTex", new Vector2(1, 1));
            }
        }
    }
}
