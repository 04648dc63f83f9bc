/*
 * Shows where a hero's pieces can be obtained and runs one-tap sweeps of the listed stages. Show
 * loads the hero and access config for an id, then fills either a text description or up to three
 * stage rows, marking each row open or locked against the player's current level. A sweep click
 * stores the pressed row in Now_gb. It then sweeps at once, or, when GetVipSweepCount returns
 * zero, first asks for confirmation and checks ingots. DoSweep posts the request, and
 * OnBattleRewardRes applies costs and rewards, updates counters and shows the reward panel; many
 * steps end by refreshing any HeroPanel's attribute info.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GameData;
using SerData;


/// <summary>
/// 英雄碎片获取界面
/// </summary>
public class GetHeroPiece : SUIMaskPanel, INetReciver
{
    public GameObject Confirm_sweep;
    /// <summary>
    /// The slot arrays BrtShaodang, NoOpen, ListShaodang, NameShodang, NameMap and MapIcons are
    /// parallel: indexes 0, 1 and 2 belong to the access config's Guanka_id1, Guanka_id2 and
    /// Guanka_id3 rows.
    /// </summary>
    public GameObject[] BrtShaodang;
	public GameObject[] NoOpen;
    public GameObject[] ListShaodang;
    /// <summary>
    /// Tables[0] holds the stage rows shown for DesType 2; Tables[1] holds the Des text shown for
    /// DesType 1.
    /// </summary>
    public GameObject[] Tables;
    public UILabel HeroName;
    public UILabel HeroPiece;
    public UILabel[] NameShodang;
    public UILabel[] NameMap;

    public UILabel Des;
    public UISprite HeroIcon;
    public UISprite[] MapIcons;
    //英雄配置
    private ModelConfigItem m_data;
    //获取途径配表
    private AccessConfigItem m_cfg;
    
    private string m_id;
	/// <summary>
	/// Optional object passed to Show; after a successful sweep its HeroListControl2 is asked to
	/// Show again.
	/// </summary>
	private GameObject m_obj;
    public EquipViewPanel Evp;


    /// <summary>
    /// Stage id as configured, before DoSweep rewrites it; OnBattleRewardRes uses it for the map
    /// config lookup and the map cache key.
    /// </summary>
    public int NowSaodangId;

    public MultyAtkRewardPanel3 ShaoDangShow;
    public GameObject DesShow; 

    /// <summary>
    /// 初始化
    /// </summary>
    public void Show(string id, GameObject o = null)
    {
        ShowDate(id);
		m_obj = o;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    private void ShowDate(string id)
    {
        m_id = id;
        m_data = ConfigManager.GetConfig<ModelConfigItem>(id);
        m_cfg = ConfigManager.GetConfig<AccessConfigItem>(id);
        // Owned piece count is shown against the config's NeedCount; e.g. 3 owned of 10 needed
        // gives "(3/10)".
        int piece = PlayerData.GetOneHeroPiece(id);
 
        HeroIcon.spriteName =id;
        if (m_data != null)
        {
            HeroPiece.text = "(" + piece + "/" + m_data.NeedCount + ")";
            HeroName.text = m_data.Name;
        }
        // DesType 1 shows only the description, DesType 2 shows stage rows, and any other value
        // leaves both tables as they were; CheckIsOpen runs afterwards in every case.
        if (m_cfg != null && m_cfg.DesType == 1)
        {
            Tables[0].SetActive(false);
            Tables[1].SetActive(true);
            Des.text = m_cfg.Des;
        }
        else if (m_cfg != null && m_cfg.DesType == 2)
        {
            Tables[0].SetActive(true);
            Tables[1].SetActive(false);
            MapHardConfigItem mapHardData = ConfigManager.GetConfig<MapHardConfigItem>(m_cfg.Guanka_id1);
            
			ListShaodang[0].SetActive(true);
            NameShodang[0].text = m_cfg.Zhangjie1;
			if (mapHardData != null)
			{
				NameMap[0].text = mapHardData.Name;
                MapIcons[0].spriteName = mapHardData.HeroIcon;
			}

            // A zero id marks an unused slot. The third row is checked only inside this block, so
            // a third stage appears only when a second one is set.
            if (m_cfg.Guanka_id2 != 0)
            {
                MapHardConfigItem mapHardData2 = ConfigManager.GetConfig<MapHardConfigItem>(m_cfg.Guanka_id2);
				ListShaodang[1].SetActive(true);
                NameShodang[1].text = m_cfg.Zhangjie2;
                NameMap[1].text = mapHardData2.Name;
                MapIcons[1].spriteName = mapHardData2.HeroIcon;
                if (m_cfg.Guanka_id3 != 0)
                {
                    MapHardConfigItem mapHardData3 = ConfigManager.GetConfig<MapHardConfigItem>(m_cfg.Guanka_id3);
					ListShaodang[2].SetActive(true);
                    NameShodang[2].text = m_cfg.Zhangjie3;
                    NameMap[2].text = mapHardData3.Name;
                    MapIcons[2].spriteName = mapHardData3.HeroIcon;
                }
            }
        }
		// check is open.
		CheckIsOpen(m_cfg);
    }

	/// <summary>
	/// check  guanka is open or not;
	/// </summary>
	private void CheckIsOpen(AccessConfigItem data)
	{
		// A stage is open when its id is at most the stored CurLevel; open rows show their sweep
		// button, locked rows show the NoOpen marker and grey the icon. Markers are only switched
		// on here, never off.
		if (data.Guanka_id1 <= LocalStoreData.SLevel.CurLevel) { BrtShaodang[0].SetActive(true); }
		else { NoOpen[0].SetActive(true);MapIcons[0].Greyed = true; }
		if (data.Guanka_id2 != 0)
		{
			if (data.Guanka_id2 <= LocalStoreData.SLevel.CurLevel) { BrtShaodang[1].SetActive(true); }
			else { NoOpen[1].SetActive(true); MapIcons[1].Greyed = true; }
		}
		if (data.Guanka_id3 != 0)
		{
			if (data.Guanka_id3 <= LocalStoreData.SLevel.CurLevel) { BrtShaodang[2].SetActive(true); }
			else { NoOpen[2].SetActive(true); MapIcons[2].Greyed = true; }
		}
	}

	/// <summary>
	/// Last pressed sweep button; its name "1", "2" or "3" picks the stage slot in DoSweep, and
	/// OnSaodangClick reuses it to sweep again.
	/// </summary>
	public GameObject Now_gb;
	public void OnSaodangClick()
	{ OnClickSaodang(Now_gb); }



    public void OnClickSaodang(GameObject sender)
    {
        // Below player level 7 a floating localized message is shown and the method returns before
        // anything else, including the HeroPanel refresh.
        if (PlayerData.Lv < 7)
        {
			AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_0") + "7" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_1") + "、" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_2") + "", new Vector3(0, 120, -400), new Vector3(0, 140, -400), Color.green);
            return;
        }
		Now_gb = sender;
		// With a zero count the confirm box replaces the description, and its yes and no buttons
		// are wired by method name to CheckSweep and Cancel, which UIButtonMessage calls on this
		// object when pressed. Otherwise the sweep starts immediately.
		if (GetVipSweepCount() == 0)
		{
         	{
			Confirm_sweep.SetActive(true);
           DesShow.SetActive(false);
			UIButtonMessage but1 = Confirm_sweep.transform.FindChild("yesbtn").GetComponent<UIButtonMessage>();
			but1.target = this.gameObject;
			but1.functionName = "CheckSweep";
			UIButtonMessage but2 = Confirm_sweep.transform.FindChild("nobtn").GetComponent<UIButtonMessage>();
			but2.target = this.gameObject;
			but2.functionName = "Cancel";
			}
		}
		else
		{ DoSweep(); }
		HeroPanel herpanel = FindObjectOfType<HeroPanel>();
		if (herpanel != null) { herpanel.SetShuxingInfo(); }
    }
	/// <summary>
	/// Refreshes the hero panel, closes the confirm box and brings the description back.
	/// </summary>
	private void Cancel()
	{
		HeroPanel herpanel = FindObjectOfType<HeroPanel>();
		if (herpanel != null) { herpanel.SetShuxingInfo(); }
		Confirm_sweep.SetActive(false);	 DesShow.SetActive(true);
	}
	public void CheckSweep()
    {
		// The two-ingot threshold matches the two ingots OnBattleRewardRes deducts when
		// sweep_b_index is -1; below it the gold purchase UI opens instead.
		if (PlayerData.Ingot >= 2)
		{
			DoSweep();
		}
		else
		{
			AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
		}
	}
	public int Gid;
	private void DoSweep()
	{
		// try sweeping guanka
		if (Now_gb.name == "1") { Gid = m_cfg.Guanka_id1; }
		else if (Now_gb.name == "2") { Gid = m_cfg.Guanka_id2; }
		else if (Now_gb.name == "3") { Gid = m_cfg.Guanka_id3; }
		// Repeats CheckIsOpen's rule for the chosen stage; a locked stage only logs a localized
		// message.
		if (Gid <= LocalStoreData.SLevel.CurLevel)
		{
			int id = Gid;
			NowSaodangId = id;
            Debug.Log(id);
			// The fourth digit becomes the difficulty and the first four digits are rewritten to
			// end in 1 before posting; e.g. id 10123 gives difficulty 2 and posts 10113. Replace
			// rewrites every occurrence of that four-digit prefix in the string.
			int nandu = System.Convert.ToInt32(id.ToString()[3].ToString());
            string str = id.ToString();
            string left = str.Substring(0, 4);
            str = str.Replace(left, str.Substring(0, 3) + "1");
            id = System.Convert.ToInt32(str);
			StartCoroutine(AttackLevelRequire(id, nandu));
		}
		else
		{
			Debug.Log("" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_5") + "");
		}
		HeroPanel herpanel = FindObjectOfType<HeroPanel>();
		if (herpanel != null) { herpanel.SetShuxingInfo(); }
	}

	private int m_lastSaodangId;
 
	private IEnumerator AttackLevelRequire(int cid, int nandu)
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();


        // The consume record carries result 1 and a fixed one-element hero list.
        BattleConsume con = new BattleConsume
        {
            result = 1,
            heros = new List<int>{4999000}
        };
		// The rewritten id is kept for the red-point update in OnBattleRewardRes, which
		// SweepBattlePost calls back with the server reply.
		m_lastSaodangId = cid;
		yield return StartCoroutine(net.SweepBattlePost(cid, nandu, con, OnBattleRewardRes));
    }
	int m_count;
	private int GetVipSweepCount()
	{

		int num = PlayerData.GetCountByCfgID("5600099");
		return num;
	}
	private void OnBattleRewardRes(SerData.BattleRewardRes obj)
	{
        
        
        // On sweep_b_index -1 two ingots are deducted locally and the message shows 0; otherwise
        // one item at that bag index is removed and the message shows the count read before
        // removal minus one.
        if (obj.sweep_b_index == -1)
        {
            PlayerCost cost = new PlayerCost();
            cost.Ingot = 2;
            PlayerData.Cost(cost);
            string str = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), 0);
            AppRoot.GetInstance<GameUIManager>().ShowWord(str);
        }
        else
        {
            int maxNum = PlayerData.GetCountByBindex(obj.sweep_b_index);
            string str = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), maxNum - 1);
            AppRoot.GetInstance<GameUIManager>().ShowWord(str);
			 PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
        }
         
        Confirm_sweep.SetActive(false);
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        cacheData.Num_add(10, 1);  //10 每日扫荡次数
        ++PlayerData.SweepCount;

		RedPointManager red = AppRoot.GetInstance<RedPointManager>();
		red.OnMapNodeSaodang(m_lastSaodangId.ToString(), true);


        // The map config is found by the unrewritten id in NowSaodangId; its Energy feeds the
        // reward calculation and its Exp goes to the reward panel.
        MapHardConfigItem map_item = ConfigManager.GetConfig<MapHardConfigItem>(NowSaodangId);
		BattleManager bll = AppRoot.GetInstance<BattleManager>();
		RewardOldData awardInTavern = bll.DealResultValueInPVE(obj, true, map_item.Energy, true);
		DesShow.SetActive(false);
		ShaoDangShow.gameObject.SetActive(true);
		ShaoDangShow.Show(obj, awardInTavern, map_item.Exp, null);
        AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("GetHeroPiece.cs_6") + "", new Vector3(0, 0, -400), new Vector3(0, 200, -400), Color.green);

        //增加战斗后的玩家数据
        PlayerCost cost2 = new PlayerCost();
        cost2.Gold = obj.gold;
        PlayerData.Cost(cost2);

        int i = 0;
        // Each returned bag item is added to player data; a null list adds nothing.
        if (obj.items != null)
            foreach (SerData.SerBagPropData item in obj.items)
            {
                PlayerData.AddProp(item);//增加战斗后的玩家物品
                ++i;
            }

        if (obj.roleUpgradeAwards != null)
        {
            GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowLevelUpUI(PlayerData.RoleData, obj.roleUpgradeAwards);
            // Scaling to zero hides this panel while the level-up UI is shown, without
            // deactivating it.
            base.gameObject.transform.localScale = Vector3.zero;
        }

		// The cache key is built from the id's second and third digits; e.g. 10123 gives section 1
		// and key "Map_1(Clone)". The attack count is incremented under the same rewritten id
		// DoSweep posted, here "10113".
		int section = int.Parse(NowSaodangId.ToString().Substring(1, 2));
		string key = "Map_" + section + "(Clone)";
		if (cacheData.MapData.ContainsKey(key))
		{
            string str = NowSaodangId.ToString();
            string left = str.Substring(0, 4);
            str = str.Replace(left, str.Substring(0, 3) + "1");

			MapClientData data = cacheData.MapData[key];
			data.atkInfos[str]++;
		}

		// Refreshes the list object passed to Show, if any, then the hero panel.
		if (m_obj != null)
		{
		    HeroListControl2 herols = m_obj.transform.GetComponent<HeroListControl2>();
		    herols.Show();
		}
		HeroPanel herpanel = FindObjectOfType<HeroPanel>();
		if (herpanel != null) { herpanel.SetShuxingInfo(); }
	}

    public void OnClickReturn(GameObject sender)
	{
		DesShow.SetActive(true);
		ShaoDangShow.gameObject.SetActive(false);
    }
	public void OnClose()
	{ 
		HeroPanel herpanel = FindObjectOfType<HeroPanel>();
		if (herpanel != null) { herpanel.SetShuxingInfo(); }
        Close(); 
	} 
 

    public void Show2()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
    }
	public void BrtClickToTuJian()
	{
        GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowHeroPieceui(EmMainUIBtnFuncType.HeroUI, m_cfg.ID);
		Close();
    }
    #region 收到服务器信息

    public void OnNetRevierError(GameResponseBase response)
    {
        // Only state -60 is handled here, by opening the energy purchase UI; other error states
        // are ignored.
        if (response.state == -60)
        {
            ShowBuyFood();
        }
    }
    /// <summary>
    /// 显示一个买精力的界面
    /// </summary>
    private void ShowBuyFood()
    {
        GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(gameUIManager.TryShowBuyEnergyUI());
    }
    private void OnGetBuyEnergyCountSuccess(BuyEnergyCountRes obj)
    {
        // Stores one more than the purchase count from the server.
        m_count = obj.count + 1;
    }
    #endregion
}
