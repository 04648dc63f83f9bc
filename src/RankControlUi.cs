/*
 * Fills one ranking row. SetRankInfo stores the values it is given, then writes them to child
 * labels and picks the tier, medal, rank-change and highlight sprites, all found by child path
 * under the transform cached in Awake. Awake must run before SetRankInfo, or m_trs is null.
 */
using UnityEngine;

public class RankControlUi : MonoBehaviour
{
    public string m_rongyu;
    public string m_uid;
    public string m_name;
    public string m_level;
    //排名升降情况
    public string m_paimingUpdate;
    //当前排名
    public int m_paiming;

    private Transform m_trs;

    public void Awake() 
    {
        m_trs = transform;
    }
    public void SetRankInfo(string t_rongyu,string t_uid,string t_name,string t_level,string t_paimingUpdate,int t_paiming) 
    {
        m_rongyu = t_rongyu;
        m_uid = t_uid;
        m_name = t_name;
        m_level = t_level;
        m_paimingUpdate = t_paimingUpdate;
        m_paiming = t_paiming;
        updateLabel();
        updateSprite();
    }

    void updateLabel() 
    {
        m_trs.GetChildComponent<UILabel>("Lab/lab_rongyu").text = m_rongyu;
        m_trs.GetChildComponent<UILabel>("Lab/lab_name").text = m_name;
        m_trs.GetChildComponent<UILabel>("Lab/lab_level").text = m_level;
        // The rank label shows the position passed in by the caller, not a value read from the
        // row's own data.
        m_trs.GetChildComponent<UILabel>("Lab/lab_paiming").text = m_paiming.ToString();
    }

    void updateSprite() 
    {
        m_trs.GetChildComponent<UISprite>("Spr/spr_jibie").spriteName = getSpr_jibieNmae(m_paiming);
        // A rank of 2 selects sprite "pm2". Rank 0 or a negative rank would also pass this check.
        if(m_paiming <= 3)
        {
            UISprite sprite_paiming = m_trs.GetChildComponent<UISprite>("Spr/spr_paiming");
            sprite_paiming.spriteName = "pm" +m_paiming.ToString();
            sprite_paiming.enabled = true;
        }
        UIGrid grid = m_trs.GetChildComponent<UIGrid>("paiming/grid");
        //排名正方向增进
        if(int.Parse(m_paimingUpdate)>0) 
        {
            grid.transform.GetChildComponent<UISprite>("0").spriteName = "1";
            grid.transform.FindChild("1").gameObject.SetActive(true);
            grid.transform.GetChildComponent<UILabel>("1").text = m_paimingUpdate;
            grid.Reposition();
        }
        //排名无变化
        else if (int.Parse(m_paimingUpdate) == 0) 
        {
            grid.transform.GetChildComponent<UISprite>("0").spriteName = "2";
            grid.transform.FindChild("1").gameObject.SetActive(false);

            grid.Reposition();
        }
        //排名反方向变化
        else
        {
            grid.transform.GetChildComponent<UISprite>("0").spriteName = "3";
            grid.transform.FindChild("1").gameObject.SetActive(true);
            // A change of "-7" shows "7", because the direction is carried by sprite "3".
            grid.transform.GetChildComponent<UILabel>("1").text = Mathf.Abs(int.Parse(m_paimingUpdate)).ToString();

            grid.Reposition();
        }

        // The player's own row is matched by display name, not by uid, and gets the alternate
        // background.
        if (m_name == PlayerData.Name)
        {
            m_trs.GetChildComponent<UISprite>("Spr/spr_bg").spriteName = "pm_bg2";
        }
        else
        {
            m_trs.GetChildComponent<UISprite>("Spr/spr_bg").spriteName = "pm_bg1";
        }
    }
    
    /// <summary>
    /// Bands are upper-exclusive: 49 gives "jb1", 50 gives "jb2", 4999 gives "jb4", and 5000 or
    /// more gives "jb5". Ranks below 1 also fall into "jb1".
    /// </summary>
    string getSpr_jibieNmae(int m_paiming) 
    {
        if (m_paiming < 50)
        {
            return "jb1";
        }
        else if (m_paiming < 500)
        {
            return "jb2";
        }
        else if (m_paiming < 2500)
        {
            return "jb3";
        }
        else if (m_paiming < 5000)
        {
            return "jb4";
        }
        else 
        {
            return "jb5";
        }
    }
}
