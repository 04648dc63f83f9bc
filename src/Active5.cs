/*
 * Drives one row of the type 17 activity, measured by the cc_gb2 value. Show stores the config ids
 * and threshold, labels the threshold and sets the state. The row is claimed when cc_gb2_fetched
 * holds the business id, claimable with the Spr highlight when cc_gb2 reaches done_value, and
 * unclaimable otherwise. OnBrtClickInfo opens the shared reward popup, and SetState switches the
 * row to claimed.
 */
using UnityEngine;
using System;
public class Active5 : MonoBehaviour
{
    const int Type = 17;
    public UIImageLabel Lab;
    public GameObject[] State;//不可领取0--可领取1--已领取 2
    public GameObject Spr;
    int m_bussid;
    int m_rewardid;
    int m_donevalue;
    System.Collections.Generic.Dictionary<string, BussinessReward> m_rewards;
    bool m_cantget=false;
    bool m_canget = true;
    public void Show(BussinessInfoConfig config, System.Collections.Generic.Dictionary<string, BussinessReward> rewards,BussinessInfoRes obj2)
    {
        m_bussid = config.bussiness_id;
        m_rewardid = config.reward_id;
        m_donevalue = config.done_value;
        Lab.Text = m_donevalue.ToString();
        // 判定是否可领取->
        // 是否可领取
        ShowState(obj2);
        m_rewards = rewards;
    }

    void ShowState(BussinessInfoRes obj2)
    {
        if (obj2.cc_gb2_fetched != null)
        {
            foreach (var dic in obj2.cc_gb2_fetched)
            {
                if(dic.Key==m_bussid)
                {
                    m_canget = false;
                }
            }
        }
        if (!m_canget)
        {//已领取
            State[2].SetActive(true);
            gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            // Example: cc_gb2 of 30 with done_value 50 is below the threshold, so State[0] shows
            // and m_cantget becomes true for the popup.
            if (m_canget && obj2.cc_gb2 >= m_donevalue)
            {//可领取
                State[1].SetActive(true);
                Spr.SetActive(true);
            }
            else if (m_canget && obj2.cc_gb2 < m_donevalue)
            {//不可领取
                State[0].SetActive(true);
                m_cantget = true;
            }
        }
    }

    public void OnBrtClickInfo()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowRewardInfo(Type, m_bussid, m_rewards, m_rewardid, m_donevalue, m_cantget, gameObject);
    }
    public void SetState()
    {
        // Refreshes the type17 red point, hides the Spr highlight and leaves only the claimed
        // marker showing, then disables clicks.
        ActivityCenter ac = GameObject.Find("/UI/Camera/Panel/activitycenterui").GetComponent<ActivityCenter>();
        ac.CheckRedPoint("type17");
        Spr.SetActive(false);
        State[2].SetActive(true);
        State[0].SetActive(false);
        State[1].SetActive(false);
        gameObject.GetComponent<Collider>().enabled = false;
    }
 
}
