/*
 * Runs an activity page with three claimable counters, stored under keys 20, 100 and 250 of a
 * cached food dictionary. Each counter is tied to one Num label and one Brt entry. InitActive
 * reads the open flag and the cached JSON from LocalStoreData, and OnGetBussinessInfo20 turns that
 * data into label text and Brt states. A BrtGetType method sends one claim request, and its
 * callback OnGetIllusionFoodRes applies the reward to PlayerData, shows it, lowers the claimed
 * counter in the cached JSON and writes it back. m_type carries the claimed key from the request
 * to the callback.
 */
using System.Collections.Generic;

using UnityEngine;

public class ActivePage6 : ActivityPagePanel {
    public UILabel EndTime6;

    public UILabel Num1;
    public UILabel Num2;
    public UILabel Num3;
    
    /// <summary>
    /// Index 0, 1 and 2 pair with keys 20, 100 and 250 and with Num1, Num2 and Num3. An entry is
    /// greyed and its Collider turned off whenever its counter can't be claimed.
    /// </summary>
    public UISprite[] Brt;

    /// <summary>
    /// Key of the latest claim (20, 100 or 250). OnGetIllusionFoodRes lowers only the counter this
    /// key names, and any other value changes no counter.
    /// </summary>
    int m_type;
    protected override void InitActive() {

        if (LocalStoreData.SOperator.GetInt("type20") == 1) {//活动是否开启
            ConfigBussinessDataRes configObj = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData20"));
            // If the flag is 1 but no type1_4 entry is cached, the page is left as it is. Only a
            // flag other than 1 zeroes the labels and locks all three Brt entries.
            if (LocalStoreData.SOperator.HasKey("type1_4")) {
                BussinessInfoRes obj2 = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"));
                OnGetBussinessInfo20(configObj, obj2);
            }
        }
        else {
            Num1.text = "0";
            Num2.text = "0";
            Num3.text = "0";
            Brt[0].Greyed = true;
            Brt[0].gameObject.GetComponent<Collider>().enabled = false;
            Brt[1].Greyed = true;
            Brt[1].gameObject.GetComponent<Collider>().enabled = false;
            Brt[2].Greyed = true;
            Brt[2].gameObject.GetComponent<Collider>().enabled = false;
        }
    }

    void OnGetBussinessInfo20(ConfigBussinessDataRes obj, BussinessInfoRes obj2) {
        // The end date is the first 10 characters of infos.endTime, shown after a localized label
        // and a full-width colon.
        EndTime6.text =  string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage6.cs_0") + "：  " + obj.infos.endTime.Substring(0, 10);

        // A null food dictionary goes to the else branch, which shows 0 on all three labels and
        // locks every Brt entry.
        Dictionary<int, int> tempDi = obj2.food;
        if (tempDi != null) {
            // The labels are reset first, so a key missing from the dictionary shows 0 rather than
            // an older value.
            Num1.text = "0";
            Num2.text = "0";
            Num3.text = "0";
            if (tempDi.ContainsKey(20))
            {
                Num1.text = tempDi[20].ToString();
            }
            if (tempDi.ContainsKey(100))
            {
                Num2.text = tempDi[100].ToString();
            }
            if (tempDi.ContainsKey(250))
            {
                Num3.text = tempDi[250].ToString();
            }
            // A Brt entry is unlocked only when its key exists and its count is above 0. For
            // example, food {20: 2, 100: 0} unlocks Brt[0] and locks Brt[1] and Brt[2].
            if (obj2.food.ContainsKey(20)) {
                if (obj2.food[20] > 0) {
                    Brt[0].Greyed = false;
                    Brt[0].gameObject.GetComponent<Collider>().enabled = true;
                }
                else {
                    Brt[0].Greyed = true;
                    Brt[0].gameObject.GetComponent<Collider>().enabled = false;
                }
            }
            else {
                Brt[0].Greyed = true;
                Brt[0].gameObject.GetComponent<Collider>().enabled = false;
            }


            if (obj2.food.ContainsKey(100))
            {
                if (obj2.food[100] > 0)
                {
                    Brt[1].Greyed = false;
                    Brt[1].gameObject.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    Brt[1].Greyed = true;
                    Brt[1].gameObject.GetComponent<Collider>().enabled = false;
                }
            }
            else
            {
                Brt[1].Greyed = true;
                Brt[1].gameObject.GetComponent<Collider>().enabled = false;
            }

            if (obj2.food.ContainsKey(250))
            {
                if (obj2.food[250] > 0)
                {
                    Brt[2].Greyed = false;
                    Brt[2].gameObject.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    Brt[2].Greyed = true;
                    Brt[2].gameObject.GetComponent<Collider>().enabled = false;
                }
            }
            else
            {
                Brt[2].Greyed = true;
                Brt[2].gameObject.GetComponent<Collider>().enabled = false;
            }

        }
        else {
            Num1.text = "0";
            Num2.text = "0";
            Num3.text = "0";
            Brt[0].Greyed = true;
            Brt[0].gameObject.GetComponent<Collider>().enabled = false;
            Brt[1].Greyed = true;
            Brt[1].gameObject.GetComponent<Collider>().enabled = false;
            Brt[2].Greyed = true;
            Brt[2].gameObject.GetComponent<Collider>().enabled = false;
        }
    }

    public void BrtGetType1() {
        // The Collider stays off until OnGetIllusionFoodRes turns it back on, so this entry can't
        // be clicked again while its request is pending.
        Brt[0].gameObject.GetComponent<Collider>().enabled = false;
        // m_type is set here and again inside the callback, so the callback lowers the counter of
        // the request that answered even if another claim began meanwhile.
        m_type = 20;
        var networkMgr = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(networkMgr.GetConfigillusionFood(20, 20, (obj)=> { m_type = 20; OnGetIllusionFoodRes(obj); }));
    }


    /// <summary>
    /// Same flow as BrtGetType1, for key 100 and Brt[1].
    /// </summary>
    public void BrtGetType2() {
        Brt[1].gameObject.GetComponent<Collider>().enabled = false;
        m_type = 100;
        var networkMgr = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(networkMgr.GetConfigillusionFood(20, 100, (obj) => { m_type = 100; OnGetIllusionFoodRes(obj); }));
    }

    /// <summary>
    /// Same flow as BrtGetType1, for key 250 and Brt[2].
    /// </summary>
    public void BrtGetType3() {
        Brt[2].gameObject.GetComponent<Collider>().enabled = false;
        m_type = 250;
        var networkMgr = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(networkMgr.GetConfigillusionFood(20, 250, (obj) => { m_type = 250; OnGetIllusionFoodRes(obj); }));
    }

    void OnGetIllusionFoodRes(IllusionFood obj) {


       SerData.SerRedHeroData heroInfo =  null;
       List<int> coutList = new List<int>();
       List<SerData.SerBagPropData> pd = obj.items;
       foreach (var item in pd)
        { 
            // coutList records the amount gained. The value GetCountByBindex gives for b_index is
            // read before AddProp and subtracted from item_count, so values 3 and 5 put 2 in the
            // list.
            int dir = PlayerData.GetCountByBindex(item.b_index);
            coutList.Add(item.item_count - dir);
            PlayerData.AddProp(item);
        }
        // Only the first entry of generals, if there is one, goes to ShowManyItem. A null or empty
        // list leaves heroInfo null.
        var heroList = obj.generals;
        if (heroList != null)
        {
            foreach (var item in obj.generals)
            {
                heroInfo = item;
                break;
            }
        }

        //物品展示
        PackageReward pack = new PackageReward()
        {
            items = pd,
            itemCounts = coutList,
            gold =obj.gold
        };
        var uiMgr = AppRoot.GetInstance<GameUIManager>();

        uiMgr.ShowManyItem(pack, heroInfo);

        //金币
        PlayerCost cost = new PlayerCost();
        // The reward gold is negated before PlayerData.Cost, so a positive amount goes in as a
        // negative cost.
        cost.Gold = -obj.gold;
        PlayerData.Cost(cost);


            //物品
        foreach (var configObj in obj.items) {
            // A prop already held has its count set to item_count from the response; a prop not
            // held is added.
            GameData.BagPropData playerProp = PlayerData.GetPropByIndex(configObj.b_index);
            if (playerProp != null) {
                PlayerData.PropCountChangeTo(playerProp, configObj.item_count);
            }
            else {
                PlayerData.AddProp(configObj);
            }
        }

        // The cached type1_4 JSON is read again, changed and stored back, so the next InitActive
        // sees the lowered counter.
        var bussObj = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"));
        if (bussObj != null) {
            
            // Example: with food[100] at 1, a claim from BrtGetType2 brings it to 0, shows 0 on
            // Num2, and leaves Brt[1] greyed with its Collider off. Starting at 2, it shows 1 and
            // the Collider is turned back on.
            if (m_type == 20) {
                bussObj.food[20] = bussObj.food[20] - 1;
                Num1.text = bussObj.food[20].ToString();
                Brt[0].gameObject.GetComponent<Collider>().enabled = true;
                if (bussObj.food[20] <= 0)
                {
                    Brt[0].gameObject.GetComponent<Collider>().enabled = false;
                    Brt[0].Greyed = true;
                }
            }
            else if (m_type == 100) {
                bussObj.food[100] = bussObj.food[100] - 1;
                Num2.text = bussObj.food[100].ToString();
                Brt[1].gameObject.GetComponent<Collider>().enabled = true;
                if (bussObj.food[100] <= 0)
                {
                    Brt[1].gameObject.GetComponent<Collider>().enabled = false;
                    Brt[1].Greyed = true;
                }
            }
            else if (m_type == 250) {
                bussObj.food[250] = bussObj.food[250] - 1;
                Num3.text = bussObj.food[250].ToString();
                Brt[2].gameObject.GetComponent<Collider>().enabled = true;
                if (bussObj.food[250] <= 0)
                {
                    Brt[2].gameObject.GetComponent<Collider>().enabled = false;
                    Brt[2].Greyed = true;
                }
            }


            string json = LitJson.JsonMapper.ToJson(bussObj);
            LocalStoreData.SOperator.SetString("type1_4", json);
            var redMgr = AppRoot.GetInstance<RedPointManager>();
            // The red point flag is refreshed only after the new counters are stored. The activity
            // center is then asked to recheck the type20 page.
            redMgr.Active20RedPoint = redMgr.CheckActive20RedPoint();
        }

        // The activity center is looked up by an absolute scene path each time a claim completes.
        ActivityCenter _center = GameObject.Find("/UI/Camera/Panel/activitycenterui").GetComponent<ActivityCenter>();
        _center.CheckRedPoint("type20");
    }


    public void OnBrtClickRule()
    {
        // The rule text joins four localized strings, with a full-width comma and a full-width
        // period between them.
        string text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage6.cs_1") + "，" + LocalizationManager.Instance.GATData.Get("ActivePage6.cs_2") + "。" + LocalizationManager.Instance.GATData.Get("ActivePage6.cs_3") + "，" + LocalizationManager.Instance.GATData.Get("ActivePage6.cs_4") + "。";

        var uiMgr = AppRoot.GetInstance<GameUIManager>();
        uiMgr.ShowRule(text);
    }
}
