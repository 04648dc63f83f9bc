/*
 * Runs the monthly sign-in panel. OnUIShow fetches the month's rewards if PlayerData has none;
 * Init then fills up to 31 DailyDay cells and requests the sign record. OnGetDaySignSuccess masks
 * the signed days and starts DoSign, which either reports an existing sign or asks the server to
 * sign. Both the sign reply and the Buqian reply apply the award, mask the next cell, advance
 * m_count and add a day to the sign record. CheckCanBuqian then decides whether the Btn_buqian
 * button shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using GameData;


namespace NetFrame.Scripts
{
	public class DailyMaster : PopUIPanel
	{	
		public GameObject GridGo;
	
	
	
		/// <summary>
		/// Cell components for day01 to day31, found once and reused on later shows.
		/// </summary>
		private List<DailyDay> m_days;	
		private UILabel m_iconNumber;
		public AudioSource Sound ;
		public UILabel dayCount;
		public GameObject dailyEft;
		public GameObject eft;
		List<SignAwardInfo> m_rewards = null;

		private PropUIData m_data;
		private int monthDays =0;
		/// <summary>
		/// Stays false until DoSign finishes; cell clicks are ignored before then.
		/// </summary>
		private bool m_inited = false;
		/// <summary>
		/// Count of signed days, and also the index of the next cell to mask. With 5 days signed,
		/// m_count is 5 and the next sign masks m_days[5].
		/// </summary>
		private int m_count = 0;
		/// <summary>
		/// Sign record from the server, keyed by day-of-month string. Its entry count drives
		/// CheckCanBuqian.
		/// </summary>
		private DaySignInfoRes m_DaySignInfoRes;
		private bool m_isSigned;

		public GameObject Btn_buqian;
		public GameObject Tag_buqian;
		
		private void Init()
		{			
			m_rewards = PlayerData.AppDaySignData.Rewards;
			monthDays = m_rewards.Count;
			if (this.m_days == null)
			{
				this.m_days = new List<DailyDay>();
				for (int i = 0; i < 31; i++)
				{
					// Paths are zero-padded below ten: i = 0 gives "day01" and i = 9 gives
					// "day10".
					string path = i >= 9 ? "day" + (i + 1) : "day0" + (i + 1);
					this.m_days.Add(ObjectHelp.GetChildComponent<DailyDay>(this.GridGo, path));
				}
			}
			for (int i = 0; i < 31; i++)
			{
				// Months with fewer than 31 rewards hide the trailing cells; for example, 30
				// rewards hides only day31.
				if (i < monthDays)
				{
					m_days[i].ShowData(m_rewards[i]);
				}
				else
				{
					m_days[i].gameObject.SetActive(false);
				}
				
			}

			NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
			// The sign record is requested on every Init, so each show redraws the masks and then
			// runs DoSign.
			StartCoroutine(nm.GetDaySignInfo(OnGetDaySignSuccess));
		}
		
		private IEnumerator DoSign()
		{
			RedPointManager rpm =AppRoot.GetInstance<RedPointManager>();
		    // Both success handlers set SignRes to 1. A later open of the panel therefore shows
		    // the already-signed message instead of calling DaySign again.
		    if (rpm.SignRes == 1)
			{
				GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
				gui.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("DailyMaster.cs_0") + string.Empty);
				m_inited = true;
				CheckCanBuqian();
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
			 
			NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
            yield return StartCoroutine(nm.DaySign(OnDaySignSuccess));
			
			// m_inited is set only after the DaySign coroutine returns, so cell clicks stay
			// disabled during the request.
			m_inited = true;
			yield break;
		}
		   
		
		public override void OnUIShow(object[] args)
		{
			base.OnUIShow(args);
			// With no cached month data, the rewards are fetched first and Init runs from
			// GetDaySignMonthInfoSuccess. Otherwise the cached rewards are reused.
			if (PlayerData.AppDaySignData == null)
			{		
				PlayerData.AppDaySignData = new AppDaySignData();
				NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
				StartCoroutine(nm.GetDaySignMonthInfo(GetDaySignMonthInfoSuccess));
			}
			else
			{
				Init();
			}
		}
		private void OnGetDaySignSuccess(DaySignInfoRes obj)
		{
			if (obj.signMsg != null)
			{
				m_count = obj.signMsg.Count;
			}
			m_DaySignInfoRes = obj;
			PlayerData.AppDaySignData.Count = m_count;
			UpdateDaysCountDes();
			// Masks cells 0 to m_count - 1, one per signed day.
			for (int i = 0; i < m_count; i++)
			{
				m_days[i].ShowMask();

			}
		    StartCoroutine(DoSign());
		}

		
		private void UpdateDaysCountDes()
		{
			dayCount.text = m_count.ToString();
		}

		
		private void GetDaySignMonthInfoSuccess(DaySignAllRewardsRes obj)
		{
			PlayerData.AppDaySignData.Rewards = obj.awards;
			Init();
		}

		protected override void OnClose()
		{
			base.OnClose();
			Gui.ShowMainUI();
			Destroy(eft);
		}
		
		private void OnDaySignSuccess(DaySignRes obj)
		{

			RedPointManager redPoss = AppRoot.GetInstance<RedPointManager>();
			redPoss.BoolSignRed = false;
			redPoss.SignRes = 1;
			
			// Currency updates apply to any award; item updates happen only when the award carries
			// a bag item. Awards go through Cost as negative amounts. With social == 1, vipGold is
			// added to gold.
			if (obj != null && obj.award != null)
			{
			    if(CacheData.Switch.social == 1)
				{
					PlayerData.Cost(new PlayerCost { Food = -obj.award.food, Gold = -(obj.award.gold + obj.award.vipGold), Ingot = -obj.award.gold_bond2 });				
				}else
				{
					PlayerData.Cost(new PlayerCost { Food = -obj.award.food, Gold = -obj.award.gold, Ingot = -obj.award.gold_bond2});
				}
				var item = obj.award.bagItem;
				var count = obj.award.count;
				var itemCounts = new List<int>();
				var items = new List<SerData.SerBagPropData>();
				// The reward popup is started only inside this branch, so a currency-only award
				// shows no popup. With social == 1 the popup also lists vipGold.
				if (item != null)
				{
					items.Add(item);
					itemCounts.Add(count);
					PlayerData.AddProp(item);
					if(CacheData.Switch.social == 1)
					{
						PackageReward pr = new PackageReward(){ items = items,itemCounts = itemCounts,gold = obj.award.gold,wine = obj.award.food, gold2 = obj.award.gold_bond2, vipGold = obj.award.vipGold};
						StartCoroutine(ShowGetPropPanel(pr));
					}else
					{
						PackageReward pr = new PackageReward(){ items = items,itemCounts = itemCounts,gold = obj.award.gold,wine = obj.award.food, gold2 = obj.award.gold_bond2};
						StartCoroutine(ShowGetPropPanel(pr));
					}
				}
			}
			var gui = AppRoot.GetInstance<GameUIManager>();
			var word = Local.Get("DailyUI_SignSuccess");
			gui.ShowWord(word);
			m_days[m_count].ShowMask();
			// Each sign spawns a new effect copy at the cell just masked; eft then refers to the
			// newest copy.
			eft = Instantiate(dailyEft) as GameObject;
			eft.SetActive(true);
			eft.transform.position = m_days[m_count].transform.position;
			Sound.Play();
			m_count ++;
			PlayerData.AppDaySignData.Count = m_count;
			UpdateDaysCountDes();
			PlayerData.AppDaySignData.IsSign = true;
			if (m_DaySignInfoRes != null)
			{
				if (m_DaySignInfoRes.signMsg == null)
				{
					m_DaySignInfoRes.signMsg = new Dictionary<string, string>();
				}

				// The key is the day of month taken from RedPointManager.current_time, for example
				// "7" on the 7th. It is added only once.
				DateTime dateTime = MathHelp.GetTime(redPoss.current_time.ToString());
				
				if (!m_DaySignInfoRes.signMsg.ContainsKey(dateTime.Day.ToString()))
				{
					m_DaySignInfoRes.signMsg.Add(dateTime.Day.ToString(),"1");
				}
			}
			CheckCanBuqian();
		}

		private IEnumerator ShowGetPropPanel(PackageReward item)
		{
			yield return new WaitForSeconds(1.5f);
			GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
			gui.ShowManyItem(item);
		}

		// 返回两位数天数
		private string GetCurDay()
		{
			// Uses the device clock; day 7 gives "07".
			int day = DateTime.Now.Day;
			string dayStr = day.ToString();
			if (day < 10)
			{
				dayStr = "0" + dayStr;
			}
			return dayStr;
		}

		/// <summary>
		/// 签到物品的信息
		/// </summary>
		/// <param name="sender"></param>
		void OnSigniconClick(GameObject sender)
		{
			if (!m_inited)
				return;
			var dailyDay = sender.transform.parent.GetComponent<DailyDay>();
			// The reward is found by the clicked cell's position in m_days. index + 1 is passed to
			// the mask as the 1-based day.
			int index = m_days.IndexOf(dailyDay);
			var award = m_rewards[index];
			if (award.type == "3")
			{
				var config = ConfigManager.GetConfig<PropConfigItem>(award.item_id);
				if (config != null)
				{
					ModelPropData md = new ModelPropData (award.item_id, Convert.ToInt32(award.num), 1);
					// Equip items open the equipment tip. Other items and all currency types open
					// the daily mask.
					if (config.PropType == (int) EmPropItemType.Equip)
					{
						Gui.ShowEquipTip(md);
					}
					else
					{
						Gui.ShowDailymask(md, index + 1, this);
					}
				}
			}
			else
			{
				// Unknown award types stay EmResPropType.None.
				EmResPropType epType = EmResPropType.None;
				switch (award.type) 
				{
   				case "0":
				epType = EmResPropType.Gold;
				break;
				case "1":
				epType = EmResPropType.Ingot;
				break;
				case "2":
				epType = EmResPropType.Food;
				break;
				default: break;
				}
				ResPropData rpd = ResPropData.GenResProp(epType, Convert.ToInt32(award.num));
                Gui.ShowDailymask(rpd, index + 1, this);
			}
		}
		public UILabel dailyinfo;
		void OnDailuinfoClick(GameObject sender)
		{		
			var gui = AppRoot.GetInstance<GameUIManager>();
			string word = string.Format(Local.Get("DailyUI_DesContent"),24);		
			gui.ShowConfirm(word);
			
		}
		public void	OnClickBuQian(GameObject sender)
		{
			BtnOk ();
		}

		 bool isQingqiu = false;
		private void BtnOk()
		{
			// A Buqian request needs at least 10 gold_bond. Below that, only a red warning shows
			// and no request is sent.
			if (PlayerData.RoleData.gold_bond < 10)
			{
				var gui = AppRoot.GetInstance<GameUIManager>();
				gui.ShowWord (LocalizationManager.GetShowWord("NotEnoughGold2"),Color.red);
				return;
			}			
			StartCoroutine ("Buqian");
		}

		private IEnumerator  Buqian()
		{
			// isQingqiu blocks a second request while one is in flight. It is cleared after the
			// ReplenishSign coroutine finishes.
			if (isQingqiu == true)
				yield break;
			isQingqiu = true;
			NetworkManager nm = AppRoot.GetInstance<NetworkManager>();
			yield return StartCoroutine(nm.ReplenishSign(OnReplenishSignFun));
			isQingqiu = false;
		}

		private void OnReplenishSignFun(DaySignRes obj)
		{
			// The server's gold_bond replaces the local balance before the award is applied.
			PlayerData.RoleData.gold_bond = obj.gold_bond;
			
			RedPointManager redPoss = AppRoot.GetInstance<RedPointManager>();
			
			redPoss.BoolSignRed = false;
			redPoss.SignRes = 1;
			
			if (obj != null && obj.award != null)
			{
				if(CacheData.Switch.social == 1)
				{
					PlayerData.Cost(new PlayerCost { Food = -obj.award.food, Gold = -(obj.award.gold + obj.award.vipGold), Ingot = -obj.award.gold_bond2 });
				}else
				{
					PlayerData.Cost(new PlayerCost { Food = -obj.award.food, Gold = -obj.award.gold, Ingot = -obj.award.gold_bond2});
				}
				var item = obj.award.bagItem;
				var count = obj.award.count;
				var itemCounts = new List<int>();
				var items = new List<SerData.SerBagPropData>();
				if (item != null)
				{
					items.Add(item);
					itemCounts.Add(count);
					PlayerData.AddProp(item);
					if(CacheData.Switch.social == 1)
					{
						PackageReward pr = new PackageReward(){ items = items,itemCounts = itemCounts,gold = obj.award.gold,wine = obj.award.food , gold2 = obj.award.gold_bond2,vipGold = obj.award.vipGold};
						StartCoroutine(ShowGetPropPanel(pr));				
					}else
					{
						PackageReward pr = new PackageReward(){ items = items,itemCounts = itemCounts,gold = obj.award.gold,wine = obj.award.food, gold2 = obj.award.gold_bond2};
						StartCoroutine(ShowGetPropPanel(pr));
					}
				}
			}
			
			m_days[m_count].ShowMask();
			eft = Instantiate(dailyEft) as GameObject;
			eft.SetActive(true);
			eft.transform.position = m_days[m_count].transform.position;
			Sound.Play();
			m_count ++;
			PlayerData.AppDaySignData.Count = m_count;
			UpdateDaysCountDes();
			PlayerData.AppDaySignData.IsSign = true;
			if (m_DaySignInfoRes != null)
			{
				if (m_DaySignInfoRes.signMsg == null)
				{
					m_DaySignInfoRes.signMsg = new Dictionary<string, string>();
				}
				// Fills the lowest day number missing from the record. For example, with days 1, 2
				// and 4 recorded, "3" is added; the loop stops at monthDays.
				for (int i = 1; i< monthDays+1; i++)
				{
					if (!m_DaySignInfoRes.signMsg.ContainsKey(i.ToString()))
					{
						m_DaySignInfoRes.signMsg.Add(i.ToString(),"1");
						break;
					}
				}
			}
			CheckCanBuqian();
		}


		
		private void CheckCanBuqian()
		{
			if (m_DaySignInfoRes != null)
			{
				RedPointManager redPoss = AppRoot.GetInstance<RedPointManager>();
				DateTime dateTime = MathHelp.GetTime(redPoss.current_time);
				int nowday = dateTime.Day;
				// The button shows only while the recorded count is below both the month's reward
				// count and today's server day. On the 10th, with 7 recorded and 30 rewards, it
				// shows.
				int hadSignCount = m_DaySignInfoRes.signMsg.Count;
				if (hadSignCount < monthDays && hadSignCount < nowday)
				{
					Btn_buqian.SetActive(true);
					Tag_buqian.SetActive(true);
					// The tag sits at the next unsigned cell, clamped to the last reward cell, and
					// is offset 50 left and 25 up from it.
					int i = m_count > monthDays - 1 ? monthDays - 1 : m_count;
					float x,y;
					x = m_days[i].transform.position.x -50;
					y = m_days[i].transform.position.y + 25;
					Tag_buqian.transform.position = new Vector3(x,y,Tag_buqian.transform.position.z);
				}
				else
				{
					Btn_buqian.SetActive(false);
					Tag_buqian.SetActive(false);
				}
			}
			else
			{
				Btn_buqian.SetActive(false);
				Tag_buqian.SetActive(false);
			}
		}

	}
}
