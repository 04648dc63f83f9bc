/*
 * Drives one row of the cumulative recharge activity (type 15). Show records the business id,
 * reward id and threshold from config, labels the threshold and sets the row state from the server
 * info. A row is claimed when c_fetched holds its business id, claimable when c_recharge reaches
 * done_value, and unclaimable otherwise. OnBrtClickInfo opens the shared reward popup with this
 * row's data, and SetState switches the row to claimed.
 */
using UnityEngine;
using System;
public class Active1 : MonoBehaviour
{
    // 充值达到 xx元
    const int Type = 15;
    public UIImageLabel Lab;
    public GameObject[] State;//不可领取0--可领取1--已领取 2
    public GameObject[] SprBg;//可领取1 其他0
    int m_bussid;
    int m_rewardid;
    int m_donevalue;
    bool m_cantget = false;
    System.Collections.Generic.Dictionary<string, BussinessReward> m_rewards;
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
        if (obj2.c_fetched != null)
        {
            foreach (var dic in obj2.c_fetched)
            {
                if(dic.Key==m_bussid)
                {
                    m_canget = false;
                }
            }
        }
        if (!m_canget)
        {//已领取
            SprBg[0].SetActive(true);
            SprBg[1].SetActive(false);
            State[2].SetActive(true);
            gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            // Example: c_recharge 600 against done_value 500 lights the claimable background. A
            // value of 300 marks the row unclaimable and sets m_cantget, which OnBrtClickInfo
            // passes to the popup.
            if (m_canget && obj2.c_recharge >= m_donevalue)
            {//可领取
                SprBg[0].SetActive(false);
                SprBg[1].SetActive(true);
                State[1].SetActive(true);
            }
            else if (m_canget && obj2.c_recharge < m_donevalue)
            {//不可领取
                SprBg[0].SetActive(true);
                SprBg[1].SetActive(false);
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
        // Finds the activity center by its full scene path and refreshes its type15 red point.
        // Disabling the collider afterwards stops the row from taking clicks.
        ActivityCenter ac = GameObject.Find("/UI/Camera/Panel/activitycenterui").GetComponent<ActivityCenter>();
        ac.CheckRedPoint("type15");
        SprBg[0].SetActive(true);
        SprBg[1].SetActive(false);
        State[2].SetActive(true);
        State[0].SetActive(false);
        State[1].SetActive(false);
        gameObject.GetComponent<Collider>().enabled = false;
    }
  
}
