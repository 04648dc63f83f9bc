/*
 * Reward-box popup for one stage. Show reads the RewardConfigItem for the given index to display
 * food and gold scaled by player level, and keeps the map object. The first click on a card maps
 * the card to a slot and requests the reward. The response credits the first item, records the
 * stage in the shared fetch_info (which BcMapField uses to paint boxes), and fills the chosen slot
 * with the real item. The other slots get random filler items shown a second later. Closing sends
 * "Init" to the map so it repaints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SerData;




public class BoxContrl : PopUIPanel
{
    public GameObject bx;
    public List<GameObject> Card;
    public GameObject m_centerBg;
    public GameObject m_leftBg;
    public GameObject m_rightBg;
    public UILabel Lable1;
    public UILabel Lable2;
    public List<GameObject> Sprite;
    public GameObject Bg1;
    public List<Animator> items = new List<Animator>();
    public BcPriceUI[] m_bcPrice;

    /// <summary>
    /// 服务器返回的价格数据
    /// </summary>
    private BurningPriceData m_bcd;

    /// <summary>
    /// 发送消息的对象
    /// </summary>
    private GameObject SendObj;

    private bool IsClick;
    private int getBoxIndex;
    private int m_index;

    private List<PriceData> prices = new List<PriceData>();

    public void Show(GameObject obj, int index)
    {

        SendObj = obj;

        BattleManager cp = AppRoot.GetInstance<BattleManager>();


        RewardConfigItem c = ConfigManager.GetConfig<RewardConfigItem>(index);


        getBoxIndex = index;
        // Gold scales with player level, e.g. Gold 50 at level 20 gives "1000". It goes into
        // Lable2, which Onbtn parses back and charges.
        string d = (c.Gold * PlayerData.Lv).ToString();
        string e = c.Food.ToString();

        InLable(e, d);

    }




    public void OnClick(GameObject sender)
    {
        // IsClick becomes true after the first click and nothing in this class sets it back, so
        // later clicks send no request.
        if (!IsClick)
        {
            {            
                NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                BattleManager bm = AppRoot.GetInstance<BattleManager>();

                m_index = -1;

                // Depends on the prefab layout: the clicked object sits three levels below an
                // object named "1", "2" or "3". Any other name leaves m_index at -1, so no slot
                // shows the real item and every slot gets filler.
                string parentName = sender.transform.parent.parent.parent.name;

                switch (parentName)
                {
                    case "1":
                        m_index = 0;
                        break;
                    case "2":
                        m_index = 1;
                        break;
                    case "3":
                        m_index = 2;
                        break;
                }
                StartCoroutine(net.FetchReward(getBoxIndex, OnGetRewardInfo));
            }
        }

        this.IsClick = true;

    }

    private IEnumerator WaitPlay(Animator item, int i)
    {
        yield return new WaitForSeconds(i);
        item.enabled = true;
        Bg1.SetActive(false);
    }
    /// <summary>
    /// Assumes items has at least one entry. fetch_info is created on first use, and Dictionary.Add
    /// throws if the same stage index is added twice.
    /// </summary>
    private void OnGetRewardInfo(BurningPriceData obj)
    {
        m_bcd = obj;

        PlayerData.AddProp(obj.items[0]);

        BattleManager bm = AppRoot.GetInstance<BattleManager>();
        if (bm.BurningInfo.fetch_info == null)
        {
            bm.BurningInfo.fetch_info = new Dictionary<string, int>();
        }
        bm.BurningInfo.fetch_info.Add(obj.index.ToString(), 1);
        // items, Card and m_bcPrice are indexed by the same i, so they must line up slot for slot.
        for (int i = 0; i < items.Count; i++)
        {
            Animator item = items[i];
            if (i == m_index)
            {
                SetPriceData(i);
                Card[i].GetComponent<UISprite>().spriteName = "1_0011_5";
     
                item.enabled = true;

            }
            else
            {
                SetOtherPrice(i);

                // Slots that were not chosen start their animation after one second; WaitPlay also
                // hides Bg1.
                StartCoroutine(WaitPlay(item, 1));
            }
        }

    }
    /// <summary>
    /// Fills prices through InitPriceData, then shows one random entry and removes it.
    /// InitPriceData adds two entries and prices is not cleared here, so entries left from earlier
    /// calls remain candidates.
    /// </summary>
    private void SetOtherPrice(int idx)
    {
        InitPriceData();

        //随机出物品
        int temp = UnityEngine.Random.Range(0, prices.Count);

        //找到该道具
        string iconid = prices[temp].IconId;
        PropConfigItem c = ConfigManager.GetConfig<PropConfigItem>(iconid);
        string name = c.Name;


        m_bcPrice[idx].SetData(name, c.Icon, prices[temp].Quality, prices[temp].Count);
        //已经被选中
        prices.RemoveAt(temp);
    }

    /// <summary>
    /// Reads the RewardConfigItem keyed by BurningInfo.index - 1. It adds one entry drawn from
    /// items 1–3 and one from items 3–9; integer Random.Range excludes its upper bound, so Range(3,
    /// 10) yields 3 through 9.
    /// </summary>
    private void InitPriceData()
    {
        BattleManager bm = AppRoot.GetInstance<BattleManager>();
        RewardConfigItem c = ConfigManager.GetConfig<RewardConfigItem>(bm.BurningInfo.index - 1);

        //此时随机物品列表
        int temp = UnityEngine.Random.Range(0, 3);
        PriceData data1 = new PriceData();
        PriceData data2 = new PriceData();
        switch (temp)
        {
            case 0:
                data1.IconId = c.ItemID1;
                data1.Quality = c.Quality1;
                data1.Count = c.Count1;
                break;
            case 1:
                data1.IconId = c.ItemID2;
                data1.Quality = c.Quality2;
                data1.Count = c.Count2;
                break;
            case 2:
                data1.IconId = c.ItemID3;
                data1.Quality = c.Quality3;
                data1.Count = c.Count3;
                break;
        }

        prices.Add(data1);

        temp = UnityEngine.Random.Range(3, 10);
        switch (temp)
        {
            case 3:
                data2.IconId = c.ItemID3;
                data2.Quality = c.Quality3;
                data2.Count = c.Count3;
                break;
            case 4:
                data2.IconId = c.ItemID4;
                data2.Quality = c.Quality4;
                data2.Count = c.Count4;
                break;
            case 5:
                data2.IconId = c.ItemID5;
                data2.Quality = c.Quality5;
                data2.Count = c.Count5;
                break;
            case 6:
                data2.IconId = c.ItemID6;
                data2.Quality = c.Quality6;
                data2.Count = c.Count6;
                break;
            case 7:
                data2.IconId = c.ItemID7;
                data2.Quality = c.Quality7;
                data2.Count = c.Count7;
                break;
            case 8:
                data2.IconId = c.ItemID8;
                data2.Quality = c.Quality8;
                data2.Count = c.Count8;
                break;
            case 9:
                data2.IconId = c.ItemID9;
                data2.Quality = c.Quality9;
                data2.Count = c.Count9;
                break;
            case 10:
                data2.IconId = c.ItemID10;
                data2.Quality = c.Quality10;
                data2.Count = c.Count10;
                break;
        }
        prices.Add(data2);

    }
    /// <summary>
    /// Fills slot idx with the server's first item: name and icon from its PropConfigItem, frame
    /// from its Grade, count from itemsCount[0].
    /// </summary>
    private void SetPriceData(int idx)
    {
        string ic = m_bcd.items[0].item_id;
        PropConfigItem c = ConfigManager.GetConfig<PropConfigItem>(ic);
        string qu = c.Grade.ToString();
        string nm = c.Name;
        string ct = m_bcd.itemsCount[0].ToString();
        m_bcPrice[idx].SetData(nm, c.Icon, qu, ct);
    }

    public void InLable(string m_forag, string m_gold)
    {
        Lable1.text = m_forag;
        Lable2.text = m_gold;
    }
    /// <summary>
    /// Sends "Init" to the object given in Show so the map repaints with the newly recorded reward;
    /// Show must have run first.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        SendObj.SendMessage("Init");
    }

    public class PriceData
    {
        public string IconId;
        public string Quality;
        public string Count;
        public string Name;
    }

    /// <summary>
    /// Charges the gold shown in Lable2 as a negative cost, then closes. The label must hold an
    /// integer, which the value written by Show does.
    /// </summary>
    public void Onbtn()
    {
        int val = int.Parse(Lable2.text);
        PlayerCost cost;
        cost = new PlayerCost();
        PlayerCost temp = cost;
        temp.Gold = -val;
        cost = temp;
        PlayerData.Cost(cost);
        Close();
    }
}
