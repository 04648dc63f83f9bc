/*
 * Draws a two-point LineRenderer link from a caster to a target and drives its life cycle through
 * iTween callbacks. PlayAnimEff grows the far end toward the target over 0.15 s. OverLinkAnim then
 * either tears down, or spawns the hit effect, reports LinkAnimOver and broadcasts the hit to
 * whichever node was supplied. While IsAnimOver is set, Update pins the line end and the effect to
 * the moving target. After 0.5 s the near end slides to the target, and RemoveEffObj destroys both
 * objects and sends DestorySelfCount.
 */
using UnityEngine;
using System.Collections;

public class LinkLine : MonoBehaviour {
    public LineRenderer lRender;
    public GameObject hitEffObj;

    private Transform curTran, disTran;
    private bool IsAnimOver;
    private GameObject SendMsgObj;
    private GameObject EffObj;
    private BattleNode bNode;
    private ArenaNode aNode;
    private Vector3 disPos, curPos;

    //射线范围内命中攻击
    public void PlayAnimEff(Transform cur, Transform dis,GameObject obj,BattleNode node,bool needAddY) {
        this.curTran = cur;
        this.disTran = dis;
        SendMsgObj = obj;
        bNode = node;
        if (needAddY)
        {
            curPos = cur.position + new Vector3(0, 0.9f, 0);
        }
        else {
            curPos = cur.position;
        }
        // The target point is raised 0.9 units in both overloads; the caster point is raised only
        // when needAddY is set.
        disPos = dis.position + new Vector3(0, 0.9f, 0);
        lRender.SetPosition(0, curPos);
        // Both ends start on the caster, so the line has zero length until the tween moves end 1.
        lRender.SetPosition(1, curPos);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", curPos, "to", disPos, "time", 0.15f, "onupdate", "LinkLineAnim", "onupdatetarget", this.gameObject,"oncomplete","OverLinkAnim"));

    }
    
    //英雄集火技能
    public void PlayAnimEff(Transform cur, Transform dis, GameObject obj, ArenaNode node, bool needAddY) {
        this.curTran = cur;
        this.disTran = dis;
        SendMsgObj = obj;
        aNode = node;
        if (needAddY) {
            curPos = cur.position + new Vector3(0, 0.9f, 0);
        }
        else
        {
            curPos = cur.position;
        }
        disPos = dis.position + new Vector3(0, 0.9f, 0);
        lRender.SetPosition(0, curPos);
        lRender.SetPosition(1, curPos);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", curPos, "to", disPos, "time", 0.15f, "onupdate", "LinkLineAnim", "onupdatetarget", this.gameObject, "oncomplete", "OverLinkAnim"));
    }
    
    void Update() {
        if (IsAnimOver && disTran!=null) {
            // Follows the target at 0.5 units up rather than the 0.9 used while growing, so the
            // end point shifts once the tween has finished.
            lRender.SetPosition(1,disTran.transform.position+new Vector3(0,0.5f,0));
            EffObj.transform.position = disTran.position;
        }
    }

    void LinkLineAnim(Vector3 vec)
    {
        lRender.SetPosition(1, vec);
    }
    void LinkLineAnim2(Vector3 vec) {
        lRender.SetPosition(0, vec);
    }
    //动画结束之后触发
    void OverLinkAnim() {
        // If the message object or the target is gone by the end of the tween, no hit is dealt,
        // but the message object still gets DestorySelfCount if it exists.
        if (SendMsgObj == null || disTran == null)
        {
            if (SendMsgObj != null)
            {
                SendMsgObj.SendMessage("DestorySelfCount");
            }
            Destroy(this.gameObject);
            return;
        }
        IsAnimOver = true;
        SendMsgObj.SendMessage("LinkAnimOver");

        EffObj = Instantiate(hitEffObj) as GameObject;
        EffObj.transform.parent = SendMsgObj.transform;
        EffObj.transform.position = disTran.position;
        StartCoroutine(WaitRemoveLight());

        //嗯这种普通攻击击中敌人逻辑还是写在这里吧
        if (bNode != null) {
           bNode.BroadcastMessage("HitEnemy", disTran.gameObject, SendMessageOptions.DontRequireReceiver);
   }
        if (aNode!=null) {
            aNode.BroadcastMessage("LightTrigger", disTran.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
    IEnumerator WaitRemoveLight() {
        yield return new WaitForSeconds(0.5f);
        IsAnimOver = false;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", curPos, "to", disPos, "time", 0.1f, "onupdate", "LinkLineAnim2", "onupdatetarget", this.gameObject, "oncomplete", "RemoveEffObj"));
    }

    //请空操作
    public void RemoveEffObj()
    {
        DestroyImmediate(EffObj);
        DestroyImmediate(this.gameObject);
        SendMsgObj.SendMessage("DestorySelfCount");
    }

}
