/*
 * Shows one business reward entry and lets the player claim it. Show picks the panel variant from
 * the function type, fills the done-value labels, sets the claim button's state, and fills the
 * slots from the reward dictionary entry keyed by rewardid. BrtGetReward starts a network
 * coroutine. Its callback credits the reward to PlayerData, records the claimed id in the locally
 * stored JSON for that type, refreshes red points and the Active components on the object passed
 * to Show, and then closes. Show must run before BrtGetReward, because m_bussid, m_type and m_obj
 * are set only there.
 */
using System.Collections.Generic;
using LinKingLib;
using LitJson;
using UnityEngine;
public class RewardInfo : SUIMaskPanel
{
	//ui
	public UISprite SprType;
	public UIImageLabel LabName;
	public UIImageLabel LabName2;
	public UIImageLabel LabName3;
	public UISprite BrtGet;
	/// <summary>
	/// Items, Icon, Frame, Name and Counts are parallel arrays: each shown reward uses one slot
	/// index across all five.
	/// </summary>
	public GameObject[] Items;
	public UISprite[] Icon;
	public UISprite[] Frame;
	public UILabel[] Name;
	public UILabel[] Counts;

	public GameObject SprGold2;

	public GameObject Type1;
	public GameObject Type2;
	public GameObject Type5;

	//data
	private int m_bussid;
	private int m_type;

	private GameObject m_obj;
	private float m_resnum;

	public void Show(int type, int bussid, Dictionary<string, BussinessReward> rewards, int rewardid, int donevalue, bool cantget, GameObject obj)
	{
		m_bussid = bussid;
		m_type = type;
		m_obj = obj;
		// Only these three types turn on a variant group and SprGold2; any other type disables
		// SprType and hides SprGold2.
		if(type == (int)GameData.GameFuncType.RECHARGE_TEST_MONEY)
		{
			Type1.SetActive (true);
			SprGold2.SetActive (true);
		}
		else if(type == (int)GameData.GameFuncType.RECHARGE_TEST_SOULPRO)
		{
			Type2.SetActive (true);
			SprGold2.SetActive (true);
		}
		else if(type == (int)GameData.GameFuncType.RECHARGE_TEST_FULLVIP7)
		{
			Type5.SetActive (true);
			SprGold2.SetActive (true);
		}
		else
		{
			SprType.enabled = false;
			SprGold2.SetActive (false);
			LabName.Text = string.Empty;
		}

		LabName.Text = donevalue.ToString();
		LabName2.Text = donevalue.ToString();
		LabName3.Text = donevalue.ToString();

		// Turning off the collider is what stops clicks, since the sprite swap only changes the
		// look.
		if (cantget) {
			BrtGet.spriteName = "wq";
			BrtGet.gameObject.GetComponent<Collider>().enabled = false;
		}
		else
		{
			BrtGet.spriteName = "qw";
			BrtGet.gameObject.GetComponent<Collider>().enabled = true;
		}
		
		ShowItem (rewards,rewardid);
	}

	private void ShowItem(Dictionary<string, BussinessReward> rewards,int rewardid)
	{
		// Only the entry whose key equals rewardid's decimal string is drawn, and the slot counter
		// i starts at 0 inside it.
		foreach (var item in rewards){
			if (item.Key == rewardid.ToString ()) {
				int i = 0;
				if (item.Value.gold > 0) {
					Items[i].SetActive(true);
					Icon[i].spriteName = "5500003";
					Frame[i].spriteName = "frame1";
					Name[i].text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("RewardInfo.cs_0") + "[-]";
					// Amounts of 10000 or more are shown scaled by 10000 with the localized "wan"
					// word, so gold 25000 shows as 2.5 followed by that word.
					if(item.Value.gold >= 10000)
					{
						m_resnum = item.Value.gold / 10000f;
						Counts[i].text = m_resnum + LocalizationManager.GetShowWord("wan");
					}
					else
					{
						Counts[i].text = item.Value.gold.ToString();
					}
					i++;
				}
				if (item.Value.wine > 0) {
					Items[i].SetActive(true);
					Icon[i].spriteName = "5500002";
					Frame[i].spriteName = "frame1";
					Name[i].text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("RewardInfo.cs_1") + "[-]";
					if(item.Value.wine >= 10000)
					{
						m_resnum = item.Value.wine / 10000f;
						Counts[i].text = m_resnum + LocalizationManager.GetShowWord("wan");
					}
					else
					{
						Counts[i].text = item.Value.wine.ToString();
					}
					i++;
				}
				// gold2 is always shown as its raw count, with no scaling.
				if (item.Value.gold2 > 0) {
					Items[i].SetActive(true);
					Icon[i].spriteName = "5500001";
					Frame[i].spriteName = "frame1";
					Name[i].text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("RewardInfo.cs_2") + "[-]";
					Counts[i].text = item.Value.gold2.ToString();
					i++;
				}

				// k steps through counts in parallel with item_ids, so counts[k] belongs to the
				// k-th id.
				if( item.Value.item_ids != null )
				{
					int k = 0;
					foreach(string goodsId in item.Value.item_ids)
					{
						// Returning here ends the whole method, so once slot 5 is reached the
						// remaining items and any general are not shown.
						if(i >= 5){
							return;
						}
						PropConfigItem general = ConfigManager.GetConfig<PropConfigItem>(goodsId);
						Items[i].SetActive(true);
						Icon[i].spriteName = general.Icon;
						
						// Grade only picks the name colour; a grade outside 1 to 12 leaves the
						// label's existing colour in place.
						switch (general.Grade) {
						case 1:
							Name[i].color = new Color (1f, 1f, 1f);
							break;
						case 2:
							Name[i].color = new Color (230f / 255f, 218f / 255f, 107f / 255f);
							break;
						case 3:
							Name[i].color = new Color (131f / 255f, 233f / 255f, 101f / 255f);
							break;
						case 4:
							Name[i].color = new Color (230f / 255f, 218f / 255f, 107f / 255f);
							break;
						case 5:
							Name[i].color = new Color (230f / 255f, 218f / 255f, 107f / 255f);
							break;
						case 6:
							Name[i].color = new Color (243f / 255f, 124f / 255f, 225f / 255f);
							break;
						case 7:
							Name[i].color = new Color (243f / 255f, 124f / 255f, 225f / 255f);
							break;
						case 8:
							Name[i].color = new Color (243f / 255f, 124f / 255f, 225f / 255f);
							break;
						case 9:
							Name[i].color = new Color (254f / 255f, 169f / 255f, 82f / 255f);
							break;
						case 10:
							Name[i].color = new Color (254f / 255f, 169f / 255f, 82f / 255f);
							break;
						case 11:
							Name[i].color = new Color (254f / 255f, 169f / 255f, 82f / 255f);
							break;
						case 12:
							Name[i].color = new Color (254f / 255f, 169f / 255f, 82f / 255f);
							break;
						}
						
						// Ids starting with "4200" or "49990" get the "framepis" frame and a fixed
						// colour whatever their grade. Every other id gets "frame" plus its grade,
						// so grade 3 gives "frame3".
						if(goodsId.Substring(0,4) == "4200" || goodsId.Substring(0,5) == "49990") {
							Frame[i].spriteName = "framepis";
							Name[i].color = new Color (243f / 255f, 124f / 255f, 225f / 255f);
						} else {
							Frame[i].spriteName = "frame" +general.Grade;
						}
						
						// Without counts, the slot still gets its icon and frame, but its name and
						// count text keep whatever they held before.
						if(item.Value.counts != null)
						{
							Name[i].text = general.Name;
							Counts[i].text = item.Value.counts[k];
						}
						i++;
						k++;
					}
				}
				// A general_id of "-1" or null means no general. Otherwise the general takes the
				// next free slot with frame6 and an empty count.
				if(item.Value.general_id != "-1" && item.Value.general_id != null)
				{
					if(i >= 5){
						return;
					}
					ModelConfigItem red = ConfigManager.GetConfig<ModelConfigItem> (item.Value.general_id);
					Items[i].SetActive(true);
					Icon[i].spriteName = red.ID;
					Name[i].text = red.Name;
					Name[i].color = new Color (243f / 255f, 124f / 255f, 225f / 255f);
					Frame[i].spriteName = "frame6";
					Counts[i].text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Sends the m_bussid and m_type stored by Show.
	/// </summary>
	public void BrtGetReward()
	{
		NetworkManager networkManager = AppRoot.GetInstance<NetworkManager>();
		StartCoroutine(networkManager.GetBussinessReward(m_bussid.ToString(), m_type, OnGetBussinessRewardRes));
	}

	private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
	{
		#region countnow
		// A null response leaves the panel open and changes nothing.
		if(obj == null){
			return;
		}
		// Each gain is the server's item_count minus the local count, read before the item is
		// added. A local 3 and a server 5 give 2, which the popup shows.
		var updatecounts = new List<int> ();
		var counts = obj.reward.items;
		if(counts != null){
			foreach (SerData.SerBagPropData item in counts) {
				int count = PlayerData.GetCountByBindex (item.b_index);
				updatecounts.Add(item.item_count - count);
				PlayerData.AddProp(new SerData.SerBagPropData[]{item});
			}
		}

		var pk = new PackageReward {
			items = obj.reward.items,
			itemCounts = updatecounts,
			
			gold = obj.reward.Gold,
			wine = obj.reward.wine,
			gold2 = obj.reward.Ingot,
		};
		GameUIManager gameUIManager = null;
		gameUIManager = AppRoot.GetInstance<GameUIManager>();
		gameUIManager.ShowManyItem(pk, obj.reward.general);

		// The reward amounts are negated before PlayerData.Cost, so the reward goes in as a
		// negative cost.
		PlayerCost cost = new PlayerCost();
		cost.Gold = - obj.reward.gold;
		cost.Food = - obj.reward.wine;
		cost.Ingot = - obj.reward.Ingot;
		PlayerData.Cost(cost);

		// Props the player already owns are set to the server's count; props not found by b_index
		// are added.
		if(obj.reward.items != null){
			foreach (SerData.SerBagPropData item in obj.reward.items) {
				GameData.BagPropData o = PlayerData.GetPropByIndex(item.b_index);
				if (o != null)
					PlayerData.PropCountChangeTo(o, item.item_count);
				else
				{
					PlayerData.AddProp(new SerData.SerBagPropData[]{item});
				}
			}
		}

		//获得的将领，放到将领背包中
		if(obj.reward.general != null)
		{
			// The general is added only if no hero with that general_id exists yet.
			GameData.RedHeroData hero = PlayerData.GetRedHero(obj.reward.general.general_id);
			if(hero == null)
			{
				PlayerData.AddHero(new GameData.RedHeroBattleData[]{new GameData.RedHeroBattleData(obj.reward.general)});
			}
		}
		
		//LocalStore
		if (m_type == (int)GameData.GameFuncType.RECHARGE_TEST_MONEY) {
			BussinessInfoRes obj1 = JsonMapper.ToObject<BussinessInfoRes> (LocalStoreData.SOperator.GetString ("type1_4"), true);
			if (obj1 != null && LocalStoreData.SOperator.GetInt ("type15") == 1) {
				if(obj1.c_fetched == null){
					obj1.c_fetched = new Dictionary<int,string> ();
				}
				obj1.c_fetched.Add(m_bussid,string.Empty);
				
				var jd = JsonMapper.ToJson(obj1);
				LocalStoreData.SOperator.SetString("type1_4", jd);
			}
			
			var red = AppRoot.GetInstance<RedPointManager>();
			red.Active15RedPoint = red.CheckActive15RedPoint();
		}
		if (m_type == (int)GameData.GameFuncType.RECHARGE_TEST_FULLVIP7) {
			BussinessInfoRes obj1 = JsonMapper.ToObject<BussinessInfoRes> (LocalStoreData.SOperator.GetString ("type1_4"), true);
			if (obj1 != null && LocalStoreData.SOperator.GetInt ("type17") == 1) {
				if(obj1.cc_gb2_fetched == null){
					obj1.cc_gb2_fetched = new Dictionary<int,string> ();
				}
				obj1.cc_gb2_fetched.Add(m_bussid,string.Empty);
				
				var jd = JsonMapper.ToJson(obj1);
				LocalStoreData.SOperator.SetString("type1_4", jd);
			}
			
			var red = AppRoot.GetInstance<RedPointManager>();
			red.Active17RedPoint = red.CheckActive17RedPoint();
		}
		if (m_type == (int)GameData.GameFuncType.RECHARGE_TEST_SOULPRO) {
			BussinessInfoRes obj1 = JsonMapper.ToObject<BussinessInfoRes> (LocalStoreData.SOperator.GetString ("type1_4"), true);
			if (obj1 != null && LocalStoreData.SOperator.GetInt ("type18") == 1) {
				if(obj1.scharge_fetched == null){
					obj1.scharge_fetched = new Dictionary<int,string> ();
				}
				obj1.scharge_fetched.Add(m_bussid,string.Empty);
				
				var jd = JsonMapper.ToJson(obj1);
				LocalStoreData.SOperator.SetString("type1_4", jd);
			}
			
			var red = AppRoot.GetInstance<RedPointManager>();
			red.Active18RedPoint = red.CheckActive18RedPoint();
		}
		
		#endregion
		AppRoot.GetInstance<GameUIManager>().ShowWord("[FF2626]" + LocalizationManager.Instance.GATData.Get("RewardInfo.cs_3") + "[-]");
		
		// The claim button switches to its claimed look and loses its collider, matching what Show
		// does for cantget.
		BrtGet.spriteName = "wq";
		BrtGet.gameObject.GetComponent<Collider>().enabled = false;
		
		#region red
		// 获取物体上附加的脚本组件
		var active1 = m_obj.GetComponent<Active1>();
		if (active1 != null) 
		    active1.SetState();
		// m_obj comes from Show, and each Active component found on it refreshes its own state.
		var active2 = m_obj.GetComponent<Active2>();
		if (active2 != null) 
		    active2.SetState();
		var active5 = m_obj.GetComponent<Active5>();
		if (active5 != null) 
		    active5.SetState();
		#endregion
		// Closing comes last, so every state update above is finished first.
		Close();
	}
	
	/// <summary>
	/// Closes without claiming anything.
	/// </summary>
	public void OnBrtClose() {
		Close ();
	}
}
