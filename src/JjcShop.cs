/*
 * Runs the arena honor shop. Awake caches the item grid, Show sets the honor balance, and ShopInit
 * spawns one Obj copy for each server entry, routes its buy button to this component and marks
 * entries that were already bought. OnClickBuy checks the item's price against the honor label,
 * starts the purchase request and lowers the shown and cached honor at once. BuyReuslt then adds
 * any returned item to the bag. OnRestar opens a refresh dialog; its confirm handler charges
 * ingots, clears the grid and reloads the list through ShopInit.
 */
using System.Collections.Generic;
using UnityEngine;

public class JjcShop : MonoBehaviour
{
    public UIPanel ListOnePanel;
    private UIGrid m_gridOne;
    public GameObject Obj;
    /// <summary>
    /// Filled on first use by the Network property from AppRoot.
    /// </summary>
    private NetworkManager m_net;
    public UILabel Honor;
    private GameObject panel;
    private int m_honor;
    /// <summary>
    /// Refresh count taken from the server list in ShopInit; Onyes uses it for both the refresh
    /// price and the refresh limit.
    /// </summary>
    private int m_rnum;
    public JjcShopContrl nowSp;
    private int m_forag;
    private List<ShopItems> m_shop = new List<ShopItems>();
    private string m_type;

    void Start()
    {

    }

    public NetworkManager Network
    {
        get
        {
            if (m_net == null)
            {
                m_net = AppRoot.GetInstance<NetworkManager>();
            }
            return m_net;
        }
    }

    internal void Awake()
    {
        // Must run before ShopInit, GridClean or Onyes, because all of them use m_gridOne.
        m_gridOne = ListOnePanel.transform.GetChildComponent<UIGrid>("grid");
    }

    public void Show(int honor)
    {
        m_honor = honor;
        // OnClickBuy later reads this label text as the balance, not m_honor.
        Honor.text = honor.ToString();
    }

    public bool dow
    {
        get;
        set;
    }

    public void GridClean()
    {
        for (int i = 0; i < m_gridOne.transform.childCount; i++)
        {
            Destroy(m_gridOne.transform.GetChild(i).gameObject);
        }
    }

    public void ShopInit(Shop shop)
    {
        if (shop.shopList != null)
        {
            // Parsed only when shopList is present; int.Parse throws if refreshTimes is not a
            // number.
            m_rnum = int.Parse(shop.refreshTimes);
            foreach (Ashop item in shop.shopList)
            {
                if (m_shop != null)
                {
                    GameObject obj = Instantiate(Obj) as GameObject;
                    obj.transform.parent = m_gridOne.transform;
                    obj.GetComponent<UIForwardEvents>().target = panel;
                    GameObject buyButton = obj.GetChildComponent<UIButtonMessage>("btn_buy").gameObject;
                    // The buy button's messages go to this component, and OnClickBuy finds the
                    // item through the button's parent.
                    buyButton.GetComponent<UIButtonMessage>().target = gameObject;
                    obj.transform.localScale = new Vector3(0.8680559f, 1, 1);
                    obj.transform.localPosition = Vector3.zero;
                    JjcShopContrl JsC = obj.GetComponent<JjcShopContrl>();
                    Ashop ash = item;
                    // The entry's honor field is passed in the tokens position, which OnClickBuy
                    // later reads as the price.
                    JsC.SetStageEquipInfo(ash.shop_id, ash.tag_id, ash.name, ash.info, ash.des, ash.start_year, ash.start_month,
                        ash.start_day, ash.start_hour, ash.end_year, ash.end_month, ash.end_day, ash.end_hour,
                        ash.gold_bond, ash.honor, ash.gold, ash.type, ash.item_id, ash.item_count, ash.state);
                    UIButtonMessage buyBtn = obj.transform.GetChildComponent<UIButtonMessage>("btn_buy");
                    UISprite spr2 = obj.transform.GetChildComponent<UISprite>("bg2");
                    UILabel labobj = obj.transform.GetChildComponent<UILabel>("lab_yb_num");
                    UISprite objsp = obj.transform.GetChildComponent<UISprite>("spr_style");
                    if (shop .hasBuyKey !=null)
                    {
                        foreach (string hasBuyKey in shop.hasBuyKey)
                        {
                            // A shop id listed in hasBuyKey gets the sold-out look: the price
                            // label, style sprite and buy button are hidden and bg2 is shown,
                            // which is the same state OnClickBuy sets after a purchase.
                            if (ash.shop_id == hasBuyKey)
                            {
                                labobj.transform.gameObject.SetActive(false);
                                objsp.transform.gameObject.SetActive(false);
                                spr2.transform.gameObject.SetActive(true);
                                buyBtn.gameObject.SetActive(false);

                            }
                        }
                    }                   
                    // Repositioned after every item is added so the layout includes the new row.
                    m_gridOne.Reposition();
                    JsC.updateUiInfo(false);
                }
            }
        }
    }

    public void OnClickBuy(GameObject sender)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        nowSp = sender.transform.parent.GetComponent<JjcShopContrl>();
        string m_shop_id = nowSp.m_shop_id;
        string m_tag_id = nowSp.m_tag_id;
        // Convert.ToInt32 throws if the price or the balance text is not numeric.
        int tokens = System.Convert.ToInt32(nowSp.m_tokens);
        m_forag = System.Convert.ToInt32(Honor.text);
        UILabel labobj = sender.transform.parent.GetChildComponent<UILabel>("lab_yb_num");
        UISprite objsp = sender.transform.parent.GetChildComponent<UISprite>("spr_style");
        UISprite spr2 = sender.transform.parent.GetChildComponent<UISprite>("bg2");
        // A price equal to the balance is enough; for example, 200 honor buying a 200-token item
        // leaves 0.
        if (tokens <= m_forag)
        {
            StartCoroutine(Network.AthleticShopBuy(BuyReuslt, m_shop_id, m_tag_id));
            // The balance and sold-out state change here without waiting for BuyReuslt.
            Honor.text = (m_forag - tokens).ToString();
            // Keeps CacheData.JjcHonor equal to the label value.
            cacheData.JjcHonor = int.Parse(Honor.text);    
            sender.SetActive(false);
            labobj.transform.gameObject.SetActive(false);
            objsp.transform.gameObject.SetActive(false);
            spr2.transform.gameObject.SetActive(true);
        }
        else
        {
            // Reached when the price is above the balance; nothing is sent and no honor changes.
            GameUIManager mag = AppRoot.GetInstance<GameUIManager>();
            mag.ShowWord("勲章数が足りませんので購入できませんでした", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
        }
    }

    private void BuyReuslt(Shop obj)
    {
        if (obj.item != null)
        {
            // The returned item is wrapped in a one-element array for PlayerData.AddProp.
            PlayerData.AddProp(new SerData.SerBagPropData[] { obj.item });
        }
        GameUIManager manageer = AppRoot.GetInstance<GameUIManager>();
        // The success message is shown whether or not an item came back.
        manageer.ShowWord("" + LocalizationManager.Instance.GATData.Get("JjcShop.cs_1") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
    }

    public void OnRestar()
    {
        m_type = "1";
        GameUIManager manager = AppRoot.GetInstance<GameUIManager>();
        // The current refresh count is passed to the dialog, with Onyes and OnNo as its confirm
        // and cancel callbacks.
        manager.ShowRestartUI(m_rnum, Onyes, OnNo);
    }

    private void Onyes()
    {
        int yuanbao = PlayerData.Ingot;
        // The price rises by 10 for each refresh already used: m_rnum 0 costs 10 ingots and m_rnum
        // 3 costs 40.
        int consume = (10 + m_rnum * 10);
        // At 10 or more refreshes nothing is charged and a message is shown instead.
        if (m_rnum < 10)
        {
            if (yuanbao >= consume)
            {
                // Destroy is deferred, so all old rows are visited before they disappear.
                for (int i = 0; i < m_gridOne.transform.childCount; i++)
                {
                    GameObject shopobj = m_gridOne.transform.GetChild(i).gameObject;
                    Destroy(shopobj);
                }
                PlayerCost playerCost = new PlayerCost();
                playerCost.Ingot = consume;
                PlayerData.Cost(playerCost);
                m_shop.Clear();
                // The new list arrives through ShopInit, which also resets m_rnum from the
                // server's refreshTimes.
                StartCoroutine(Network.AthleticShopRes(ShopInit));
            }
            else
            {
                GameUIManager manager = AppRoot.GetInstance<GameUIManager>();
                manager.ShowWord("" + LocalizationManager.Instance.GATData.Get("JjcShop.cs_2") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            }
        }
        else
        {
            GameUIManager manager = AppRoot.GetInstance<GameUIManager>();
            manager.ShowWord("" + LocalizationManager.Instance.GATData.Get("JjcShop.cs_3") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
        }
    }

    /// <summary>
    /// Cancelling the refresh dialog needs no action.
    /// </summary>
    private void OnNo()
    {

    }
}
