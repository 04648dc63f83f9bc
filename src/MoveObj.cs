/*
 * Holds two projectile components that move along three-point iTween paths and report a hit when
 * the path ends. SuckLine starts above its own transform, bends 1.5 units sideways and ends above
 * AttObjs. It then broadcasts HitEnemy with the stored hit object from whichever node Throw set.
 * ThrowBomb spawns a copy of Weapon and arcs it to AttObjs. On arrival it replaces the copy with a
 * Bomb whose Skill3D receives the caster node.
 */
using UnityEngine;

/// <summary>
/// 飞行物体，从A-B 
/// </summary>
public class SuckLine : MonoBehaviour {
    public Transform AttObjs;

    private GameObject DisObj;
    private BattleNode bn;
    private ArenaNode an;

    private void DoAnim(GameObject selfObj, GameObject hitObj) {
        this.DisObj = hitObj;
        Vector3 disPos = this.transform.position + new Vector3(0, 2, 0);
        Vector3 willPos ,keyPos;
        // Example: a caster at x=0 and this object at x=4 take the left bend, so the middle point
        // sits 1.5 left of and 2.5 above this object.
        if (selfObj.transform.position.x < this.transform.position.x)
        {
            willPos = this.transform.position + new Vector3(-1.5f, 2.5f, 0);
        }
        else {
            willPos = this.transform.position + new Vector3(1.5f, 2.5f, 0);
        }
        keyPos = AttObjs.position + new Vector3(0, 1, 0);
        Vector3[] arrPath = new Vector3[3];
        arrPath[0] = disPos;
        arrPath[1] = willPos;
        arrPath[2] = keyPos;

        iTween.MoveTo(this.gameObject, iTween.Hash("path", arrPath,"time",1,"oncomplete", "ThrowOver", "oncompletetarget", this.gameObject, "oncompleteparams", this.DisObj,  "EaseType", "linear"));
    }
    //英雄
    public void Throw(BattleNode b, GameObject obj)
    {
        bn = b;
        DoAnim(b.gameObject, obj);
     
    }
    public void Throw(ArenaNode a, GameObject obj) {
        an = a;
        DoAnim(a.gameObject, obj);
    }
    void ThrowOver(GameObject obj)
    {
      
        // Without a caster node nothing is broadcast and this object is not destroyed here.
        if (null==bn && null==an)
        {
            return;
        }
        if (bn)
        {
            bn.BroadcastMessage("HitEnemy", obj, SendMessageOptions.DontRequireReceiver);
        }
        if (an) {
              an.BroadcastMessage("HitEnemy", obj, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this.gameObject);
    }
}

/// <summary>
/// 投掷物体，从A-B 
/// </summary>
public class ThrowBomb : MonoBehaviour
{
    public GameObject Weapon;
    public Transform AttObjs;
    public GameObject Bomb;
   
    private int index ;

    //挂在对象技能的矢量箭头上
    private BattleNode bn;
    private GameObject CreateWeapon;

    public void Throw(BattleNode b)
    {
        bn = b;
        Vector3 keyPos;
        keyPos = AttObjs.position;
        Vector3 acPos = this.transform.position;
        // The middle point is the midpoint lifted 5 units, which gives the arc; from (0,0,0) to
        // (4,0,0) it is (2,5,0).
        Vector3 midPos = (acPos + keyPos) / 2 + new Vector3(0, 5, 0);
        acPos = transform.position;
        Vector3[] arrPath = new Vector3[3];
        arrPath[0] = acPos;
        arrPath[1] = midPos;
        arrPath[2] = keyPos;
        CreateWeapon = Instantiate(this.Weapon) as GameObject ;
        CreateWeapon.transform.position = acPos;
        iTween.MoveTo(CreateWeapon, iTween.Hash("path", arrPath, "time", 2, "oncomplete", "ThrowOver", "oncompleteparams", CreateWeapon, "oncompletetarget", this.gameObject, "EaseType", "linear"));
    }

    void ThrowOver(GameObject obj)
    {
        Destroy(obj);
        if (bn != null && AttObjs != null)
        {
            GameObject cre = Instantiate(Bomb) as GameObject;
            Skill3D ski=cre.transform.GetComponent<Skill3D>();
            ski.SetSkillData(bn);
            cre.transform.position = AttObjs.position;
        }
        
        else {
            Destroy(CreateWeapon);
        }
    }
    
}
