/*
 * Shows the detail panel for the warcraft in CacheData.ShowInfoUIItemData: name colored by
 * quality, level, exp progress and description. The action buttons shown depend on
 * CacheData.ShowWarcraftShowInfoType and the config type. Equip and unload send requests through
 * NetworkManager coroutines guarded by click locks, then close the panel. Upgrade opens the
 * upgrade screen. Fetch and sell run the callbacks set by SetShowWarcraftShowInfo and then close.
 * The panel closes itself whenever CacheData.GetWarcraftLock() returns false, checked in Awake and
 * again every frame in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class WarcraftShowInfoUI : SUIMaskPanel
{
	public WarcraftItemInfo mWarcraftItemInfo;

	public GameObject mBtnEqpment;
	public GameObject mBtnUnLoad;
	public GameObject mBtnUpgrade;
	public GameObject mBtnFetch;
	public GameObject mBtnSell;
	public GameObject mBtnSell02;

	public UILabel mLblName;
	public UILabel mLblLv;
	public UILabel mLblExpNum;
	public UILabel mLblSkillDesc;

	private bool mOnEqpmentClickLock = false;
	private bool mOnUnLoadClickLock = false;

	/// <summary>
	/// Both callbacks are set only by SetShowWarcraftShowInfo and cleared in OnDestroy; fetch and
	/// sell close the panel even when they are null.
	/// </summary>
	private Action mOnShowWarcraftSellCallBack;
	private Action mOnShowWarwcraftFetchCallBack;

	#region callback
	internal void OnDestroy()
	{
		mOnShowWarcraftSellCallBack = null;
		mOnShowWarwcraftFetchCallBack = null;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	internal override void Awake()
	{
		if (!CacheData.GetWarcraftLock())
		{
			OnClose();
		}
		Init();
		base.Awake();
	}

	void Update()
	{
		// Polls every frame, so the panel closes as soon as the lock is released, even while open.
		if (!CacheData.GetWarcraftLock())
		{
			OnClose();
		}
	}

	#endregion

	/// <summary>
	/// Init this instance.
	/// 初始化
	/// </summary>
	void Init()
	{
	}

	#region show Info
	public override void OnUIShow(object[] args)
	{
		// Clears the click locks before filling, so a lock left over from an earlier showing
		// cannot block the buttons.
		mOnEqpmentClickLock = false;
		mOnUnLoadClickLock = false;
		InitInfo();
		base.OnUIShow(args);
	}

	public void InitInfo()
	{
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		WarcraftShowInfo_Type showType = CacheData.ShowWarcraftShowInfoType;
		if (mWarcraftItemInfo != null)
		{
			mWarcraftItemInfo.Init();
			// Passes true only for the bag view.
			mWarcraftItemInfo.FillData(warcraftUIItemData, showType == WarcraftShowInfo_Type.E_WarcraftShowInfoBag ? true : false);
		}

		// All six buttons are hidden first, so any combination not matched below shows no buttons.
		mBtnEqpment.SetActive(false);
		mBtnUnLoad.SetActive(false);
		mBtnUpgrade.SetActive(false);
		mBtnFetch.SetActive(false);
		mBtnSell.SetActive(false);
		mBtnSell02.SetActive(false);

		switch (showType)
		{
			case WarcraftShowInfo_Type.E_WarcraftShowInfoBag:
				// In the bag and equipped views, only config type 1 gets buttons: upgrade with
				// equip, or upgrade with unload.
				if (warcraftUIItemData.ConfigItem.type == 1)
				{
					mBtnUpgrade.SetActive(true);
					mBtnEqpment.SetActive(true);
				}
				break;
			case WarcraftShowInfo_Type.E_WarcraftShowInfoEqp:
				if (warcraftUIItemData.ConfigItem.type == 1)
				{
					mBtnUpgrade.SetActive(true);
					mBtnUnLoad.SetActive(true);
				}
				break;
			case WarcraftShowInfo_Type.E_WarcraftShowInfoFetch:
				// In the fetch view, type 2 offers only the second sell button; every other type
				// offers fetch and sell.
				if (warcraftUIItemData.ConfigItem.type == 2)
				{
					mBtnSell02.SetActive(true);
				}
				else
				{
					mBtnFetch.SetActive(true);
					mBtnSell.SetActive(true);
				}
				break;
			default:
				break;
		}
		mLblName.text = warcraftUIItemData.ConfigItem.Name;
		mLblName.color = WarcraftCommon.GetPinjieColor(warcraftUIItemData.ConfigItem.Quality);
		mLblLv.text = "Lv" + warcraftUIItemData.mLevel;
		// Below max level the label reads exp over the exp needed for this level and quality, for
		// example "40/100"; at max level it shows the localized text instead.
		if (warcraftUIItemData.mLevel < warcraftUIItemData.ConfigItem.Max_level)
		{
			mLblExpNum.text = string.Format("{0}/{1}", warcraftUIItemData.mExp, WarcraftCommon.GetLevelExp(warcraftUIItemData.mLevel, warcraftUIItemData.ConfigItem.Quality));
		}
		else
		{
			mLblExpNum.text = string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_11") +string.Empty;
		}
		mLblSkillDesc.text = warcraftUIItemData.ConfigItem.Desc;
	}
	#endregion

	protected override void OnClose()
	{
		if (mWarcraftItemInfo != null)
		{
			mWarcraftItemInfo.Clear();
			// Dropping the reference makes later InitInfo calls skip the item info, because they
			// check it for null.
			mWarcraftItemInfo = null;
		}
		mOnEqpmentClickLock = false;
		mOnUnLoadClickLock = false;
		base.OnClose();
	}

	#region 界面上点击事件监听
	void OnEqpmentBtnClick(GameObject sender)
	{
		// A negative index means no free equip slot; otherwise the index is the slot to use.
		int index = CacheData.IsWarcraftEqpFull();
		if (index < 0)
		{
			GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
			gameuiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_12") + "、" + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_13") +string.Empty);
			return;
		}

		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		// Equipping stops here with a message when IsRepeat reports this config.
		if (CacheData.IsRepeat(warcraftUIItemData.ConfigItem))
		{
			GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
			gameuiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_14") + "、" +LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_15") +string.Empty);
			return;
		}
		
		StartCoroutine(_OnEqpmentBtnClick(index, warcraftUIItemData.mId));
	}

	IEnumerator _OnEqpmentBtnClick(int index, string id)
	{
		// The lock lets only one equip request run at a time; repeated taps during a request end
		// here.
		if (mOnEqpmentClickLock)
		{
			yield break;
		}
		mOnEqpmentClickLock = true;
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();
		int general_id = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
		// The slot is sent as index + 1, so slot 0 becomes 1. The lock is released and the panel
		// closed only after the request coroutine finishes.
		yield return StartCoroutine(net.GetEquipmentWarcraft(general_id, index + 1, id));
		mOnEqpmentClickLock = false;
		OnClose();
	}

	void OnUnLoadBtnClick(GameObject sender)
	{
		// Unloading is refused with a message when the bag is full.
		if (CacheData.IsWarcraftBagFull())
		{
			GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
			gameuiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_0") + "、" + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_1") +"℃"+ LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_2") +"?"+LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_3") +string.Empty);
			return;
		}
		StartCoroutine(_OnUnLoadBtnClick());
	}

	IEnumerator _OnUnLoadBtnClick()
	{
		if (mOnUnLoadClickLock)
		{
			yield break;
		}
		mOnUnLoadClickLock = true;
		WarcraftUIItemData uiItemData = CacheData.ShowInfoUIItemData;
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();
		int general_id = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
		// Sends -1 as the position, together with the current hero and the item id.
		yield return StartCoroutine(net.OnUnLoadWarcraft(general_id, -1, uiItemData.mId));
		mOnUnLoadClickLock = false;
		OnClose();
	}
	void OnUnLoadWarcraftCallBack(global::SelleTra.Warcraft.EquipmentWarcraftResponse r)
	{

	}

	void OnUpgradeBtnClick(GameObject sender)
	{
		GameUIManager gameuiManager = AppRoot.GetInstance<GameUIManager>();
		WarcraftUIItemData warcraftUIItemData = CacheData.ShowInfoUIItemData;
		// At max level this shows a message instead of opening the upgrade screen; this panel
		// stays open either way.
		if (warcraftUIItemData.mLevel >= warcraftUIItemData.ConfigItem.Max_level)
		{
			gameuiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_4") +"?"+LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_5") +"у"+LocalizationManager.Instance.GATData.Get("WarcraftShowInfoUI.cs_6") +string.Empty);
			return;
		}
		gameuiManager.ShowWarcraftUpgrade();
	}
	void OnFetchBtnClick(GameObject sender)
	{
		if (mOnShowWarwcraftFetchCallBack != null)
		{
			mOnShowWarwcraftFetchCallBack();
		}
		OnClose();
	}

	void OnSellBtnClick(GameObject sender)
	{
		if (mOnShowWarcraftSellCallBack != null)
		{
			mOnShowWarcraftSellCallBack();
		}
		OnClose();
	}
	#endregion

	/// <summary>
	/// The values are Eqp = 0, Bag = 1 and Fetch = 2, in declaration order.
	/// </summary>
	public enum WarcraftShowInfo_Type
	{
		E_WarcraftShowInfoEqp,
		E_WarcraftShowInfoBag,
		E_WarcraftShowInfoFetch,
	}

	internal void SetShowWarcraftShowInfo(Action OnShowWarcraftSellCallBack, Action OnShowWarwcraftFetchCallBack)
	{
		this.mOnShowWarcraftSellCallBack = OnShowWarcraftSellCallBack;
		this.mOnShowWarwcraftFetchCallBack = OnShowWarwcraftFetchCallBack;
	}
}
