/*
 * Keeps the bag list on the upgrade screen, where tapping items marks them as feed for the
 * warcraft being upgraded. Each tap toggles an item's upgrade frame and reports a signed exp
 * change through the handler set by SetHandleWarcraftUIItem. WarcraftUpgradeUI uses that change to
 * update the shared WarcraftCommon.TotalExp. GetUpgradeIds collects the selected ids and records
 * their list positions in IndexList. After a successful upgrade, ReflushDataByIndexList reuses
 * those positions, so it depends on the most recent GetUpgradeIds call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarcraftBookUpgradeBagList : WarcraftBookBagList
{
	public delegate void HandleWarcraftBookUpgradeBagList(WarcraftUIItem sender, int exp);
	WarcraftUIItem mWarcraftUIItem = null;
	public WarcraftUpgradeConfirm	mWarcraftUpgradeConfirm = null;
	HandleWarcraftBookUpgradeBagList mHandleWarcraftBookUpgradeBagList;
	List<int> IndexList = new List<int>();
	/// <summary>
	/// Ignores taps on entries that have no data or config, or that report IsRemoveSelf.
	/// </summary>
	public override void OnHandleWarcraftUIItemCallBack(WarcraftUIItem sender) 
	{
		if (sender.mWarcraftUIItemData == null || sender.mWarcraftUIItemData.ConfigItem == null)
		{
			return;
		}

		if (sender.IsRemoveSelf())
		{
			return;
		}
		//资质上限检测
		WarcraftUIItemData warcraftSelectUIItemData = CacheData.ShowInfoUIItemData;
		int maxWarcraftExp	= WarcraftCommon.GetWarcraftMaxExp(warcraftSelectUIItemData);
		int totalexp		= WarcraftCommon.GetWarcraftTotalExp(warcraftSelectUIItemData);
		int selectTotalExp	= WarcraftCommon.TotalExp + totalexp;
		GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
		// New selections are refused when the shown item's own exp plus the accumulated selection
		// already reaches its cap. For example, a cap of 1000 with 700 own and 300 selected gives
		// 1000 <= 1000, so the tap is refused. Deselecting an item is always allowed.
		if (maxWarcraftExp <= selectTotalExp && !sender.GetUpgradeFrame())
		{
			gameuiManager.ShowWord(string.Empty +LocalizationManager.Instance.GATData.Get("WarcraftBookUpgradeBagList.cs_0") +string.Empty+ LocalizationManager.Instance.GATData.Get("WarcraftBookUpgradeBagList.cs_0") + LocalizationManager.Instance.GATData.Get("WarcraftBookUpgradeBagList.cs_1") +string.Empty);
			return;
		}
		int exp = WarcraftCommon.GetWarcraftTotalExp(sender.mWarcraftUIItemData);
		// A higher-level item that is not yet selected goes straight through BtnOk, which toggles
		// and reports it the same way as the path below.
		if (WarcraftCommon.IsHighLevel(sender.mWarcraftUIItemData, warcraftSelectUIItemData) && !sender.GetUpgradeFrame())
		{
			mWarcraftUIItem = sender;
			BtnOk(gameObject);

			return;
		}
		sender.SetUpgradeFrame();
		if (mHandleWarcraftBookUpgradeBagList != null)
		{
			// SetUpgradeFrame toggles the item first, so the current state gives the sign: +exp
			// when it is now selected and -exp when it was just cleared. Without a handler, the
			// frame toggles but no exp is reported.
			exp = sender.GetUpgradeFrame() ? exp : -exp;
			mHandleWarcraftBookUpgradeBagList(sender, exp);
		}

	}

	/// <summary>
	/// Returns the comma-joined mIds of selected entries in list order, for example "a,b" for
	/// entries 0 and 3, and leaves IndexList as [0,3]. An empty string means nothing is selected.
	/// Entries with no data are skipped but still counted in the index.
	/// </summary>
	internal string GetUpgradeIds()
	{
		string ids = string.Empty;
		int index = -1;
		IndexList.Clear();
		foreach (GameObject item in mItemList)
		{
			index++;
			WarcraftUIItem warcraftItem = item.GetComponent<WarcraftUIItem>();
			if (warcraftItem.mWarcraftUIItemData != null)
			{
				if (!warcraftItem.GetUpgradeFrame() || string.IsNullOrEmpty(warcraftItem.mWarcraftUIItemData.mId))
				{
					continue;
				}
				if (string.IsNullOrEmpty(ids))
				{
					ids = warcraftItem.mWarcraftUIItemData.mId;
				}
				else
				{
					ids = string.Format("{0},{1}", ids, warcraftItem.mWarcraftUIItemData.mId);
				}
				IndexList.Add(index);
			}
		}

		return ids;
	}

	internal void RemoveYourself(int index)
	{
		GameObject item = mItemList[index];
		WarcraftUIItem warcraftItem = item.GetComponent<WarcraftUIItem>();
		if (warcraftItem != null)
		{
			warcraftItem.RemoveYourself(index);
		}
	}

	internal int[] GetIndexList()
	{
		return IndexList.ToArray();
	}

	/// <summary>
	/// Rebuilds each entry recorded by the last GetUpgradeIds call from its reset data, so consumed
	/// entries update in place.
	/// </summary>
	internal void ReflushDataByIndexList()
	{
		foreach (int index in IndexList)
		{
			 GameObject item =mItemList[index];
			WarcraftUIItem warcraftItem = item.GetComponent<WarcraftUIItem>();
			WarcraftUIItemData warcraftItemData = warcraftItem.mWarcraftUIItemData;
			if (warcraftItemData == null)
			{
				Debug.LogError("[Cg][WarcraftMainUI][HandleEquipmentWarcraftNotify]start");
			}
			warcraftItemData.ReSetWarcraftUIItemData();
			if (warcraftItem != null)
			{
				warcraftItem.FillDataBag(warcraftItemData);
			}
		}
	}

	/// <summary>
	/// Refreshes one entry with a new level; the upgrade screen uses it for the upgraded item's own
	/// bag entry.
	/// </summary>
	internal void ReflushYourself(int index, int level)
	{
		GameObject item = mItemList[index];
		WarcraftUIItem warcraftItem = item.GetComponent<WarcraftUIItem>();
		if (warcraftItem != null)
		{
			warcraftItem.ReflushYourself(level);
		}
	}
	
	#region button callback

	void BtnCancel(GameObject sender)
	{
	}

	void BtnOk(GameObject sender)
	{
		if (mWarcraftUIItem != null)
		{
			mWarcraftUIItem.SetUpgradeFrame();
		}
		int exp = WarcraftCommon.GetWarcraftTotalExp(mWarcraftUIItem.mWarcraftUIItemData);
		if (mHandleWarcraftBookUpgradeBagList != null)
		{
			exp = mWarcraftUIItem.GetUpgradeFrame() ? exp : -exp;
			mHandleWarcraftBookUpgradeBagList(mWarcraftUIItem, exp);
		}	
	}		
	#endregion

	/// <summary>
	/// Stores the handler that receives (item, signed exp) from every toggle.
	/// </summary>
	public void SetHandleWarcraftUIItem(HandleWarcraftBookUpgradeBagList handleWarcraftUIItem)
	{		
		mHandleWarcraftBookUpgradeBagList = handleWarcraftUIItem;
	}
}
