/*
 * Shows the next step of a reward chain saved on the device and lets the player claim it. OnUIShow
 * reads the saved progress and the reward config as JSON from LocalStoreData.
 * OnGetBussinessInfoRes keeps both, picks one of two buttons from a RedPointManager flag, and lays
 * out the reward slots for the config entry keyed by next_id. OnClickLingqu sends the claim, and
 * OnGetBussinessRewardRes applies the granted gold, food, ingots and items to PlayerData. It then
 * moves on to the config entry that targets the claimed id, saves the new progress under the same
 * key, and closes the panel.
 */
using UnityEngine;
using SerData;
using GameData;
using LitJson;

public class LineReward : PopUIPanel
{
	public GameObject[] M_btns;
	public LineRewardItem[] M_items;
	private NetworkManager m_net;
	private string m_bussinessId;
	/// <summary>
	/// Reward config and progress from the last OnGetBussinessInfoRes; the claim callback edits the
	/// progress object and saves it back.
	/// </summary>
	private ConfigBussinessDataRes m_bussinessDataRes;
	private BussinessInfoRes m_BussinessInfoRes;
	
	private BoxCollider Btn1_box;
	/// <summary>
	/// Caches the first button's collider, which OnClickLingqu disables for two seconds after each
	/// claim.
	/// </summary>
	internal override void Awake()
	{
		Btn1_box = M_btns[0].GetComponent<BoxCollider>();
		m_net = AppRoot.GetInstance<NetworkManager>();
		base.Awake();
	}
	
	public override void OnUIShow(object[] args)
	{
		// Cleared before loading, so a failed or missing load leaves OnClickLingqu doing nothing.
		m_bussinessId = "";
		base.OnUIShow(args);
		if (LocalStoreData.SOperator.HasKey("type9"))
		{
			BussinessInfoRes BussinessInfoRes1 = (LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true));
			if (BussinessInfoRes1 != null)
			{
				ConfigBussinessDataRes configBussinessDataRes = (LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData9"), true));
				if (configBussinessDataRes != null)
				{
					OnGetBussinessInfoRes(configBussinessDataRes, BussinessInfoRes1);
				}
			}
		}
	}
	
	private void OnGetBussinessInfoRes(ConfigBussinessDataRes obj,BussinessInfoRes obj2)
	{
		m_bussinessDataRes = obj;
		m_BussinessInfoRes = obj2;
		RedPointManager theRedPointManager = AppRoot.GetInstance<RedPointManager>();
		if (theRedPointManager.BoolLineReward)
		{
			M_btns[0].SetActive(true);
			M_btns[1].SetActive(false);
		}else
		{
		    M_btns[0].SetActive(false);
			M_btns[1].SetActive(true);
		}
		
			// The step shown is the config entry whose key is next_id as text, and its
			// bussiness_id becomes the id sent when claiming.
			if (obj.config != null && obj.config.ContainsKey(obj2.next_id.ToString()))
			{
				m_bussinessId = obj.config[obj2.next_id.ToString()].bussiness_id.ToString();
				string reward_id = obj.config[obj2.next_id.ToString()].reward_id.ToString();

				
			if (obj.rewards.ContainsKey(reward_id))
			{
				BussinessReward rewardB = obj.rewards[reward_id];
				// Slots fill in order: gold, wine, gold2, then listed items. Example: gold and
				// wine set plus two item ids give slots 0 and 1 for currency and slots 2 and 3 for
				// items, so count is 4 and nothing is hidden.
				int index = 0;
				if (rewardB.gold > 0)
				{
					M_items[index].gameObject.SetActive(true);
					M_items[index].Show("5500003",(obj.rewards[reward_id].gold));
					index++;
				}
				if (rewardB.wine > 0)
				{
					M_items[index].gameObject.SetActive(true);
					M_items[index].Show("5500002",(obj.rewards[reward_id].wine));
					index++;
				}
				if (rewardB.gold2 > 0)
				{
					M_items[index].gameObject.SetActive(true);
					M_items[index].Show("5500001",(obj.rewards[reward_id].gold2));
					index++;
				}
				if (rewardB.item_ids != null)
				{
					int count = rewardB.item_ids.Count + index;
					for (int i = index; i < count; i++)
					{
						M_items[i].gameObject.SetActive(true);
						// counts must line up with item_ids by position and hold integer text.
						M_items[i].Show(rewardB.item_ids[i - index], int.Parse(rewardB.counts[i - index]));
					}

					// With count 3 only slot 3 is hidden; unused slots are cleared only when
					// item_ids is not null, and M_items needs at least four entries.
					if (count <= 3)
					{
						for (int i = count; i <= 3; i++)
						{
							M_items[i].gameObject.SetActive(false);
						}
					}
				}
            }
		}
	}
	
	protected override void OnClose()
	{
        ShowMainUI();
		base.OnClose();
	}
	
	private void btn1boxControll()
	{
		Btn1_box.enabled = true;
	}
	
	
	public void OnClickLingqu(GameObject sender)
	{
		if (m_bussinessId != "")
		{
			Btn1_box.enabled = false;
			// btn1boxControll re-enables the collider after two seconds, so clicks in between send
			// no second request.
			Invoke("btn1boxControll",2.0f);
			StartCoroutine(m_net.GetBussinessReward(m_bussinessId,9, OnGetBussinessRewardRes));
			
		}
	}
	
	private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
	{

		GameUIManager mamager = AppRoot.GetInstance<GameUIManager>();
		mamager.ShowManyItem(obj.reward, null);

		int cost_gold = 0;
		int cost_food = 0;
		int cost_ingot = 0;
		cost_gold = obj.reward.gold;
		cost_food = obj.reward.wine;
		cost_ingot = obj.reward.gold2;

		// The granted amounts go to PlayerData.Cost as negative values, the same form LegionReward
		// uses for battle gold and food.
		PlayerCost pc = new PlayerCost();
		pc.Gold = -cost_gold;
		pc.Food = -cost_food;
		pc.Ingot = -cost_ingot;

		PlayerData.Cost(pc);

		if (obj.reward.items != null)
		{
			foreach (var item in obj.reward.items)
			{
				// An item whose bag index already holds a stack has that stack's count set to
				// item_count; otherwise the item is added as a new stack.
				BagPropData tempBagPropData = PlayerData.GetPropByIndex(item.b_index);
				if (tempBagPropData != null)
				{
					PlayerData.PropCountChangeTo(tempBagPropData, item.item_count);
				}
				else
				{
					PlayerData.AddProp(new SerBagPropData[] { item });
				}
			}
		}

        RedPointManager theRedPointManager = AppRoot.GetInstance<RedPointManager>();
		//先判断是否领取物品如果领取物品更新数据，然后判断是否是最后一次领取
		foreach (var item in m_bussinessDataRes.config)
		{
			string key = item.Key;
			BussinessInfoConfig _BussinessInfoConfig = item.Value;
			if (_BussinessInfoConfig.target_id.ToString() == m_bussinessId)
			{
				m_BussinessInfoRes.seconds = _BussinessInfoConfig.done_value;
				m_BussinessInfoRes.next_id = _BussinessInfoConfig.bussiness_id;
				string jsonStr = JsonMapper.ToJson(m_BussinessInfoRes);
				LocalStoreData.SOperator.SetString("type1_4", jsonStr);
				theRedPointManager.SecondLineReward = _BussinessInfoConfig.done_value;
				theRedPointManager.BoolLineReward = false;

				string reward_id = _BussinessInfoConfig.reward_id.ToString();
				if (m_bussinessDataRes.rewards.ContainsKey(reward_id))
				{
					BussinessReward rewardB = m_bussinessDataRes.rewards[_BussinessInfoConfig.reward_id.ToString()];
					int index = 0;
					if (rewardB.gold > 0)
					{
						M_items[index].gameObject.SetActive(true);
						M_items[index].Show("5500003", (m_bussinessDataRes.rewards[reward_id].gold));
						index++;
					}
					if (rewardB.wine > 0)
					{
						M_items[index].gameObject.SetActive(true);
						M_items[index].Show("5500002", (m_bussinessDataRes.rewards[reward_id].wine));
						index++;
					}
					if (rewardB.gold2 > 0)
					{
						M_items[index].gameObject.SetActive(true);
						M_items[index].Show("5500001", (m_bussinessDataRes.rewards[reward_id].gold2));
						index++;
					}
					if (rewardB.item_ids != null)
					{
						int count = rewardB.item_ids.Count + index;
						for (int i = index; i < count; i++)
						{
							M_items[i].gameObject.SetActive(true);
							M_items[i].Show(rewardB.item_ids[i - index], int.Parse(rewardB.counts[i - index]));
						}

						if (count <= 3)
						{
							for (int i = count; i <= 3; i++)
							{
								M_items[i].gameObject.SetActive(false);
							}
						}
					}
				}
				// A positive done_value shows the second button instead of the first.
				if (_BussinessInfoConfig.done_value > 0)
				{
					M_btns[0].SetActive(false);
					M_btns[1].SetActive(true);
				}else
				{
				    M_btns[0].SetActive(true);
					M_btns[1].SetActive(false);
				}

				//更新ID
				m_bussinessId = _BussinessInfoConfig.bussiness_id.ToString();
				OnClose();
				return;

			}

		}

	    // No step follows the claimed one: both fields are saved as -999 and the have-line-reward
	    // flag is cleared.
	    m_BussinessInfoRes.seconds = -999;
		m_BussinessInfoRes.next_id = -999;
		string lastJsonStr = JsonMapper.ToJson(m_BussinessInfoRes);
		LocalStoreData.SOperator.SetString("type1_4", lastJsonStr);
		theRedPointManager.BoolHaveLineReward = false;
		OnClose();
	}
	
}
