/*
 * Builds the seven-day sign-in popup and sends the claim for the current day. SignForAWeek.Show
 * gives each day's config to one SignAweekControll cell and keeps the cell whose day matches the
 * check-in day. BrtGetItem sends the claim request. The response applies the reward to PlayerData,
 * fills SignSevenGetItem, moves the kept cell to its past-day state and shows OneFa half a second
 * later. Show must run with a matching day before a claim response arrives, because the handler
 * uses that stored cell.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one day cell: its state relative to the current day and a single reward icon and label.
/// </summary>
public class SignAweekControll : MonoBehaviour
{
	/// <summary>
	/// Holds three state objects, indexed 0 for the current day, 1 for earlier days and 2 for later
	/// days; exactly one is left active.
	/// </summary>
	public GameObject[] Scene;
	public UILabel Text;
	public UISprite Spr_icon;
	public UISprite Frame;
	public int Count;
	public BussinessReward Temp;
	public string name;

	/// <summary>
	/// Only one reward is shown, picked in the order gold, wine, gold_bond, then the first item.
	/// For example, gold 0 and wine 50 gives sprite "5500002" and the text "&lt;cs_1 text&gt; x50".
	/// </summary>
	public void Show(SevenSignCfg sevenCfg, int nowDay)
	{
		if (sevenCfg.days_num == nowDay)
		{
			this.Scene[0].SetActive(true);
			this.Scene[1].SetActive(false);
			this.Scene[2].SetActive(false);
		}
		else if (sevenCfg.days_num < nowDay)
		{
			this.Scene[0].SetActive(false);
			this.Scene[1].SetActive(true);
			this.Scene[2].SetActive(false);
		}
		else
		{
			this.Scene[0].SetActive(false);
			this.Scene[1].SetActive(false);
			this.Scene[2].SetActive(true);
		}
		if (sevenCfg.gold != 0)
		{
			this.Spr_icon.spriteName = "5500003";
			this.Text.text = string.Empty +LocalizationManager.Instance.GATData.Get("SignAweekControll.cs_0") +" x" + sevenCfg.gold.ToString();
		}
		else if (sevenCfg.wine != 0)
		{
			this.Spr_icon.spriteName = "5500002";
			this.Text.text = string.Empty + LocalizationManager.Instance.GATData.Get("SignAweekControll.cs_1") + " x" + sevenCfg.wine.ToString();
		}
		else if (sevenCfg.gold_bond != 0)
		{
			this.Spr_icon.spriteName = "5500001";
			this.Text.text = string.Empty +LocalizationManager.Instance.GATData.Get("SignAweekControll.cs_2") +" x" + sevenCfg.gold_bond.ToString();
		}
		else if (sevenCfg.item != null && sevenCfg.item.Count > 0)
		{
			this.Count = sevenCfg.item[0].count;
			this.Spr_icon.spriteName = sevenCfg.item[0].item_id.ToString();
			PropConfigItem prop = ConfigManager.GetConfig<PropConfigItem>(sevenCfg.item[0].item_id);
			this.Text.text = prop.Name + " x" + sevenCfg.item[0].count;
			// The item id needs at least four characters for this prefix test; ids starting with
			// "4200" get the "framepis" frame, and all others use the frame for their prop grade.
			if (sevenCfg.item[0].item_id.ToString().Substring(0, 4) == "4200")
			{
				this.Frame.spriteName = "framepis";
			}
			else
			{
				this.Frame.spriteName = "frame" + prop.Grade.ToString();
			}
		}
	}

	/// <summary>
	/// Switches the cell to the earlier-day state after its reward has been claimed.
	/// </summary>
	public void ChaneScene()
	{
		this.Scene[0].SetActive(false);
		this.Scene[1].SetActive(true);
		this.Scene[2].SetActive(false);
	}
}
public class SignForAWeek : PopUIPanel
{
	/// <summary>
	/// Holds the cell for the check-in day, set only by Show and used when the claim response
	/// arrives.
	/// </summary>
	private SignAweekControll m_signAweekControll;
	public GameObject OneFa;
	private SevenSignCfg m_day;
	public SignSevenGetItem SignSevenGetItem;
	public SignAweekControll[] M_signControlls;
	private NetworkManager m_net;
	private int m_count;
	internal override void Awake()
	{
		this.m_net = AppRoot.GetInstance<NetworkManager>();
		base.Awake();
	}
	public void Show(SevenSignRes obj)
	{
		if (obj.checkin != null)
		{
			int num = obj.checkin.days_num;
			foreach (KeyValuePair<string, SevenSignCfg> keyValuePair in obj.cfg)
			{
				// Maps days_num to an array slot, so day 1 goes to index 0; days_num must be
				// between 1 and the array length.
				SignAweekControll signAweekControll = this.M_signControlls[keyValuePair.Value.days_num - 1];
				signAweekControll.Show(keyValuePair.Value, num);
				if (keyValuePair.Value.days_num == num)
				{
					this.m_signAweekControll = signAweekControll;
				}
			}
		}
	}
	protected override void OnClose()
	{
		// Restores the main UI and sets PopCompleted before the base close runs.
		this.ShowMainUI();
		PlayerData.PopCompleted = true;
		base.OnClose();
	}
	public void BrtGetItem()
	{
		// Runs the claim request as a coroutine; OnGetAddCheckinRes receives the result.
		base.StartCoroutine(this.m_net.GetAddCheckin(this.OnGetAddCheckinRes));
	}
	private void OnGetAddCheckinRes(AddCheckinRes obj)
	{
		// The first dictionary holds currency rewards keyed by the same sprite names the cells
		// use; the second holds the item reward.
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		Dictionary<string, int> dictionary2 = new Dictionary<string, int>();
		int gold = obj.receve.gold;
		int wine = obj.receve.wine;
		int gold_bond = obj.receve.gold_bond;
		if (gold > 0)
		{
			dictionary.Add("5500003", gold);
		}
		if (wine > 0)
		{
			dictionary.Add("5500002", wine);
		}
		if (gold_bond > 0)
		{
			dictionary.Add("5500001", gold_bond);
		}
		// Passes each reward to the cost routine as a negative amount, so 100 gold becomes Gold =
		// -100; wine maps to Food and gold_bond maps to Ingot.
		PlayerCost playerCost = default(PlayerCost);
		playerCost.Gold = -gold;
		playerCost.Food = -wine;
		playerCost.Ingot = -gold_bond;
		PlayerData.Cost(playerCost);
		SignSevenItem item = obj.receve.item;
		if (item != null)
		{
			GameData.BagPropData onePropByCfgID = PlayerData.GetOnePropByCfgID(item.item_id);
			// An item already in the bag gets the received count through PropCountChangeTo;
			// otherwise the server item is added as a new bag entry.
			if (onePropByCfgID != null)
			{
				this.m_count = item.count;
				PlayerData.PropCountChangeTo(onePropByCfgID, this.m_count);
			}
			else
			{
				this.m_count = item.count;
				PlayerData.AddProp(new SerData.SerBagPropData[]
				{
					item
				});
			}
			dictionary2.Add(item.item_id, this.m_count);
		}
		this.SignSevenGetItem.Show(dictionary2, dictionary);
		this.m_signAweekControll.ChaneScene();
		// Invoke finds ShowGetItem by its name, so renaming that method stops OneFa from
		// appearing.
		base.Invoke("ShowGetItem", 0.5f);
	}
	private void ShowGetItem()
	{
		this.OneFa.SetActive(true);
	}
	public void BrtClose()
	{
		this.OnClose();
	}
}
