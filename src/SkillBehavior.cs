/*
 * Base for skill effects. SetSkillData records the owner and target and picks the opposing team
 * tag to search. Start reads the local offset, configures the child sprite animation and
 * subscribes EffectManager.EffectEnd. PlayEnd raises NotifyEvery with the owner, the target and
 * this object, unsubscribes the manager and destroys the whole root object.
 */
using UnityEngine;

public class SkillBehavior : MonoBehaviour
{
    //回调事件
    public delegate void EffectDelegate(GameObject belong, GameObject target, GameObject selfObj);
    public event EffectDelegate NotifyEvery;
    protected bool IsLoop=false;
    public GameObject TargetTrans;
    protected GameObject BelongTrans;
    [SerializeField, HideInInspector]
    public bool IsOver = false;
    protected Transform MyTrans;
    protected Vector3 effectOffset;
    protected Vector3 imgSize;
    private EffectManager EffManager;
    protected bool IsOnceDestroy = true;
    protected string FindObjTagName = "leftTeam";
   
    public void SetSkillData(GameObject belong, GameObject target)
    {
        BelongTrans = belong;
        TargetTrans = target;
        // Any owner tag other than leftTeam keeps the default leftTeam search tag.
        if (belong.tag == "leftTeam")
        {
            FindObjTagName = "rightTeam";
        }
    }

    public void Start()
    {
        // The local position is read before subclasses move the effect; they add it back to the
        // owner's position as an offset.
        effectOffset = transform.localPosition;
        MySpriteAnimation se = GetComponentInChildren<MySpriteAnimation>();
        se.DestroyOnEnd = IsOnceDestroy;
        se.loop = IsLoop;
        UISprite sp = GetComponentInChildren<UISprite>();
        sp.MakePixelPerfect();
        imgSize = sp.transform.localScale;

        //挂接对象更新事件
        BulidListerByEffect();
    }

    //监听特效播放是否结束
    private void BulidListerByEffect()
    {
        EffManager = AppRoot.GetInstance<EffectManager>();
        NotifyEvery += this.EffManager.EffectEnd;
    }
    //播放完毕
    public void PlayEnd()
    {
        IsOver = true;
        if (NotifyEvery != null) NotifyEvery(BelongTrans, TargetTrans, gameObject);
        if (this.EffManager != null) NotifyEvery -= this.EffManager.EffectEnd;
        if (IsOver)
        {
            Destroy(this.transform.root.gameObject);
        }
    }
    public void DestroySelf()
    {
        PlayEnd();
    }
}
