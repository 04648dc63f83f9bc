/*
 * When the type12 flag is 1 and progress is stored under "type1_4", shows the player's PVP count
 * and the activity end time. It then fills one PlunderRewardChild per config entry, passing that
 * entry's reward, its required done_value, its id and the player's progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;

public class PlunderReward : PopUIPanel
{
    public UILabel PvpTime;
    public UILabel Time;
    public PlunderRewardChild[] Child;
    private int m_lv = 0;
    private int m_viplv = 0;
    private List<int> m_x = null;

    public void Show()
    {
        if (LocalStoreData.SOperator.GetInt("type12") == 1)
        {
            var res1 = LocalStoreData.SOperator.GetString("BussinessData12");
            ConfigBussinessDataRes Bussines1 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(res1, true);

            if (LocalStoreData.SOperator.HasKey("type1_4"))
            {
                string res2 = LocalStoreData.SOperator.GetString("type1_4");
                BussinessInfoRes Bussines2 = LitJson.JsonMapper.ToObject<BussinessInfoRes>(res2, true);
                PvpTime.text = Bussines2.pvp_count.ToString();
                OnGetBussinessDataRes(Bussines1, Bussines2);
            }
        }  
    }

    private void OnGetBussinessDataRes(ConfigBussinessDataRes obj1, BussinessInfoRes obj2)
    {
        int i = 0;
        int i2 = 0;
        if (obj1.infos.endTime != null)
        {
            Time.text = obj1.infos.endTime;
        }
        var sortedList = obj1.config.Values.ToList();
        // Config entries are sorted by ascending bussiness_id, so children are filled in id order
        // whatever order the dictionary holds.
        sortedList.Sort((x1, x2) => x1.bussiness_id.CompareTo(x2.bussiness_id));
        foreach (var infos1 in sortedList)
        {
            int bussId = infos1.bussiness_id;
            int doneValue = infos1.done_value;
            // With no rewards map, no child is filled. Otherwise Child must have at least as many
            // entries as config does.
            if (obj1.rewards != null)
            {
                // The reward is looked up by reward_id as a string, and a missing key throws. Each
                // child GameObject is renamed to its bussiness id.
                var reward = obj1.rewards[infos1.reward_id.ToString()];
                Child[i].gameObject.name = bussId.ToString();
                Child[i].Show(reward, obj2, doneValue, bussId);
                i++;
                i2++;
            }
        }
    }

    public void OnBrtClickClose()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
        Close();
    }
}
