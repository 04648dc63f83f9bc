/*
 * Shows a shop list whose items are bought with the amount shown in Forage, and lets the player
 * re-roll the list for ingots. Awake calls ListInfo, which requests the list with Add as the
 * callback. Add and ResShop both copy the reply's items into m_shop, sort them by index and build
 * one prefab row per item in the grid, marking rows whose shop id appears in buyItemList as
 * bought. OnClickBuy checks the shown balance and sends a buy request. Restart, Onyes and OnRes
 * confirm and charge a re-roll, clearing the grid and m_shop before ResShop rebuilds them. On a
 * network error, OnNetRevierError shows a confirm dialog whose yes reloads the list through
 * StageErrorRes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;
using SerData;

public class StagePanel : PopUIPanel, INetReciver	//7.31 bur区表验收  
{ 
	public UIPanel m_listOnePanel;

	
	/// <summary>
	/// OnClickBuy reads this label's text back as the current balance, so it must always hold a
	/// plain integer.
	/// </summary>
	public UILabel Forage;		//总计的干粮      
	public UILabel Res;		//增加的
	public int Burforage;		//干粮
	/// <summary>
	/// Re-roll count taken from the server's refreshCount. Restart refuses at 10, and OnRes prices
	/// the next re-roll from it.
	/// </summary>
	public int Burcount;		//重置的点数 消耗元宝
	public GameObject obj;		//预制回来的商品
	public GameObject warui;
	private UIGrid		m_gridOne;
	private NetworkManager	m_net;
	/// <summary>
	/// When true, ListInfo sends no request. OnRes sets it.
	/// </summary>
	public bool dow{get;set;}
	private GameObject panel;
	public Stagecontrl nowSp;           //当前购买的副本
	private int nowBuyCount;            //当前购买价格区间的人数
	/// <summary>
	/// Add and ResShop append to this list, so every new request must clear it first or rows are
	/// built twice.
	/// </summary>
	private List<ShopItems> m_shop = new List<ShopItems>();
	public List<GameObject> gob;
	
	/// <summary>
	/// Fetches the NetworkManager on first use, because Awake calls ListInfo before anything else
	/// is set up.
	/// </summary>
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

	public override bool FullScreen
	{
		get
		{
			return true;
		}
	}

	void Start ()
	{
		transform.localPosition = new Vector3(0,0,-51);
	}

	override internal void Awake ()
	{
	    // The request starts before m_gridOne is looked up, and Add uses that grid when the reply
	    // arrives.
	    ListInfo();
		panel=m_listOnePanel.gameObject;
		m_gridOne = ObjectHelp.GetChildComponent<UIGrid>(m_listOnePanel.transform, "grid");
		
	}
	public void ListInfo()
	{
		if(dow==false){
		StartCoroutine(Network.GetStageList(Add));	
		}
	}
		/// <summary>
		/// Rebuilds the list after a re-roll. It works like Add but leaves Burforage and the Forage
		/// label untouched.
		/// </summary>
		public void ResShop(BurningShowTag bur){
		Burcount=bur.refreshCount;
 		 Dictionary<string, ShopItems> hasBuyDic = bur.shop;  
 		  foreach (var item in hasBuyDic)
            {
                m_shop.Add(item.Value);
            }
		 // Sorts by index in ascending order, so indexes 3, 1, 2 become 1, 2, 3.
		 m_shop.Sort(delegate(ShopItems x, ShopItems y)
            {
                return x.index > y.index ? 1 : x.index < y.index ? -1 : 0;
            });
      foreach (ShopItems sd in m_shop)
            {
            	if(m_shop!=null){
                // Each row forwards its events to the list panel, points its buy button at this
                // panel so OnClickBuy receives the click, and is scaled to 0.868 along x.
                GameObject sloter = (GameObject)GameObject.Instantiate(obj);
                sloter.transform.parent = m_gridOne.transform;
                sloter.GetComponent<UIForwardEvents>().target = panel;
                GameObject bo = ObjectHelp.GetChildComponent<UIButtonMessage>(sloter, "btn_buy").gameObject;
				bo.GetComponent<UIButtonMessage>().target = transform.gameObject;
				sloter.transform.localScale = new Vector3(0.8680559f,1,1);
                Stagecontrl s = sloter.GetComponent<Stagecontrl>();
				ShopItems shop=sd;
                s.SetStageEquipInfo(shop.shop_id,shop.tag_id,shop.name,shop.info,
                                            shop.des,shop.start_year,
                                            shop.start_month,shop.start_day,
                                            shop.start_hour,shop.end_year,
                                            shop.end_month,shop.end_day,
                                            shop.end_hour,shop.gold_bond,
                                            shop.tokens,shop.gold,
                                            shop.type,shop.item_id,
                                            shop.item_count,shop.state
                                            );
				UIButtonMessage shopBuy=ObjectHelp.GetChildComponent<UIButtonMessage>(sloter.transform,"btn_buy");
				UISprite shopSpr=ObjectHelp.GetChildComponent<UISprite>(sloter.transform,"bg2");
				UILabel shopLab=ObjectHelp.GetChildComponent<UILabel>(sloter.transform,"lab_yb_num");
				UISprite shopser=ObjectHelp.GetChildComponent<UISprite>(sloter.transform,"spr_style");
                // Matches a row to buyItemList by string equality of shop_id. A match hides the
                // price label, style sprite and buy button and shows bg2 as the bought marker.
                if(bur.buyItemList!=null){        //先判断是否存在服务端数据
                foreach (string buy in bur.buyItemList){
                    if(shop.shop_id==buy){     //判断已过期的商店商品id 是否等于购买的id  服务端id字符装换
                    	shopLab.transform.gameObject.SetActive(false);
						shopser.transform.gameObject.SetActive(false);
						shopSpr.transform.gameObject.SetActive(true);
						shopBuy.gameObject.SetActive(false);				
                    }            
                }
                }
				// The grid is laid out again after each row is added, then the row fills in its
				// labels and icon.
				m_gridOne.Reposition();
				s.updateUiInfo();			
            	}
            }
		}	
	
	//刷新接受的消息    
	public void Add(BurningShowTag bur){
		// Unlike ResShop, this also stores the balance and writes it to the Forage label.
		Burforage=bur.forage;//当前干粮
		Burcount=bur.refreshCount;
		Forage.text=bur.forage.ToString();//刷新当前干粮
		Dictionary<string, ShopItems> hasBuyDic = bur.shop;  
		 foreach (var item in hasBuyDic)
            {
                m_shop.Add(item.Value);
            }
		 m_shop.Sort(delegate(ShopItems x, ShopItems y)
            {
                return x.index > y.index ? 1 : x.index < y.index ? -1 : 0;
            });
      foreach (ShopItems sd in m_shop)
            {
            	if(m_shop!=null){
            	
                GameObject sloter = (GameObject)GameObject.Instantiate(obj);
                sloter.transform.parent = m_gridOne.transform;
                sloter.GetComponent<UIForwardEvents>().target = panel;
                GameObject bo = ObjectHelp.GetChildComponent<UIButtonMessage>(sloter, "btn_buy").gameObject;
				bo.GetComponent<UIButtonMessage>().target = transform.gameObject;
				sloter.transform.localScale = new Vector3(0.8680559f,1,1);
                Stagecontrl s = sloter.GetComponent<Stagecontrl>();
				ShopItems shop=sd;
                s.SetStageEquipInfo(shop.shop_id,shop.tag_id,shop.name,shop.info,
                                            shop.des,shop.start_year,
                                            shop.start_month,shop.start_day,
                                            shop.start_hour,shop.end_year,
                                            shop.end_month,shop.end_day,
                                            shop.end_hour,shop.gold_bond,
                                            shop.tokens,shop.gold,
                                            shop.type,shop.item_id,
                                            shop.item_count,shop.state
                                            );
				UIButtonMessage shopBuy=ObjectHelp.GetChildComponent<UIButtonMessage>(sloter.transform,"btn_buy");
				UISprite shopSpr=ObjectHelp.GetChildComponent<UISprite>(sloter.transform,"bg2");
				UILabel shopLab=ObjectHelp.GetChildComponent<UILabel>(sloter.transform,"lab_yb_num");
				UISprite shopser=ObjectHelp.GetChildComponent<UISprite>(sloter.transform,"spr_style");
				if(bur.buyItemList!=null){        //先判断是否存在服务端数据
                foreach (string buy in bur.buyItemList){
					if(shop.shop_id==buy){     			//判断已过期的商店商品id 是否等于购买的id  服务端id字符装换
						shopLab.transform.gameObject.SetActive(false);
						shopser.transform.gameObject.SetActive(false);
						shopSpr.transform.gameObject.SetActive(true);
						shopBuy.gameObject.SetActive(false);
						                                  
					}

                }
				}			
				m_gridOne.Reposition();
				s.updateUiInfo();			
            	}
            }
    }
	
	public void OnClickIcon(GameObject sender)
	{
		Debug.Log ("icon");
		UISprite item = sender.GetComponent<UISprite>();
		// The icon's sprite name is parsed as an int config id, which gives the grade for the tip.
		PropConfigItem prop = ConfigManager.GetConfig<PropConfigItem>(int.Parse(item.spriteName));
		Stagecontrl sp = (Stagecontrl)sender.transform.parent.GetComponent<Stagecontrl>();
		ModelPropData data = new ModelPropData(sp.m_item_id,System.Convert.ToInt32(sp.m_item_count),prop.Grade);
		Gui.ShowPropTip(data);
		// Passes the click on to the row's checkbox once the tip is shown.
		sender.transform.parent.GetComponent<UICheckbox>().OnClick();
	}
	
	public void OnClickBuy(GameObject sender) 
	{
		// The sender is the buy button; its parent is the row that holds the item data.
		nowSp = (Stagecontrl)sender.transform.parent.GetComponent<Stagecontrl>();   //传入当前的按钮状态（购买副本的价格，和部分id）
    	int ss=System.Convert.ToInt32(nowSp.m_shop_id);
    	int need=System.Convert.ToInt32(nowSp.m_gold);
    	// The balance comes from the label, not Burforage, so earlier purchases in this session
    	// have already lowered it.
    	int cur = System.Convert.ToInt32(Forage.text);  			//当前的干粮
		UILabel shopLab=ObjectHelp.GetChildComponent<UILabel>(sender.transform.parent,"lab_yb_num");//该按钮的锁定的想
		UISprite shopser=ObjectHelp.GetChildComponent<UISprite>(sender.transform.parent,"spr_style");//该按钮的锁定的形象
		UISprite shopSpr=ObjectHelp.GetChildComponent<UISprite>(sender.transform.parent,"bg2");	    //已购买锁定
 		// Example: need 30 and cur 50 send the request, set the label to 20 and mark the row
 		// bought at once, before any reply. If need exceeds cur, only a word is shown.
 		if(need <= cur){
		StartCoroutine(Network.GetBurningShop(BuyReuslt,ss)); 				//购买成功回传刷新数据
		Forage.text=(cur-need).ToString();					//刷新当前干粮的现实界面
		sender.SetActive(false);                               //隐藏该按钮的可购买状态
		shopLab.transform.gameObject.SetActive(false);
		shopser.transform.gameObject.SetActive(false);
		shopSpr.transform.gameObject.SetActive(true);
 		}else{
		GameUIManager gm=AppRoot.GetInstance<GameUIManager>();
		gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("StagePanel.cs_0") + string.Empty,new Vector3(0,140,0),new Vector3(0,200,0),Color.green);
 		}
  	 }
	
	//购买成功回传
	void BuyReuslt(BurningShowTag obj){
		if (obj != null)
                {
                // Adds the returned item to the bag when a reply object arrives. The success word
                // is shown either way.
                PlayerData.AddProp(new SerData.SerBagPropData[]{obj.bagItem});  
                }
        GameUIManager gm=AppRoot.GetInstance<GameUIManager>();
        gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("StagePanel.cs_1") + string.Empty,new Vector3(0,140,0),new Vector3(0,200,0),Color.green);
		}
	

	
	//重置现实界面
	public void Restart(){
		// Ten re-rolls is the cap, so exactly 10 shows the limit word. Any other count opens the
		// restart dialog with Onyes and OnNo as its answers.
		if(Burcount==10){  //重置次数10次
		GameUIManager gm=AppRoot.GetInstance<GameUIManager>();
		gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("StagePanel.cs_2") + string.Empty,new Vector3(0,140,0),new Vector3(0,200,0),Color.green);
			
			
		}else{
		string f=Forage.text;
		string ss=Burcount.ToString();
		GameUIManager gm=AppRoot.GetInstance<GameUIManager>();
		gm.ShowRestartUI(ss,Onyes,OnNo,"");
		}

	}
	
//刷新干粮副本选单
	public void Onyes(){

		// Finds the UI and main cameras by name and enables them before the re-roll is charged.
		GameObject cam = GameObject.Find("UI/Camera");
		GameObject os = GameObject.Find("MainCamera");	
		cam.GetComponent<Camera>().enabled =true;
		os.GetComponent<Camera>().enabled =true;
		OnRes();

		
	}

	public void OnNo(){
		// Declining leaves the shop and the ingots as they are.
	}

	

	public void OnRes(){
		
		int pyo = PlayerData.Ingot;
		// A re-roll costs refreshCount × 10 + 20 ingots, so 2 earlier re-rolls cost 40. With fewer
		// ingots only a word is shown and nothing changes.
		if(pyo< Burcount*10+20){             //元宝数量不足
		GameUIManager gm=AppRoot.GetInstance<GameUIManager>();
		gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("StagePanel.cs_3") + string.Empty,new Vector3(0,140,0),new Vector3(0,200,0),Color.green);	
		}else{ 
 		// Destroy takes effect at the end of the frame, so childCount stays the same during this
 		// loop and every row is reached.
 		for (int i = 0; i < m_gridOne.transform.childCount; i++)
		{
			GameObject a = m_gridOne.transform.GetChild(i).gameObject;
			Destroy(a);			
		}
		m_shop.Clear();
		// Burcount is not raised here; ResShop takes the new count from the server reply.
		StartCoroutine(Network.GetBuyBurning(ResShop));//刷新副本列表 
		dow=true; 
		int pyos=Burcount*10+20;
		                        //扣除元宝		
		PlayerCost gh=new PlayerCost();
		gh.Ingot=pyos;
		// The ingot cost is charged locally once the request has started.
		PlayerData.Cost(gh);
		}
		dow=true; 
	}
    public void GetThief(Thief jc){
        	
	}
	/// <summary>
	/// Asks for the list again after an error. Add appends to m_shop and the grid, so both are
	/// cleared first.
	/// </summary>
	public void StageErrorRes(){
		// The same deferred Destroy keeps childCount steady here, so every old row is removed.
		for (int i = 0; i < m_gridOne.transform.childCount; i++)
		{
			Destroy(m_gridOne.transform.GetChild(i).gameObject);
		}
		m_shop.Clear();
		StartCoroutine(Network.GetStageList(Add));
	}
	protected override void OnClose()
	{
		// Destroys the panel and then shows the map.
		Destroy(gameObject);
		GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
		ui.ShowBCMap();
	}


    public void OnNetRevierError(GameResponseBase response)
    {
        LocalizationManager cur = AppRoot.GetInstance<LocalizationManager>();
        // Turns response.state into the name of its ErrorMsg value and uses that as the key for
        // the localized error text.
        string log = cur.ErrorData.Get(((ErrorMsg)response.state).ToString());
        GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
        gm.ShowConfirm(log, OnYes, null);
    }

    void OnYes()
    {
        StageErrorRes();
    }
}
