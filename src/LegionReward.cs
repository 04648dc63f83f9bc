/*
 * Shows the end-of-battle reward panel in one of two modes, then sends the player on to the next
 * scene. The plain Show overload fills in gold, food and the boss name, keeps the legion extras
 * hidden and leaves m_type false. The legion overload sets m_type true, passes the negated gold
 * and food to PlayerData.Cost, and picks the city and prompt texts from the city number and the
 * outcome. OnPlaneClose reads m_type. In legion mode it starts a GetLBInfo request whose reply
 * goes to SetOccupiedData, which refreshes the cached occupation data, and it loads the legion
 * scene. Otherwise it loads the town scene.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;
using SerData;

public class LegionReward : PopUIPanel
{
	public GameObject Tip;
	public UILabel BossName;
	public UITexture Win;                 //战胜图片
	public UITexture Lost;                //战败图片
	public UILabel Money;                 
	public UILabel Food;                  
	public UILabel City;                  //占领城池
	public UILabel LegionContribution;    //军团贡献
	public UISprite Mark;                 //奖章图
	public UILabel Prompt;                //占领城池奖励
	public GameObject Eff;
	/// <summary>
	/// False after the plain Show and true after the legion Show; OnPlaneClose uses it to choose
	/// which scene to load.
	/// </summary>
	private bool m_type;
	
	void Start()
	{
	}
	
	NetworkManager m_net;
	public NetworkManager Network
	{
		get
		{
			// Fetches the NetworkManager from AppRoot on first use and keeps it in m_net for later
			// calls.
			return this.m_net ?? (this.m_net = AppRoot.GetInstance<NetworkManager>());
		}
	}
	
	#region 发送给战斗界面
	/// <summary>
	/// 显示界面，参数分别为：金钱  粮食  名称  是否胜利
	/// </summary>
	public void Show(string money, string food, string bossName, bool type)
	{
		Money.text = money;
		Food.text = food;
		BossName.gameObject.SetActive(true);
		BossName.text = bossName;
		m_type = false;
		// Prompt, medal and tip belong to the legion layout and stay hidden in this mode; City and
		// Eff are left as they were.
		Prompt.gameObject.SetActive (false);
		Mark.gameObject.SetActive (false);
		Tip.gameObject.SetActive (false);
		if (type) {
			Win.gameObject.SetActive (true);
			Lost.gameObject.SetActive (false);
		} else {
			Win.gameObject.SetActive (false);
			Lost.gameObject.SetActive (true);
		}
	}
	
	#endregion
	
	#region 发送给战斗界面军团
	public void Show(string money, string food, int cityName, string legionContribution, bool type, string uid, bool is_occupied_late)
	{
		m_type = true;
		Money.text = money;
		Food.text = food;
		// Both strings must be integer text or int.Parse throws; for example, money "1200" becomes
		// Gold -1200 in the PlayerCost passed to PlayerData.Cost.
		int moneyGold = int.Parse (money);
		int foodGold = int.Parse (food);
		PlayerCost playerCost = new PlayerCost ();
		playerCost.Gold = -moneyGold;
		playerCost.Food = -foodGold;
		PlayerData.Cost (playerCost);
		LegionContribution.text = legionContribution;
		
		// City numbers 1 to 9 map to the keys cs_0 to cs_8, so city 3 reads "LegionReward.cs_2";
		// any other number leaves City.text unchanged.
		switch (cityName) {
		case 1:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_0") + string.Empty;
			break;
		case 2:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_1") + string.Empty;
			break;
		case 3:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_2") + string.Empty;
			break;
		case 4:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_3") + string.Empty;
			break;
		case 5:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_4") + string.Empty;
			break;
		case 6:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_5") + string.Empty;
			break;
		case 7:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_6") + string.Empty;
			break;
		case 8:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_7") + string.Empty;
			break;
		case 9:
			City.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_8") + string.Empty;
			break;
		}
		
		if (type) {
			// A win picks one of two prompt keys by is_occupied_late, and the late case ends with
			// a full-width exclamation mark.
			if (!is_occupied_late) {
				Prompt.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_9") + string.Empty;
			} else {
				Prompt.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_10") + "！";
			}
			
			Win.gameObject.SetActive (true);
			Lost.gameObject.SetActive (false);
			// The medal sprite is set in both branches, but Mark's object is not activated here.
			Mark.spriteName = "CombatSettlement08";
			Eff.SetActive(true);
		} else {
			Win.gameObject.SetActive (false);
			Lost.gameObject.SetActive (true);
			Prompt.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionReward.cs_11") + string.Empty;
			Prompt.color = new Color(255, 0, 0);
			City.color = new Color(255, 0, 0);
			Mark.spriteName = "CombatSettlement07";
		}
		
	}

	#endregion
	
	#region 退出界面
	public void OnPlaneClose()
	{
		if (m_type == true)
		{
			StartCoroutine(Network.GetLBInfo(SetOccupiedData));
			GameManager.LoadLevel("Game_Legion", true, false);
		}
		else
		{
			GameManager.LoadLevel("Game_Town2", true, false);
		}
	}
	#endregion
	
	#region 同步战斗军团占领数值
	public void SetOccupiedData(LegionInterFace legionInterFace)
	{
		CacheData cacheData = AppRoot.GetInstance<CacheData>();
		// The cached map is replaced wholesale by the server's map, then each entry's defence
		// success count is copied into LegionDefnum under the city number parsed from the entry
		// key.
		cacheData.OccupiedData = legionInterFace.allOccupied;
		foreach(KeyValuePair<string, OccupiedData> each in legionInterFace.allOccupied)
		{
			int cityIndex = int.Parse(each.Key);
			int defNum = int.Parse(each.Value.def_suc_count);
			// The key and def_suc_count must both be integer text; when LegionDefnum is null the
			// parsing still runs but nothing is stored.
			if(cacheData.LegionDefnum != null)
			{
					cacheData.LegionDefnum[cityIndex] = defNum;
			}
		}
	}
	#endregion
	
}
