/*
 * Drives one row of the single-recharge activity (type 18). Show stores the config ids and
 * threshold, labels the threshold and works out the state. Unlike the cumulative rows,
 * claimability comes from scharge_info holding the business id, not from comparing an amount.
 * OnBrtClickInfo hands m_cantget to the shared reward popup, and SetState marks the row claimed
 * after a claim.
 */
using UnityEngine;
using System;
using System.Linq;
public class Active2 : MonoBehaviour
{
    // 单笔充值达到 xx元
    const int Type = 18;
    public UIImageLabel Lab;
    public GameObject[] State;//不可领取0--可领取1--已领取 2
    public GameObject[] SprBg;//可领取1 其他0
    int m_bussid;
    int m_rewardid;
    int m_donevalue;
    System.Collections.Generic.Dictionary<string, BussinessReward> m_rewards;
    bool m_canget = true;//可领取
    /// <summary>
    /// Starts true and is cleared only when scharge_info lists this row, so a null response or a
    /// missing entry keeps the row unclaimable for the popup.
    /// </summary>
    bool m_cantget = true;//不可领取
    public void Show(BussinessInfoConfig config, System.Collections.Generic.Dictionary<string, BussinessReward> rewards, BussinessInfoRes obj2)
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
        // A null response skips both checks and falls through to the unclaimable marker at the
        // end. The two early returns keep that marker off claimed and claimable rows.
        if (obj2 != null)
        {
            if (obj2.scharge_fetched != null)
            {//判断是否领取了
                foreach (var dic in obj2.scharge_fetched)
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
                return;
            }
            else
            {
                if (obj2.scharge_info != null)
                {
                    if (obj2.scharge_info.Any(data => m_bussid == data.Key))
                    {//可领取
                        SprBg[0].SetActive(false);
                        SprBg[1].SetActive(true);
                        State[1].SetActive(true);
                        m_cantget = false;
                        return;
                    }
                }
            }
        }

        //不能领取  
        State[0].SetActive(true);
    }
    public void OnBrtClickInfo()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowRewardInfo(Type, m_bussid, m_rewards, m_rewardid, m_donevalue, m_cantget, gameObject);
    }
    public void SetState()
    {
        ActivityCenter ac = GameObject.Find("/UI/Camera/Panel/activitycenterui").GetComponent<ActivityCenter>();
        ac.CheckRedPoint("type18");
        SprBg[0].SetActive(true);
        SprBg[1].SetActive(false);
        State[2].SetActive(true);
        State[0].SetActive(false);
        State[1].SetActive(false);
        gameObject.GetComponent<Collider>().enabled = false;
    }
}
