/*
 * Shows three level-up reward tiers from the cached config "BussinessData13", but only when the
 * "type13" flag is 1. Entries are sorted by done_value from highest to lowest. The first fills
 * Three and BrtLv30, the second Two and BrtLv20, the third One and BrtLv10. For each tier the
 * player's level has reached, ShowState stores its business id and may raise that tier's red point
 * flag. Each claim button requests its tier's reward and clears its flag. The response updates VIP
 * data, shows a message and returns to the main UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
	
public class UpLvReward : PopUIPanel
{
	//ui
	private int m_lv;
	private int m_viplv;
	/// <summary>
	/// In each BrtLv array, index 0 is the claim button, index 1 is hidden once the tier is
	/// resolved, and index 2 is the claimed state.
	/// </summary>
	public GameObject[] BrtLv10;
	public GameObject[] BrtLv20;
	public GameObject[] BrtLv30;

	/// <summary>
	/// A tier's business id is stored only once the player's level reaches that tier; otherwise it
	/// keeps its earlier value.
	/// </summary>
	private int m_bsid1;
	private int m_bsid2;
	private int m_bsid3;

	private int m_i;
	List<int> m_x;

	public UIImageLabel Three;
	public UIImageLabel Two;
	public UIImageLabel One;

	bool m_redPoint1;
	bool m_redPoint2;
	bool m_redPoint3;

	public void Show()
	{
		if(LocalStoreData.SOperator.GetInt("type13") == 1 && LocalStoreData.SOperator.HasKey("BussinessData13") )
		{
			ConfigBussinessDataRes obj1 = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData13"), true);
			OnGetBussinessDataRes(obj1);
		}
	}

	private void OnGetBussinessDataRes(ConfigBussinessDataRes obj1)
	{
		List<BussinessInfoConfig> list = Enumerable.ToList(obj1.config.Values);
		// Sorting ascending and then reversing gives descending order, so done values 10, 20, 30
		// become 30, 20, 10 and index 0 is the highest tier.
		list.Sort((x1, x2) => x1.done_value.CompareTo(x2.done_value));
			list.Reverse ();
		m_i = 0;
		foreach (BussinessInfoConfig config in list)
		{
			// ShowState reads m_lv and m_viplv from fields, so they must be set before each call.
			// Entries past the third do nothing, because ShowState handles only i 0 to 2.
			m_lv = config.done_value;
			m_viplv = config.target_id;
			int bid = config.bussiness_id;
			ShowState(m_i,bid);
			m_i++;
		}
	}

	private void ShowState(int i = 0, int id = 0)
	{

		if(i == 0)
		{
			m_redPoint3 = false;
			if(m_lv <= PlayerData.Lv)
			{
				m_bsid3 = id;
				// A tier is claimable when the level is reached and VIP is still below the
				// target_id.
				if (PlayerData.Lv >= m_lv && PlayerData.VipLevel < m_viplv) //满足升级领取金币
				{
					BrtLv30[1].SetActive(false);
					BrtLv30[0].SetActive(true);
					m_redPoint3 = true;
				} 
				else if(PlayerData.VipLevel >= m_viplv || PlayerData.VipLevel >= 3)//vip已领取
				{
					BrtLv30[1].SetActive(false);
					BrtLv30[2].SetActive(true);
				}
			}
			Three.Text = m_lv.ToString();
			// Each tier also shows as claimed once VIP reaches a fixed floor, whatever the level:
			// 3 for the top tier, 2 for the middle and 1 for the lowest.
			if(PlayerData.VipLevel >= 3)
			{
				BrtLv30[1].SetActive(false);
				BrtLv30[2].SetActive(true);
			}
		}

		if(i == 1)
		{
			m_redPoint2 = false;
			if(m_lv <= PlayerData.Lv)
			{
				m_bsid2 = id;
				if (PlayerData.Lv >= m_lv && PlayerData.VipLevel < m_viplv) //满足升级领取金币
				{
					BrtLv20[1].SetActive(false);
					BrtLv20[0].SetActive(true);
					m_redPoint2 = true;
				} 
				else if(PlayerData.VipLevel >= m_viplv)//vip已领取
				{
					BrtLv20[1].SetActive(false);
					BrtLv20[2].SetActive(true);
				}
			}
			Two.Text = m_lv.ToString();
			if(PlayerData.VipLevel >= 2)
			{
				BrtLv20[1].SetActive(false);
				BrtLv20[2].SetActive(true);
			}
		}

		if(i == 2)
		{
			m_redPoint1 = false;
			if(m_lv <= PlayerData.Lv)
			{
				m_bsid1 = id;
				if (PlayerData.Lv >= m_lv && PlayerData.VipLevel < m_viplv) //满足升级领取金币
				{
					BrtLv10[1].SetActive(false);
					BrtLv10[0].SetActive(true);
					m_redPoint1 = true;
				} 
				else if(PlayerData.VipLevel >= m_viplv)//vip已领取
				{
					BrtLv10[1].SetActive(false);
					BrtLv10[2].SetActive(true);
				}
			}
			One.Text = m_lv.ToString();
			if(PlayerData.VipLevel >= 1)
			{
				BrtLv10[1].SetActive(false);
				BrtLv10[2].SetActive(true);
			}
		}
	}

	public void OnBrtClickClose()
	{
		GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
		
		Close();
	}
	
	/// <summary>
	/// The server response carries the new VIP level and experience, which overwrite the local
	/// values before the message shows.
	/// </summary>
	private void OnUpLvRewardRes(UpLvRewardRes obj)
	{
		PlayerData.VipLevel = obj.vip_level;
		PlayerData.VipExp = obj.vip_exp;
		GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
		gameUIManager.ShowWord("[FF2626]" + LocalizationManager.Instance.GATData.Get("UpLvReward.cs_0") +"VIP" + obj.vip_level + LocalizationManager.Instance.GATData.Get("UpLvReward.cs_1") + "！");
		
		GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
		gameUIManager.ShowGoUpLvReward();

		Close();
	}
	
	public void OnBrtClickGetVip1()
	{
		NetworkManager networkManager = AppRoot.GetInstance<NetworkManager>();
		// The red point flag is cleared as soon as the request starts, not when the response
		// arrives.
		StartCoroutine(networkManager.GetUpLvReward(OnUpLvRewardRes,(int)GameData.GameFuncType.RECHARGE_TEST_LEVELUP,m_bsid1));
		m_redPoint1 = false;
		CheckRedPoint();
	}
	
	public void OnBrtClickGetVip2()
	{
		NetworkManager networkManager = AppRoot.GetInstance<NetworkManager>();
		StartCoroutine(networkManager.GetUpLvReward(OnUpLvRewardRes, (int)GameData.GameFuncType.RECHARGE_TEST_LEVELUP,m_bsid2));
		m_redPoint2 = false;
		CheckRedPoint();
	}
	
	public void OnBrtClickGetVip3()
	{
		NetworkManager networkManager = AppRoot.GetInstance<NetworkManager>();
		StartCoroutine(networkManager.GetUpLvReward(OnUpLvRewardRes, (int)GameData.GameFuncType.RECHARGE_TEST_LEVELUP,m_bsid3));
		m_redPoint3 = false;
		CheckRedPoint();
	}

	/// <summary>
	/// The global flag is cleared only when all three tier flags are false, and it is never set to
	/// true here.
	/// </summary>
	private void CheckRedPoint(){
		if (!m_redPoint1 && !m_redPoint2 && !m_redPoint3) {
			var redpoint = AppRoot.GetInstance<RedPointManager> ();
			redpoint.UpLvRedPoint = false;
		}
	}

}
