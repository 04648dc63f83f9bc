/*
 * Drives the bag grid of gems through a PageViewControl. Init hands the control the data and a
 * click callback, then caches its item objects. A click records the clicked item's index and data
 * in CacheData, unchecks every item, checks the clicked one and asks GameUIManager to show the gem
 * info panel. The ReflushData overloads later use that stored index to update the same item: they
 * decrement its count, or remove it and refill the grid when it runs out, or redraw it. tmpIndex
 * is reset to -1 after each index-based refresh, so a click must come before the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.UGUI.Component.Control;
using Assets.Scripts.Game.Gem.Data.GemCacheData;

public class GemBookBagList : MonoBehaviour
{
    public PageViewControl mPageViewControl;
    /// <summary>
    /// Views taken from the page control in Init and read by index in the refresh methods.
    /// </summary>
    protected List<GameObject> mItemList;

    public int count;
    public string mPath = string.Empty;
    int CurrentPage = 1;
    int PageMax = 1;
    /// <summary>
    /// Index of the last clicked item, or -1 when none is pending. ReflushData() and
    /// ReflushData(bool) index mItemList with it.
    /// </summary>
    int tmpIndex = -1;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnDestroy()
    {
        if (null != mItemList)
        {
            mItemList = null;
        }
    }

    //初始化格子
    public void Init(List<ControlDataBase> controlBaseDataList)
    {
        // The callback and data are assigned before InitUI so they are in place when it runs. The
        // item list is read only afterwards.
        mPageViewControl.PageViewItemOnClick = OnHandleWarcraftUIItemCallBack;
        mPageViewControl.ControlBaseDataList = controlBaseDataList;

        mPageViewControl.InitUI();

        mItemList = mPageViewControl.GetItemList();
    }

    void OnHandleWarcraftUIItemCallBack(ControlViewBase sender)
    {
        if (null == sender)
        {
            return;
        }

        // The cast treats every view in this grid as a GemUIItem. Items without data or config are
        // ignored.
        GemUIItem gemUIItem = (GemUIItem)sender;
        GemUIItemData gemUIItemData = gemUIItem.mGemUIItemData;
        if (null == gemUIItemData || null == gemUIItemData.ConfigItem)
        {
            return;
        }

        tmpIndex = sender.Id;

        // Records the selection in CacheData, with the bag as source type and the item's index,
        // before the info panel is opened.
        CacheData.ShowGemShowInfoType = GemShowInfo_Type.E_GemShowInfoBag;
        CacheData.ShowGemInfoUIItemData = gemUIItemData;
        CacheData.ShowInfoUIItemDataIndex = tmpIndex;

        // Clears the checked mark on every item so that only the clicked one ends up checked.
        foreach (GameObject tempObj in mItemList)
        {
            GemUIItem tempGemUIItem = tempObj.GetComponent<GemUIItem>();
            if (null != tempGemUIItem)
            {
                tempGemUIItem.SetChecked(false);
            }
        }

        if (null != gemUIItemData.ConfigItem)
        {
            gemUIItem.SetChecked(true);
            GameUIManager mGameUIMgr = AppRoot.GetInstance<GameUIManager>();
            mGameUIMgr.ShowGemShowInfo();
        }
    }

    /// <summary>
    /// Forwards to the page control. A null list is ignored, and ReFillData below follows the same
    /// rule.
    /// </summary>
    internal void FillData(List<ControlDataBase> warcraftUIItemDatas)
    {
        if (null == warcraftUIItemDatas)
        {
            return;
        }

        mPageViewControl.FillData(warcraftUIItemDatas);
    }

    internal void ReFillData(List<ControlDataBase> warcraftUIItemDatas)
    {
        if (null == warcraftUIItemDatas)
        {
            return;
        }

        mPageViewControl.ReFillData(warcraftUIItemDatas);
    }

    // 刷新宝石显示列表
    internal GemUIItemData ReflushData()
    { 
        GameObject gameObject = mItemList[tmpIndex];
        GemUIItem gemUIItem = gameObject.GetComponent<GemUIItem>();
        GemUIItemData gemUIItemData = gemUIItem.mGemUIItemData;
        if (null == gemUIItemData)
        {
            Debug.LogError("[Cg][GemMainUI][HandleEquipmentGemNotify]start");
        }

        // The copy is taken before the count changes and is what the caller receives. Its copy
        // constructor marks it as an equipped-cell item.
        GemUIItemData tempGemUIItemData = new GemUIItemData(gemUIItemData);

        // With GemNum 3 the item is redrawn showing 2. With GemNum 1 the count reaches 0, so the
        // entry is deleted from CacheData and the grid is refilled from
        // CacheData.GetGemControlDataBase().
        gemUIItemData.GemNum--;
        if (gemUIItemData.GemNum <= 0)
        {
            CacheData.DelGemUIItemData(gemUIItemData);
            ReFillData(CacheData.GetGemControlDataBase());
        }
        else if (null != gemUIItem)
        {
            gemUIItem.FillDataBag(gemUIItemData);
        }

        tmpIndex = -1;
        return tempGemUIItemData;
    }

    // 刷新宝石显示列表
    internal void ReflushData(int index,int gemId)
    {
        // An index past the end of the list is ignored. The item is refreshed only if it still
        // holds config data whose GemId equals gemId. A mismatch is logged and skipped.
        if (mItemList.Count <= index)
        {
            return;
        }

        GameObject gameObject = mItemList[index];
        GemUIItem gemUIItem = gameObject.GetComponent<GemUIItem>();

        if (null == gemUIItem.mGemUIItemData || null == gemUIItem.mGemUIItemData.ConfigItem)
        {
            return;
        }

        if (gemId != gemUIItem.mGemUIItemData.ConfigItem.GemId)
        {
            Debug.Log(string.Format("[GemBookBagList][ReflushData]gemid:{0} && gemidother:{1}is def"
                                    , gemId
                                    , gemUIItem.mGemUIItemData.ConfigItem.GemId)
                     );
            return;
        }

        if (null != gemUIItem)
        {
            gemUIItem.ReflushYourself();
        }
    }

    // 刷新宝石显示列表
    internal void ReflushData(bool isAllDecompose)
    {
        GameObject gameObject = mItemList[tmpIndex];
        GemUIItem gemUIItem = gameObject.GetComponent<GemUIItem>();
        GemUIItemData gemUIItemData = gemUIItem.mGemUIItemData;
        if (null == gemUIItemData)
        {
            Debug.LogError("[Cg][GemMainUI][HandleEquipmentGemNotify]start");
        }

        // When isAllDecompose is true, the whole entry is removed and the grid is refilled.
        // Otherwise the item is redrawn with its current data.
        if (isAllDecompose)
        {
            CacheData.DelGemUIItemData(gemUIItemData);
            ReFillData(CacheData.GetGemControlDataBase());
        }
        else if (null != gemUIItem)
        {
            gemUIItem.FillDataBag(gemUIItemData);
        }

        tmpIndex = -1;
    }
}
