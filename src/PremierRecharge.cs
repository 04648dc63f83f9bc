/*
 * A popup for the first-recharge reward. Show reads config 16 and the "type1_4" progress, keeps
 * the first non-zero bussiness id, writes the activity period, shows the first reward through
 * Enfant, and sets the claim button from first_charge. A value of 1 means claimable with the
 * effect on, 2 means claimed, and 0 means greyed out and disabled. Claiming requests reward 16;
 * the response updates props, resources and heroes, shows the rewards, stores first_charge 2 and
 * refreshes a red point.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class PremierRecharge : PopUIPanel
{
    public UILabel Time;
    public EnfantDePremierRecharge Enfant;
    public GameObject[] Brt;
    public GameObject Effect;
    private int m_bussid;
    private int m_num;

    public void Show()
    {
        if (LocalStoreData.SOperator.GetInt("type16") == 1)
        {
            var res1 = LocalStoreData.SOperator.GetString("BussinessData16");
            var Bussines1 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(res1, true);

            if (LocalStoreData.SOperator.HasKey("type1_4"))
            {
                var res2 = LocalStoreData.SOperator.GetString("type1_4");
                var Bussines2 = LitJson.JsonMapper.ToObject<BussinessInfoRes>(res2, true);
                OnGetBussinessDataRes(Bussines1, Bussines2);
            }
        }
    }

    private void OnGetBussinessDataRes(ConfigBussinessDataRes obj1, BussinessInfoRes obj2)
    {
        if (obj1.config != null)
        {
            foreach (var _config in obj1.config)
            {
                // The id of the first config entry with a non-zero bussiness_id is used for
                // claiming. If there is none, m_bussid keeps its previous value, which starts at
                // 0.
                if (_config.Value.bussiness_id != 0)
                {
                    m_bussid = _config.Value.bussiness_id;
                    break;
                }
            }
        }

        string startTime = obj1.infos.startTime;
        // startTime must be at least 10 characters in YYYY-MM-DD form. Year is read from positions
        // 0 to 3, month from 5 and 6, and day from 8 and 9. endTime is read the same way.
        string startyearmonthday = startTime.Substring(0, 10);
        string startyeartime = startyearmonthday.Substring(0, 4);
        string startmonthtime = startyearmonthday.Substring(5, 2);
        string startdaytime = startyearmonthday.Substring(8, 2);

        string endTime = obj1.infos.endTime;
        // A null endTime gives an open-ended period text.
        if (endTime == null)
        {
            Time.text = startyeartime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_0") + " " + startmonthtime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_1") + " " + startdaytime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_2") + "   -  無期限";

        }
        else
        {
            string endyearmonthday = endTime.Substring(0, 10);
            string endyeartime = endyearmonthday.Substring(0, 4);
            string endmonthtime = endyearmonthday.Substring(5, 2);
            string enddaytime = endyearmonthday.Substring(8, 2);
            Time.text = startyeartime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_4") + " " + startmonthtime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_5") + " " + startdaytime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_6") + "   -  " + endyeartime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_7") + " " + endmonthtime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_8") + " " + enddaytime + " " + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_9") + " ";
        }
        
        // Only the first reward value is shown. If it is null, the method returns before the
        // buttons and the effect are set.
        foreach (var type in obj1.rewards.Values)
        {
            if (type == null)
                return;
            Enfant.Show(type);
            break;
	    }

        // first_charge values other than 0, 1 and 2 leave the buttons untouched.
        if (obj2.first_charge == 1)
        {
            Effect.SetActive(true);
        }
        else if(obj2.first_charge == 2)
        {
            Brt[0].SetActive(false);
            Brt[1].SetActive(true);
            Effect.SetActive(false);
        }
        else if (obj2.first_charge == 0)
        {
            Brt[0].GetComponent<UISprite>().Greyed = true;
            Brt[0].GetComponent<Collider>().enabled = false;
            Effect.SetActive(false);
        }
    }

    public void OnBrtClickGetReward()
    {
        var networkManager = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(networkManager.GetBussinessReward(m_bussid.ToString(), 16, OnGetBussinessRewardRes));
    }

    private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
    {
        if (obj == null)
        {
            return;
        }

        var items = obj.reward.items;
        // Each entry is the returned item_count minus the count already held. For example, holding
        // 3 with a returned count of 5 shows 2 in the reward display.
        var counts = new List<int>();
        if (items != null)
        {
            foreach (var item in items)
            {
                int count = PlayerData.GetCountByBindex(item.b_index);
                counts.Add(item.item_count - count);
                PlayerData.AddProp(item);
            }
        }

        var pr = new PackageReward
        {
            items = items,
            itemCounts = counts,
            gold = obj.reward.Gold,
            wine = obj.reward.wine,
            gold2 = obj.reward.Ingot
        };
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowManyItem(pr, obj.reward.general);
        AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("PremierRecharge.cs_10") + "");
        // The reward amounts are passed to PlayerData.Cost as negated values.
        var cost = new PlayerCost
        {
            Gold = -obj.reward.gold,
            Food = -obj.reward.wine,
            Ingot = -obj.reward.Ingot
        };

        PlayerData.Cost(cost);
        if (obj.reward.items != null)
        {
            // Each item that is already held has its count set to the returned item_count. Items
            // not yet held are added.
            foreach (var item in obj.reward.items)
            {
                var prop = PlayerData.GetPropByIndex(item.b_index);
                if (prop != null)
                {
                    PlayerData.PropCountChangeTo(prop, item.item_count);
                }
                else
                {
                    PlayerData.AddProp(item);
                }
            }
        }

        if (obj.reward.general != null)
        {
            var heroData = PlayerData.GetRedHero(obj.reward.general.general_id);
            // The general is added only if the player does not already have that hero.
            if (heroData == null)
            {
                PlayerData.AddHero(new GameData.RedHeroBattleData(obj.reward.general));
            }
        }
        Brt[0].SetActive(false);
        Brt[1].SetActive(true);
        Effect.SetActive(false);

        // Reads the stored progress again and saves it with first_charge 2, so the next Show
        // displays the claimed state.
        string res2 = LocalStoreData.SOperator.GetString("type1_4");
        var Bussines2 = LitJson.JsonMapper.ToObject<BussinessInfoRes>(res2, true);
        Bussines2.first_charge = 2;
        var value = LitJson.JsonMapper.ToJson(Bussines2);
        LocalStoreData.SOperator.SetString("type1_4", value);
        var manager1 = AppRoot.GetInstance<RedPointManager>();
        manager1.PremierRechargeRewardRedPoint = manager1.CheckPlunderRewardRedPoint();
    }

    public void OnBrtClickClose()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
        Close();
    }

    public void OnBrtClickRecharge()
    {
        // Sends the player to the VIP screen to recharge and closes this popup.
        GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
        Close();
    }
}
