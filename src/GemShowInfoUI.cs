/*
 * Shows the details of the gem in CacheData.ShowGemInfoUIItemData and offers actions chosen by
 * CacheData.ShowGemShowInfoType. On show it fills the icon, the resonance list and the attribute
 * list, turns on a button group for the show type, and writes the name, level and slot labels. It
 * closes itself whenever CacheData.IsLockGemModel is false, both when shown and on every frame.
 * Button handlers open other gem panels through GameUIManager or send an unload request in a
 * coroutine; OnClose releases the child components and drops their references.
 */
using Assets.Scripts.Game.Gem.UI.ShowInfoUI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GemShowInfoUI : SUIMaskPanel
{
    public GemItemInfo mGemItemInfo;

    public GemSymPathizeList mGemSymPathizeList;

    public GemItemAttrInfoList mGemItemAttrInfoList;

    public GameObject mBtnEqpment;

    public GameObject mBtnUnLoad;

    public GameObject mBtnUpgrade;

    public GameObject mBtnDecompose;

    public GameObject mBtnCancel;

    public GameObject mBtnUpgrade_g;

    public GameObject mBtnUnLoad_g;

    public UILabel mLblName;

    public UILabel mLblLv;

    public UILabel mLblTypeDesc;

    public UILabel mLblPosDesc;

    /// <summary>
    /// Click guards; both are reset on show and on close.
    /// </summary>
    private bool mOnEqpmentClickLock;

    private bool mOnUnLoadClickLock;

    private Action mOnShowGemCancelCallBack;

    internal void OnDestroy()
    {
        // Dropping the callback on destroy releases whatever it captured.
        mOnShowGemCancelCallBack = null;
    }

    internal override void Awake()
    {
        Init();
        base.Awake();
    }

    private void Init()
    {
    }

    /// <summary>
    /// The lock is checked before InitInfo, so nothing is filled when the model is not locked;
    /// base.OnUIShow runs last, after the content is set.
    /// </summary>
    public override void OnUIShow(object[] args)
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }

        mOnEqpmentClickLock = false;
        mOnUnLoadClickLock = false;
        InitInfo();
        base.OnUIShow(args);
    }

    /// <summary>
    /// Checking every frame closes the panel as soon as the lock is cleared elsewhere.
    /// </summary>
    private void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
    }

    public void InitInfo()
    {
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        var showType = CacheData.ShowGemShowInfoType;

        //攻略宝石
        if (mGemItemInfo != null)
        {
            mGemItemInfo.Init();
            mGemItemInfo.FillData(uiItemData, showType == GemShowInfo_Type.E_GemShowInfoBag);
        }

        //按钮
        mBtnEqpment.SetActive(false);
        mBtnUnLoad.SetActive(false);
        mBtnUpgrade.SetActive(false);
        mBtnDecompose.SetActive(false);
        mBtnCancel.SetActive(false);
        mBtnUpgrade_g.SetActive(false);
        mBtnUnLoad_g.SetActive(false);

        //共鳴
        if (mGemSymPathizeList != null)
        {
            mGemSymPathizeList.Init();
            // Passes true, so the resonance rows are always built here.
            mGemSymPathizeList.FillData(uiItemData, true);
        }

        //属性说明
        if (mGemItemAttrInfoList != null)
        {
            mGemItemAttrInfoList.Init();
            mGemItemAttrInfoList.FillData(uiItemData.ConfigItem);
        }

        // Every button was hidden above, so only the set for this show type becomes visible. A
        // show type not listed here leaves all buttons hidden.
        switch (showType)
        {
            case GemShowInfo_Type.E_GemShowInfoBag:
                {
                    mBtnDecompose.SetActive(true);
                    mBtnUpgrade.SetActive(true);
                    mBtnEqpment.SetActive(true);
                }
                break;
            case GemShowInfo_Type.E_GemShowInfoEqp:
                {
                    mBtnUpgrade.SetActive(true);
                    mBtnUnLoad.SetActive(true);
                }
                break;
            case GemShowInfo_Type.E_GemShowInfoLoad:
                {
                    mBtnCancel.SetActive(true);
                    mBtnUpgrade_g.SetActive(true);
                    mBtnUnLoad_g.SetActive(true);
                }
                break;
        }
        mLblName.text = uiItemData.ConfigItem.Name;
        mLblName.color = GemCommon.GetPinjieColor(uiItemData.ConfigItem.Quality);
        string lvStr = string.Format("{0}", uiItemData.ConfigItem.GemLevel);
        if (uiItemData.ConfigItem.GemNextId < 0)
        {
            lvStr = string.Format("{0}", lvStr);
        }
        // GemLevel 5, for example, gives "Lv5".
        mLblLv.text = "Lv" + lvStr;
        string posStr = string.Empty;
        // Six or more slots show one localized text instead of a list. Fewer slots list each slot
        // name followed by two spaces, so two slots A and B give "A  B  ".
        if (uiItemData.ConfigItem.GemPosList.Count >= 6)
        {
            posStr = string.Empty + LocalizationManager.Instance.GATData.Get("GemShowInfoUI.cs_2") + string.Empty;
        }
        else
        {
            foreach (var pos in uiItemData.ConfigItem.GemPosList)
            {
                posStr += GemCommon.ShowGemPosName(pos) + "  ";
            }
        }
        mLblPosDesc.text = posStr;
    }

    /// <summary>
    /// Each child is released and its reference set to null, so a later OnUIShow passes over them
    /// through the null checks in InitInfo.
    /// </summary>
    protected override void OnClose()
    {
        if (mGemItemInfo != null)
        {
            mGemItemInfo.Clear();
            mGemItemInfo = null;
        }
        if (mGemSymPathizeList != null)
        {
            mGemSymPathizeList.UnInit();
            mGemSymPathizeList = null;
        }
        if (mGemItemAttrInfoList != null)
        {
            mGemItemAttrInfoList.UnInit();
            mGemItemAttrInfoList = null;
        }
        mOnEqpmentClickLock = false;
        mOnUnLoadClickLock = false;
        base.OnClose();
    }

    private void OnEqpmentBtnClick(GameObject sender)
    {
        GameUIManager tmpGameUIManager = AppRoot.GetInstance<GameUIManager>();
        tmpGameUIManager.ShowGemLoadUI();
    }

    private void OnUnLoadBtnClick(GameObject sender)
    {
        StartCoroutine(_OnUnLoadBtnClick());
    }

    /// <summary>
    /// The flag is set before the request and cleared after it finishes, so clicks while the
    /// request runs end at once. The gem's slot type is stored in CacheData.GemPosType before the
    /// request is sent.
    /// </summary>
    private IEnumerator _OnUnLoadBtnClick()
    {
        //防止重复点击操作
        if (mOnUnLoadClickLock)
        {
            yield break;
        }
        mOnUnLoadClickLock = true;
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        var net = AppRoot.GetInstance<NetworkManager>();
        int generalId = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
        CacheData.GemPosType = uiItemData.mGemPosType;
        // Waits for the removal request, which gets the gem id, the slot type as an int and the
        // current hero's general id, and then closes the panel.
        yield return StartCoroutine(net.GetGemRemove(uiItemData.ConfigItem.GemId, (int)uiItemData.mGemPosType, generalId));
        mOnUnLoadClickLock = false;
        OnClose();
    }

    private void OnUpgradeBtnClick(GameObject sender)
    {
        GameUIManager tmpGameUIManager = AppRoot.GetInstance<GameUIManager>();
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        // A negative GemNextId marks a gem with no next level; a message is shown instead of the
        // upgrade panel.
        if (uiItemData.ConfigItem.GemNextId < 0)
        {
            tmpGameUIManager.ShowWord("主君殿、この宝石は既にレベルマックスです。");
            return;
        }

        tmpGameUIManager.ShowGemUpgrade();
    }

    private void OnDecomposeBtnClick(GameObject sender)
    {
        var uiItemData = CacheData.ShowGemInfoUIItemData;
        //弹出二级界面.
        GameUIManager tmpGameUIManager = AppRoot.GetInstance<GameUIManager>();
        // Opens the secondary panel first and then closes this one.
        tmpGameUIManager.ShowGemOpteration();
        OnClose();
    }

    /// <summary>
    /// Only calls the callback set through SetShowGemCancelInfo; if none was set, the click does
    /// nothing.
    /// </summary>
    protected virtual void OnCancelBtnClick(GameObject sender)
    {
        if (mOnShowGemCancelCallBack != null)
        {
            mOnShowGemCancelCallBack();
        }
    }

    internal void SetShowGemCancelInfo(Action onShowGemCancelCallBack)
    {
        mOnShowGemCancelCallBack = onShowGemCancelCallBack;
    }
}
