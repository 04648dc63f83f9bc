/*
 * Shows one row of the plunder reward list: the ingot amount, and then either the remaining
 * requirement, a claim button, or an already-claimed mark. Which one appears depends on the
 * player's PVP count and the ids in pvpc_fetched. Claiming requests the reward for activity 12. A
 * non-null response with nonzero ingots adds them to gold_bond, records the id, writes the
 * progress back to "type1_4", refreshes the plunder red point and swaps the buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlunderRewardChild : PlunderReward
{
    public UILabel NeetTime;
    public GameObject BrtGet;
    public GameObject BrtDejaGet;
    public UILabel Num;
    private int m_bussid;
    private BussinessInfoRes m_bussinessInfoRes;

    /// <summary>
    /// When reward or its item_ids is null, only obj2 is stored. m_bussid then keeps its earlier
    /// value.
    /// </summary>
    public void Show(BussinessReward reward, BussinessInfoRes obj2, int donevalue,int bssid)
    {
        m_bussinessInfoRes = obj2;
        if (reward != null && reward.item_ids != null)
        {
            m_bussid = bssid;
            int ingot = reward.gold2;
            // Only multiples of ten from 10 to 100 set Num, each with its own localized suffix.
            // Any other amount leaves the label as it was.
            switch (ingot)
            {
                case 10:
                    Num.text = "10" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_0") + "";
                    break;
                case 20:
                    Num.text = "20" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_1") + "";
                    break;
                case 30:
                    Num.text = "30" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_2") + "";
                    break;
                case 40:
                    Num.text = "40" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_3") + "";
                    break;
                case 50:
                    Num.text = "50" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_4") + "";
                    break;
                case 60:
                    Num.text = "60" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_5") + "";
                    break;
                case 70:
                    Num.text = "70" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_6") + "";
                    break;
                case 80:
                    Num.text = "80" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_7") + "";
                    break;
                case 90:
                    Num.text = "90" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_8") + "";
                    break;
                case 100:
                    Num.text = "100" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_9") + "";
                    break;
            }           
            int pvpCount = obj2.pvp_count;
            var pvpc_fetched = obj2.pvpc_fetched;
            // pvpc_fetched holds ids that are already claimed. If bssid is among them, the row
            // shows claimed. Otherwise the count is compared: with pvp_count 3 and done value 5,
            // the row shows the requirement text containing 5, and with pvp_count 5 or more it
            // shows the claim button. The two requirement branches use different localized keys.
            if (pvpc_fetched != null)
            {
                bool flag = false;
                foreach (var p in pvpc_fetched)
                {
                    if (p.Key == bssid)
                    {
                        flag = true;
                    }
                }
                    
                // BrtGet and BrtDejaGet are only switched on in this method, never off.
                if (flag)
                {
                    NeetTime.text = string.Empty;
                    BrtDejaGet.SetActive(true);
                }
                else if (pvpCount < donevalue)
                {
                    NeetTime.text = "" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_10") + "" + donevalue + "" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_11") + "";
                }

                else if (pvpCount >= donevalue)
                {
                    NeetTime.text = string.Empty;
                    BrtGet.SetActive(true);
                }
            }
            else if (pvpCount < donevalue)
            {
                NeetTime.text = "" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_12") + "" + donevalue + "" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_13") + "";
            }

            else if (pvpCount >= donevalue)
            {
                NeetTime.text = string.Empty;
                BrtGet.SetActive(true);
            }
        }
    }

    public void OnBrtClickGet()
    {
        var networkManager = AppRoot.GetInstance<NetworkManager>();
        // 12 is the activity number that PlunderReward also uses in "type12" and
        // "BussinessData12".
        StartCoroutine(networkManager.GetBussinessReward(m_bussid.ToString(), 12, OnGetBussinessRewardRes));
    }

    private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
    {
        if (obj == null)
        {
            return;
        }
        // A response with zero ingots records nothing and leaves the claim button as it is.
        if (obj.reward.Ingot != 0)
        {
            PlayerData.RoleData.gold_bond += obj.reward.Ingot;
            if (m_bussinessInfoRes != null)
            {
                if (m_bussinessInfoRes.pvpc_fetched == null)
                {
                    m_bussinessInfoRes.pvpc_fetched = new Dictionary<int, string>();
                    
                }
                // Dictionary.Add throws ArgumentException if this id is already recorded. Saving
                // the progress to "type1_4" makes the next Show mark this row as claimed.
                m_bussinessInfoRes.pvpc_fetched.Add(m_bussid, string.Empty);
                var value1 = LitJson.JsonMapper.ToJson(m_bussinessInfoRes);
                LocalStoreData.SOperator.SetString("type1_4", value1);
            }

            var manager1 = AppRoot.GetInstance<GameUIManager>();
            manager1.ShowWord("" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_14") + "" + obj.reward.Ingot + "" + LocalizationManager.Instance.GATData.Get("PlunderRewardChild.cs_15") + "");
            var redManager = AppRoot.GetInstance<RedPointManager>();
            // The red point is recomputed after the progress is saved.
            bool isRed = redManager.CheckPlunderRewardRedPoint();
            redManager.PlunderRedPoint = isRed;
            BrtGet.SetActive(false);
            BrtDejaGet.SetActive(true);
        }

        return;
    }
}
