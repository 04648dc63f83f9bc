/*
 * Runs the upgrade screen for CacheData.ShowInfoUIItemData. A paged WarcraftBookUpgradeBagList
 * lets the player mark items as feed. Each toggle adds or subtracts exp in the shared
 * WarcraftCommon.TotalExp, shown as a green "+n" beside the current exp. The upgrade button sends
 * the selected ids. The response writes the new level, exp and config into CacheData, refreshes
 * the consumed and upgraded list entries, and resets TotalExp. OnClose calls
 * CacheData.UpgradeWarcraftNotity once if any upgrade succeeded while the screen was open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using SelleTra.Warcraft;

public class WarcraftUpgradeUI : SUIMaskPanel
{
	public WarcraftBookUpgradeBagList mWarcraftBookListRight;
	public UIPageWarcraftControl mUIPageWarcraftControl;
	public WarcraftItemInfo mWarcraftItemInfo;


	public UILabel mLblCurrentLv;
	public UILabel mLblNextlv;
	public UILabel mLblName;

	/// <summary>
	/// Set by a successful upgrade response and consumed by OnClose.
	/// </summary>
	bool IsUpdgrade = false;

	private bool mUpgradeLockClick = false;
    
    #region callback

    internal void OnDestroy()
	{
		mUIPageWarcraftControl.mHandleUIPageWarcraftControlNotify = null;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	internal override void Awake()
	{
		Init();
		base.Awake();
	}
    #endregion

	/// <summary>
	/// Init this instance.
	/// 初始化
	/// </summary>
	void Init()
	{
		mUIPageWarcraftControl.mHandleUIPageWarcraftControlNotify = OnHandleUIPageWarcraftControlNotifyCallBack;
	}

	#region show Info
	public override void OnUIShow(object[] args)
	{
		InitInfo();
		
		base.OnUIShow(args);
	}
	public void InitInfo()
	{
		// TotalExp is static and shared with the list's cap check, so it is reset here to stop
		// selections from a previous showing carrying over.
		WarcraftCommon.TotalExp = 0;
		mUpgradeLockClick = false;
		mUIPageWarcraftControl.PageMax	= CacheData.GetTotalNum();
		mUIPageWarcraftControl.Page		= 1;
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		WarcraftShowInfoUI.WarcraftShowInfo_Type showType = CacheData.ShowWarcraftShowInfoType;
		ShowItemInfo();
		mWarcraftBookListRight.Init(mUIPageWarcraftControl.Page, mUIPageWarcraftControl.PageMax);
		mWarcraftBookListRight.FillData(CacheData.WarcraftUIItemDatas, mUIPageWarcraftControl.Page);
		// The handler is set after FillData, so toggles are reported only from here on.
		mWarcraftBookListRight.SetHandleWarcraftUIItem(OnHandleWarcraftUIItem);

		if (!warcraftUIItemData.mIsEqpment)
		{
			// An item that is not equipped also appears in the bag list; its own entry is passed
			// to RemoveYourself, and entries reporting IsRemoveSelf ignore taps.
			mWarcraftBookListRight.RemoveYourself(CacheData.ShowInfoUIItemDataIndex);
		}
		if (mWarcraftItemInfo != null)
		{
			mWarcraftItemInfo.Init();
			mWarcraftItemInfo.FillData(warcraftUIItemData, showType == WarcraftShowInfoUI.WarcraftShowInfo_Type.E_WarcraftShowInfoBag ? true : false);
		}
	}
	void ShowItemInfo()
	{
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		// mLblCurrentLv shows the current exp, and mLblNextlv shows the exp needed for this level
		// and quality, or the localized max-level text.
		mLblCurrentLv.text = warcraftUIItemData.mExp.ToString();
		if (warcraftUIItemData.mLevel < warcraftUIItemData.ConfigItem.Max_level)
		{
			mLblNextlv.text = WarcraftCommon.GetLevelExp(warcraftUIItemData.mLevel, warcraftUIItemData.ConfigItem.Quality).ToString();
		}
		else
		{
			mLblNextlv.text = string.Empty +LocalizationManager.Instance.GATData.Get("WarcraftUpgradeUI.cs_0") +string.Empty;
		}
		
		mLblName.text = warcraftUIItemData.ConfigItem.Name;
		mLblName.color = WarcraftCommon.GetPinjieColor(warcraftUIItemData.ConfigItem.Quality);
	}
	#endregion

	protected override void OnClose()
	{
		// UpgradeWarcraftNotity runs only when an upgrade succeeded during this showing, and the
		// flag is cleared so it runs once.
		if (IsUpdgrade)
		{
			CacheData.UpgradeWarcraftNotity();
			IsUpdgrade = false;
		}
		mUpgradeLockClick = false;
		base.OnClose();
	}

	#region 界面上点击事件监听
	void OnUpgradeBtnClick(GameObject sender)
	{
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		if (warcraftUIItemData.mLevel >= warcraftUIItemData.ConfigItem.Max_level)
		{
			GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
			gameuiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftUpgradeUI.cs_1") + string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftUpgradeUI.cs_0") +LocalizationManager.Instance.GATData.Get("WarcraftUpgradeUI.cs_2") +string.Empty);
			return;
		}

		// GetUpgradeIds also fills the index list that ReflushDataByIndexList uses after the
		// response; with nothing selected, no request is sent.
		string ids = mWarcraftBookListRight.GetUpgradeIds();
		if (string.IsNullOrEmpty(ids))
		{
			return;
		}

		StartCoroutine(_OnUpgradeBtnClick(ids));
	}

	IEnumerator _OnUpgradeBtnClick(string ids)
	{
		if (mUpgradeLockClick)
		{
			yield break;
		}
		mUpgradeLockClick = true;
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();
		// The second argument is 1 for an equipped item and 0 otherwise; the lock is released only
		// after the request coroutine finishes.
		yield return StartCoroutine(net.GetUpgradeWarcraftRequire(CacheData.ShowInfoUIItemData.mId, CacheData.ShowInfoUIItemData.mIsEqpment ? 1 : 0, ids, OnUpgradeWarcraftCallBack));
		mUpgradeLockClick = false;
	}

	void OnUpgradeWarcraftCallBack(UpgradeWarcraftResponse r)
	{
		IsUpdgrade = true;
		mWarcraftBookListRight.ReflushDataByIndexList();

		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		// The threshold comes from the level below the new one and the quality of the config read
		// before any replacement.
		int exp = WarcraftCommon.GetWarcraftAdvancedExp(r.w_level - 1, warcraftUIItemData.ConfigItem.Quality);
		// The old level is saved before it is overwritten; it decides whether the config is
		// replaced and is passed on for the equipped view.
		int level = CacheData.ShowInfoUIItemData.mLevel;
		CacheData.ShowInfoUIItemData.mLevel = r.w_level;
		CacheData.ShowInfoUIItemData.mExp = r.w_exp;
		if (level != r.w_level)
		{
			// The config key is "warcraf_id_level", for example warcraf_id 12 at level 3 gives
			// "12_3".
			string strKey = string.Format("{0}_{1}", CacheData.ShowInfoUIItemData.ConfigItem.warcraf_id, r.w_level);
			WarcraftConfigItem warcraftUIItemconfigItem = ConfigManager.GetConfig<WarcraftConfigItem>(strKey);
			CacheData.ShowInfoUIItemData.ConfigItem = warcraftUIItemconfigItem;
		}
		// Stored exp becomes the remainder over the threshold, for example w_exp 350 with a
		// threshold of 300 leaves 50.
		CacheData.ShowInfoUIItemData.mExp = r.w_exp - exp;
		WarcraftShowInfoUI.WarcraftShowInfo_Type showType = CacheData.ShowWarcraftShowInfoType;
		if (showType == WarcraftShowInfoUI.WarcraftShowInfo_Type.E_WarcraftShowInfoEqp)
		{
			int general_id = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
			CacheData.ReplaceWarcraftConfigReflush(general_id, warcraftUIItemData.ConfigItem, level);
		}
		if (!warcraftUIItemData.mIsEqpment)
		{
			mWarcraftBookListRight.ReflushYourself(CacheData.ShowInfoUIItemDataIndex, r.w_level);
		}	
		ShowItemInfo();
		mWarcraftItemInfo.FillData(warcraftUIItemData, showType == WarcraftShowInfoUI.WarcraftShowInfo_Type.E_WarcraftShowInfoBag ? true : false);
		// The selected items are consumed, so the pending exp total goes back to zero.
		WarcraftCommon.TotalExp = 0;
	}

	void OnCloseBtnClick(GameObject sender)
	{
		OnClose();
	}
	#endregion

	void OnHandleUIPageWarcraftControlNotifyCallBack(int page)
	{
		// Forwards page changes from the page control to the list.
		mWarcraftBookListRight.SetPageVisable(page);
	}

	/// <summary>
	/// totalexp is signed: positive when an item is selected and negative when it is cleared.
	/// </summary>
	void OnHandleWarcraftUIItem(WarcraftUIItem sender, int totalexp)
	{
		WarcraftCommon.TotalExp += totalexp;
		ShowCurrentItemCurrentExp();
	}

	void ShowCurrentItemCurrentExp()
	{
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		if (WarcraftCommon.TotalExp == 0)
		{
			mLblCurrentLv.text = warcraftUIItemData.mExp.ToString();
		}
		else
		{
			// Uses NGUI color markup to show the pending gain in green, for example exp 40 with
			// 120 pending gives "40[2ab200]+120[-]"; at 0 pending, only the plain exp is shown.
			mLblCurrentLv.text = string.Format("{0}[2ab200]+{1}[-]", warcraftUIItemData.mExp, WarcraftCommon.TotalExp);
		}
	}
}
