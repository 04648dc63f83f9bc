/*
 * Drives one row of the spending-goal activity (type 19), whose reward is claimed straight from
 * the row. Show reads target_id as the progress key, sets the state and progress text from the
 * server info, then fills up to five reward slots from the matching reward entry. OnBrtClickGet
 * requests the reward. OnGetBussinessRewardRes applies it to player data, records the business id
 * under reward_19 in the locally stored "type1_4" JSON, refreshes the red point and calls
 * SetState. BrtClickLookChildInfo uses the slot ids that ShowItems stored to open item tips.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System;

public class Active4 : MonoBehaviour
{
    // 不同消费需求的直接领取奖励
    const int Type = 19;
    public UILabel Fois;
    public GameObject[] State;//不可领取0--可领取1--已领取 2
    int m_bussid;
    int m_rewardid;
    int m_donevalue;
    /// <summary>
    /// Progress key copied from config.target_id. It selects the value read from progress and, for
    /// 1 to 3, the localized prefix of the progress text.
    /// </summary>
    int m_type;
    public UISprite[] Icon;//5个图片container
    public UISprite[] Frame;      //5个边框container
    public GameObject[] Items;//5个item，显示icon,frame,count
    public UILabel[] Counts;

    public GameObject[] Itemsdata;//5个item，显示icon,frame,count

    /// <summary>
    /// Cleared when reward_19 already lists this business id, which sends ShowState down the
    /// claimed branch.
    /// </summary>
    bool m_canget = true;
    /// <summary>
    /// ShowItems appends ids in slot order for general, currency and prop slots.
    /// BrtClickLookChildInfo reads the list by position.
    /// </summary>
    private readonly System.Collections.Generic.List<string> m_itemid = new System.Collections.Generic.List<string>();
    public void Show(BussinessInfoConfig config, System.Collections.Generic.Dictionary<string, BussinessReward> rewards, BussinessInfoRes obj2)
    {
        m_type = config.target_id;
        m_bussid = config.bussiness_id;
        m_rewardid = config.reward_id;
        m_donevalue = config.done_value;
        // 判定是否可领取->
        // 是否可领取
        ShowState(obj2);
        ShowItems(rewards);
    }

    void ShowState(BussinessInfoRes obj2)
    {
        if (obj2.reward_19 != null)
        {
            foreach (var dic in obj2.reward_19)
            {
                if(dic.Key==m_bussid)
                {
                    m_canget = false;
                }
            }
        }
        // Claimed rows still show progress. The value for m_type defaults to 0 when progress or
        // its key is missing, and it is capped at done_value, so 120 against 100 reads (100/100).
        if (!m_canget)//已领取
        {
            State[2].SetActive(true);
            int _v = 0;
            if (obj2.progress != null)
            {
                if (obj2.progress.ContainsKey(m_type))
                {
                    _v = obj2.progress[m_type];
                }
            }

            string t = string.Empty;
            // Only target ids 1, 2 and 3 get a prefix. Any other id leaves t empty, so the text
            // starts with the next localized string.
            switch (m_type)
            {
                case 1:
                    t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_0") + "";
                    break;
                case 2:
                    t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_1") + "";
                    break;
                case 3:
                    t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_2") + "";
                    break;
            }
            if(_v>=m_donevalue)
            {
                _v = m_donevalue;
            }
            Fois.text = t + ""+LocalizationManager.Instance.GATData.Get("Active4.cs_3")+"：("+ _v + "/" + m_donevalue + ")";
            return;
        }
        if (m_canget)
        {
            SetType(obj2.progress);//上线所有不可领取
        }
    }


    /// <summary>
    /// Sets the unclaimed state. A progress value at or above done_value shows claimable; a lower
    /// value or a missing key shows unclaimable. For example, 40 of 100 gives State[0] and the text
    /// (40/100). The localized strings here use separate keys from the claimed branch in ShowState.
    /// </summary>
    void SetType(Dictionary<int, int> progress)
    {
        int _v = 0;
        if (progress != null && progress.ContainsKey(m_type))
        {
            _v = progress[m_type];
            if (_v >= m_donevalue)
            {
                State[1].SetActive(true);
            }
            else if (_v < m_donevalue)
            {
                State[0].SetActive(true);
            }
        }
        else
        {
            State[0].SetActive(true);
        }
        string t = string.Empty;
        switch (m_type)
        {
            case 1:
                t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_4") + "";
                break;
            case 2:
                t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_5") + "";
                break;
            case 3:
                t = "" + LocalizationManager.Instance.GATData.Get("Active4.cs_6") + "";
                break;
        }
        if (_v >= m_donevalue)
        {
            _v = m_donevalue;
        }
        Fois.text = t + ""+LocalizationManager.Instance.GATData.Get("Active4.cs_7")+"：("+ _v + "/" + m_donevalue + ")";
      
    }



    /// <summary>
    /// Only the reward entry whose key equals reward_id as a string is used. Slots fill in a fixed
    /// order, each taking the next index _c: hero, gold, wine, gold2, then each item id. Once five
    /// slots are used the method returns and the rest are dropped. Hero and currency slots get
    /// fixed frames and a disabled collider, while prop slots forward their events to the
    /// grandparent of this row.
    /// </summary>
    void ShowItems(System.Collections.Generic.Dictionary<string, BussinessReward> rewards)
    {
        foreach (var dic in rewards)
        {
            if (dic.Key == m_rewardid.ToString())
            {
                int _c = 0;//循环次数
                // A general_id of null or "-1" means there is no hero. The hero icon is the
                // ModelConfigItem ID.
                if (dic.Value.general_id != "-1" && dic.Value.general_id != null)
                {
                    if (_c >= 5)
                    {
                        return;
                    }
                    m_itemid.Add(dic.Value.general_id);
                    Items[_c].SetActive(true);
                    Items[_c].GetComponent<Collider>().enabled = false;
                    ModelConfigItem mConf = ConfigManager.GetConfig<ModelConfigItem>(dic.Value.general_id);
                    Icon[_c].spriteName = mConf.ID;
                    Frame[_c].spriteName = "frame6";
                    Counts[_c].text = string.Empty;
                    _c++;
                }
                if (dic.Value.gold > 0)
                {
                    if (_c >= 5)
                    {
                        return;
                    }
                    // Currency slots use fixed ids. These ids also go into m_itemid, so
                    // BrtClickLookChildInfo can recognize and skip them.
                    m_itemid.Add("5500003");
                    Items[_c].SetActive(true);
                    Items[_c].GetComponent<Collider>().enabled = false;
                    Icon[_c].spriteName = "5500003";
                    Frame[_c].spriteName = "frame1";
                    Counts[_c].text = dic.Value.gold.ToString();
                    _c++;
                }
                if (dic.Value.wine > 0)
                {
                    if (_c >= 5)
                    {
                        return;
                    }
                    m_itemid.Add("5500002");
                    Items[_c].SetActive(true);
                    Items[_c].GetComponent<Collider>().enabled = false;
                    Icon[_c].spriteName = "5500002";
                    Frame[_c].spriteName = "frame1";
                    Counts[_c].text = dic.Value.wine.ToString();
                    _c++;
                }
                if (dic.Value.gold2 > 0)
                {
                    if (_c >= 5)
                    {
                        return;
                    }
                    m_itemid.Add("5500001");
                    Items[_c].SetActive(true);
                    Items[_c].GetComponent<Collider>().enabled = false;
                    Icon[_c].spriteName = "5500001";
                    Frame[_c].spriteName = "frame1";
                    Counts[_c].text = dic.Value.gold2.ToString();
                    _c++;
                }
                if (dic.Value.item_ids != null)
                {
                    int i = 0;
                    // i runs in step with item_ids, so counts[i] gives the count for the same
                    // item. When counts is null, the slot's count label is left unchanged.
                    foreach (var item in dic.Value.item_ids)
                    {
                        if (_c >= 5)
                        {
                            return;
                        }
                        m_itemid.Add(item);
                        PropConfigItem _mConf = ConfigManager.GetConfig<PropConfigItem>(item);
                        Items[_c].SetActive(true);
                        Items[_c].SetActive(true);
                        Items[_c].GetComponent<UIForwardEvents>().target = transform.parent.parent.gameObject;
                        Icon[_c].spriteName = _mConf.Icon;
                        // Prop ids starting with 4200 get the framepis frame. Other ids use
                        // "frame" plus the PropConfigItem Grade, e.g. Grade 4 gives frame4. Ids
                        // shorter than four characters make Substring throw.
                        if (item.Substring(0, 4) == "4200")
                        {
                            Frame[_c].spriteName = "framepis";
                        }
                        else
                        {
                            Frame[_c].spriteName = "frame" + _mConf.Grade;
                        }
                        if (dic.Value.counts != null)
                        {
                            Counts[_c].text = dic.Value.counts[i];
                        }
                        _c++;
                        i++;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置状态不可领取
    /// </summary>
    public void SetState()
    {
        // Runs after a successful claim. It refreshes the type19 red point on the activity center
        // found by scene path and leaves only the claimed marker showing.
        ActivityCenter ac = GameObject.Find("/UI/Camera/Panel/activitycenterui").GetComponent<ActivityCenter>();
        ac.CheckRedPoint("type19");
        State[2].SetActive(true);
        State[0].SetActive(false);
        State[1].SetActive(false);
    }
    public void OnBrtClickGet()
    {
        NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
        // The request runs as a coroutine on this component, with OnGetBussinessRewardRes as its
        // callback.
        StartCoroutine(nm.GetBussinessReward(m_bussid.ToString(), Type, OnGetBussinessRewardRes));
    }
    private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
    {
        // A null response applies nothing, and the row keeps its current state.
        if (obj == null)
        {
            return;
        }
        // 服务器返回的reward信息格式有点坑爹 需要要自己来转换
        var countList = new List<int>();
        var items = obj.reward.items;
        if (items != null)
        {
            foreach (var data in items)
            {
                // The count held before AddProp is subtracted from the server's item_count, so
                // countList holds the gain for each item; e.g. 3 held and 8 reported gives 5.
                // Swapping these two calls would change the result.
                int __count = PlayerData.GetCountByBindex(data.b_index);
                countList.Add(data.item_count - __count);
                PlayerData.AddProp(data);
            }
        }

        // Builds the payload for the popup; items and countList stay index-aligned.
        PackageReward srb = new PackageReward
        {
            items = items,
            itemCounts = countList,
            gold = obj.reward.Gold,
            wine = obj.reward.wine,
            gold2 = obj.reward.Ingot
        };

        // 奖励显示到界面上->
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowManyItem(srb, obj.reward.general);

        // 更新玩家身上资源状况
        var pc = new PlayerCost();
        // The reward amounts go into a PlayerCost negated, and that cost is passed to
        // PlayerData.Cost in one call.
        pc.Gold += -obj.reward.gold;
        pc.Food += -obj.reward.wine;
        pc.Ingot += -obj.reward.Ingot;
        PlayerData.Cost(pc);

        if (obj.reward.items != null)
        {
            // Second pass over the same items: an existing bag entry has its count set to
            // item_count, otherwise the prop is added.
            foreach (var data in obj.reward.items)
            {
                GameData.BagPropData pData = PlayerData.GetPropByIndex(data.b_index);
                if (pData != null)
                {
                    PlayerData.PropCountChangeTo(pData, data.item_count);
                }
                else
                {
                    PlayerData.AddProp(data);
                }
            }
        }

        if (obj.reward.general != null)
        {
            // The reward hero is added only when the player has no hero with that general_id yet.
            var serRHData = PlayerData.GetRedHero(obj.reward.general.general_id);
            if (serRHData == null)
            {
                PlayerData.AddHero(new GameData.RedHeroBattleData(obj.reward.general));
            }
        }

        // 存储领奖状态->
        BussinessInfoRes res = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);

        if (res.reward_19 == null)
        {
            res.reward_19 = new Dictionary<int, string>();
        }

        res.reward_19.Add(m_bussid, string.Empty);

        // 以字符串的形式存储到本地
        var strr = JsonMapper.ToJson(res);
        LocalStoreData.SOperator.SetString("type1_4", strr);

        // 飘字
        AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("Active4.cs_8") + "");

        var rpManager = AppRoot.GetInstance<RedPointManager>();
        // The red point flag is recomputed with CheckActive19RedPoint once the local record has
        // been saved.
        rpManager.Active19RedPoint = rpManager.CheckActive19RedPoint();

        SetState();
    }
    public void BrtClickLookChildInfo(GameObject sender)
    {

        // Slot names "1" to "4" map to m_itemid entries 0 to 3, and there is no case for a fifth
        // slot. Entries holding one of the three currency ids open nothing. Other entries are
        // looked up as PropConfigItem: PropType 1 opens the equipment tip and any other type opens
        // the prop tip, both for a ModelPropData built with 1 and 1. The list must hold an entry
        // at the index used.
        switch (sender.name)
        {
            case "1":
                if (m_itemid[0] != "5500003" && m_itemid[0] != "5500002" && m_itemid[0] != "5500001")
                {
                    GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                    PropConfigItem boxPConfigItem = ConfigManager.GetConfig<PropConfigItem>(m_itemid[0]);
                    GameData.ModelPropData p = new GameData.ModelPropData(m_itemid[0], 1, 1);
                    if (boxPConfigItem.PropType == 1)
                    {
                        ui.ShowEquipTip(p);
                    }
                    else
                    {
                        ui.ShowPropTip(p);
                    }
                }
                break;
            case "2":
                if (m_itemid[1] != "5500003" && m_itemid[1] != "5500002" && m_itemid[1] != "5500001")
                {
                    GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                    PropConfigItem boxPConfigItem = ConfigManager.GetConfig<PropConfigItem>(m_itemid[1]);
                    GameData.ModelPropData p = new GameData.ModelPropData(m_itemid[1], 1, 1);
                    if (boxPConfigItem.PropType == 1)
                    {
                        ui.ShowEquipTip(p);
                    }
                    else
                    {
                        ui.ShowPropTip(p);
                    }
                }
                break;
            case "3":
                if (m_itemid[2] != "5500003" && m_itemid[2] != "5500002" && m_itemid[2] != "5500001")
                {
                    GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                    PropConfigItem boxPConfigItem = ConfigManager.GetConfig<PropConfigItem>(m_itemid[2]);
                    GameData.ModelPropData p = new GameData.ModelPropData(m_itemid[2], 1, 1);
                    if (boxPConfigItem.PropType == 1)
                    {
                        ui.ShowEquipTip(p);
                    }
                    else
                    {
                        ui.ShowPropTip(p);
                    }
                }
                break;
            case "4":
                if (m_itemid[3] != "5500003" && m_itemid[3] != "5500002" && m_itemid[3] != "5500001")
                {
                    GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                    PropConfigItem boxPConfigItem = ConfigManager.GetConfig<PropConfigItem>(m_itemid[3]);
                    GameData.ModelPropData p = new GameData.ModelPropData(m_itemid[3], 1, 1);
                    if (boxPConfigItem.PropType == 1)
                    {
                        ui.ShowEquipTip(p);
                    }
                    else
                    {
                        ui.ShowPropTip(p);
                    }
                }
                break;
        }
    }
}
