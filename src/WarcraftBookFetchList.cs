/*
 * Builds a fixed row of `count` book slots by cloning the GUI/Warcraftitem prefab under child
 * transforms named mPath plus a 1-based number. It keeps two lists in step: the cloned slot
 * objects, and the WarcraftItemEffect found under each slot's goVisable child. Init must run
 * before any fill method, since those methods index both lists directly. The fill methods bind a
 * data array to slots by position, show or hide each slot's frame by whether its data has a
 * ConfigItem, and may play create, removal or sell-price effects for listed indices. Slot clicks
 * pass through a private filter that forwards only occupied slots to the handler given to Init.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LinKingLib;
using SelleTra.Warcraft;

public class WarcraftBookFetchList : MonoBehaviour
{
    /// <summary>
    /// Cloned slot objects in slot order; position i holds the clone parented under child mPath +
    /// (i + 1).
    /// </summary>
    private List<GameObject> mItemList;
    /// <summary>
    /// The fill methods read this list at the same index as mItemList, so slot i's effect is
    /// expected at position i.
    /// </summary>
    private List<WarcraftItemEffect> mWarcraftItemEffectList;
    /// <summary>
    /// Number of slots Init creates, and the upper bound on how many data entries any fill method
    /// binds.
    /// </summary>
    public int count;

    /// <summary>
    /// Prefix of the anchor child names; with mPath "cell", slot 0 is parented under the child
    /// named "cell1".
    /// </summary>
    public string mPath = string.Empty;
    /// <summary>
    /// Outer click handler stored by Init and called only from OnHandleWarcraftUIItemCallBack.
    /// </summary>
    private WarcraftUIItem.HandleWarcraftUIItem mOnHandleWarcraftUIItemCallBack;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Destroys every slot clone and drops both lists and the handler; it does this only if Init
    /// has created mItemList.
    /// </summary>
    void OnDestroy()
    {
        if(mItemList != null)
        {
            foreach (var item in mItemList)
            {
                Destroy(item);
            }
            mItemList.Clear();
            mItemList = null;
            mWarcraftItemEffectList.Clear();
            mWarcraftItemEffectList = null;
            mOnHandleWarcraftUIItemCallBack = null;
        }
    }

    /// <summary>
    /// Lists are created only when absent, so a second Init call appends another set of clones
    /// instead of replacing the first.
    /// </summary>
    public void Init(WarcraftUIItem.HandleWarcraftUIItem handleWarcraftUIItem)
    {
        if(mItemList == null)
        {
            mItemList = new List<GameObject>();
        }
        if(mWarcraftItemEffectList == null)
        {
            mWarcraftItemEffectList = new List<WarcraftItemEffect>();
        }
        // The prefab is loaded once and then cloned for each slot.
        UnityEngine.Object prefab = Resources.Load("GUI/Warcraftitem");
        for (int i = 0; i < count; i++)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            // Slot i is 0-based but the child name is 1-based, so i = 2 looks up mPath + "3".
            Transform trans = ObjectHelp.GetChildComponent<Transform>(gameObject, string.Format("{0}{1}", mPath, i + 1));
            go.name = string.Format("Warcraftitem{0}", i + 1);
            go.transform.parent = trans;

            // The local transform is reset after reparenting so each clone sits exactly on its
            // anchor child.
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;

            // The clone's own UIPanel is removed so its widgets are drawn by the enclosing NGUI
            // panel.
            UIPanel panel = go.GetComponent<UIPanel>();
            if(panel != null)
            {
                Destroy(panel);
            }

            WarcraftUIItem co = go.GetComponent<WarcraftUIItem>();
            if (co != null)
            {
                co.InitFetch();
                // The handler is stored whenever a clone carries WarcraftUIItem; every iteration
                // stores the same value.
                mOnHandleWarcraftUIItemCallBack = handleWarcraftUIItem;
            }

            // The effect is looked up on the anchor's goVisable child, not on the cloned slot.
            WarcraftItemEffect itemEffect = ObjectHelp.GetChildByName(trans, "goVisable").GetComponent<WarcraftItemEffect>();
            if(itemEffect != null)
            {
                mWarcraftItemEffectList.Add(itemEffect);
            }

            mItemList.Add(go);
        }
    }

    /// <summary>
    /// Registered on each filled item. Clicks on slots whose data or ConfigItem is null stop here,
    /// so the outer handler only ever sees occupied slots.
    /// </summary>
    private void OnHandleWarcraftUIItemCallBack(WarcraftUIItem sender)
    {
        if(sender.mWarcraftUIItemData == null || sender.mWarcraftUIItemData.ConfigItem == null)
        {
            return;
        }

        if(mOnHandleWarcraftUIItemCallBack != null)
        {
            mOnHandleWarcraftUIItemCallBack(sender);
        }
    }

    internal void FillData(WarcraftUIItemData[] warcraftUIItemDatas)
    {
        if(warcraftUIItemDatas == null)
        {
            return;
        }
        // Binds at most count entries: with count 8 and 5 entries, slots 0-4 are filled and slots
        // 5-7 keep whatever they showed before.
        int myCount = count <= warcraftUIItemDatas.Length ? count : warcraftUIItemDatas.Length;
        for (int i = 0; i < myCount; i++)
        {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData data = warcraftUIItemDatas[i];
            WarcraftItemEffect itemEffect = mWarcraftItemEffectList[i];
            // Each entry must be non-null, because data.ConfigItem is read. A null ConfigItem
            // marks an empty slot and hides its frame.
            if (item != null)
            {
                // The item id is its slot index, and the click filter is registered again on every
                // fill.
                item.SetId(i);
                item.FillDataFetch(data);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
                if (data.ConfigItem != null)
                {
                    itemEffect.ShowFrame();
                }
                else
                {
                    itemEffect.HideFrame();
                }
            }
        }
    }

    /// <summary>
    /// For each key, looks up that slot and logs an error when it has no WarcraftUIItem; no slot is
    /// changed. Keys must be valid slot indices or the list lookup throws.
    /// </summary>
    internal void ReflushData(Dictionary<int, WarcraftUIItemData> warcraftUIItemDatas)
    {
        if (warcraftUIItemDatas == null)
        {
            return;
        }
        foreach (var warcraftUIItemData in warcraftUIItemDatas)
        {
            GameObject go = mItemList[warcraftUIItemData.Key];
            if (go != null)
            {
                WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
                if(item == null)
                {
                    Debug.LogError("[cg][warcraftbookfetchlist][reflushdata] is error");
                }
            }
        }
    }

    /// <summary>
    /// Binds slots as FillData does, and also plays a create effect on occupied slots whose index
    /// appears in warcraftReplaceList.
    /// </summary>
    internal void FillDataAdd(WarcraftUIItemData[] warcraftUIItemDatas, int[] warcraftReplaceList)
    {
        if (warcraftUIItemDatas == null)
        {
            return;
        }
        int myCount = count <= warcraftUIItemDatas.Length ? count : warcraftUIItemDatas.Length;
        for (int i = 0; i < myCount; i++)
        {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData data = warcraftUIItemDatas[i];
            WarcraftItemEffect itemEffect = mWarcraftItemEffectList[i];
            if (item != null)
            {
                item.SetId(i);
                item.FillDataFetch(data);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
                if (data.ConfigItem != null)
                {
                    itemEffect.ShowFrame();
                    // Only occupied slots reach this call, so a listed index whose data is empty
                    // plays nothing.
                    ShowCreateEffectAdd(itemEffect, i, warcraftReplaceList);
                }
                else
                {
                    itemEffect.HideFrame();
                }
            }
        }
    }

    /// <summary>
    /// Linear search for index in the list; the effect plays once even if the index is listed
    /// twice.
    /// </summary>
    private void ShowCreateEffectAdd(WarcraftItemEffect itemEffect, int index, int[] warcraftReplaceList)
    {
        if(warcraftReplaceList == null ||warcraftReplaceList.Length == 0)
        {
            return;
        }
        for (int i = 0; i < warcraftReplaceList.Length; i++)
        {
            int itemIndex = warcraftReplaceList[i];
            if (itemIndex == index)
            {
                itemEffect.ShowCreateEffect();
                break;
            }
        }
    }

    /// <summary>
    /// Binds slots as FillData does, but plays the removal effect on slots that are now empty and
    /// whose index appears in warcraftSubList.
    /// </summary>
    internal void FillDataSub(WarcraftUIItemData[] warcraftUIItemDatas, int[] warcraftSubList)
    {
        if(warcraftUIItemDatas == null)
        {
            return;            
        }
        int myCount = count <= warcraftUIItemDatas.Length ? count : warcraftUIItemDatas.Length;
        for (int i = 0; i < myCount; i++)
        {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData data = warcraftUIItemDatas[i];
            WarcraftItemEffect itemEffect = mWarcraftItemEffectList[i];
            if (item != null)
            {
                item.SetId(i);
                item.FillDataFetch(data);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
                if(data.ConfigItem != null)
                {
                    itemEffect.ShowFrame();
                }
                else
                {
                    // The effect is started before the frame is hidden; occupied slots never
                    // receive it.
                    ShowCreateEffectSub(itemEffect, i, warcraftSubList);
                    itemEffect.HideFrame();
                }
            }
        }
    }

    /// <summary>
    /// Linear search for index; plays the removal effect at most once per slot.
    /// </summary>
    private void ShowCreateEffectSub(WarcraftItemEffect itemEffect, int index,
        int[] warcraftReplaceList)
    {
        if (warcraftReplaceList == null || warcraftReplaceList.Length == 0)
        {
            return;
        }
        for (int i = 0; i < warcraftReplaceList.Length; i++)
        {
            int itemIndex = warcraftReplaceList[i];
            if (itemIndex == index)
            {
                itemEffect.ShowSubEffect();
                break;
            }
        }
    }

    /// <summary>
    /// The n-th entry in enumeration order uses mItemList[n] as the object to clone, while its key
    /// is passed to mBtnClose as the target slot. SetTotalFly comes after the loop because each
    /// WarcraftBtnItem.Init call resets the total to zero.
    /// </summary>
    internal void CloneFly(Dictionary<int, WarcraftUIItemData> itemDatas, WarcraftBtnItem mBtnClose)
    {
        if (itemDatas == null || itemDatas.Count == 0)
        {
            return;
        }
        int index = 0;
        int totalFly = 0;
        foreach (var data in itemDatas)
        {
            GameObject go = mItemList[index];
            if (go != null)
            {
                mBtnClose.Init(go, data.Key, data.Value);
                ++totalFly;
            }
            // index tracks enumeration position, not keys, so the dictionary may hold at most
            // mItemList.Count entries.
            ++index;
        }
        if(totalFly > 0)
        {
            mBtnClose.SetTotalFly(totalFly);
        }
    }

    /// <summary>
    /// Overload that also shows a sell-price tip alongside the removal effect.
    /// </summary>
    internal void FillDataSub(WarcraftUIItemData[] warcraftUIItemDatas, int[] warcraftSubList, int[] warcraftSellPriceList)
    {
        if (warcraftUIItemDatas == null)
        {
            return;
        }
        int myCount = count <= warcraftUIItemDatas.Length ? count : warcraftUIItemDatas.Length;
        for (int i = 0; i < myCount; i++)
        {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData data = warcraftUIItemDatas[i];
            WarcraftItemEffect itemEffect = mWarcraftItemEffectList[i];
            if (item != null)
            {
                item.SetId(i);
                item.FillDataFetch(data);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
                if (data.ConfigItem != null)
                {
                    itemEffect.ShowFrame();
                }
                else
                {
                    ShowCreateEffectSub(itemEffect, i, warcraftSubList, warcraftSellPriceList);
                    itemEffect.HideFrame();
                }
            }
        }
    }

    /// <summary>
    /// Prices pair with warcraftReplaceList by position, not by slot. With list {2, 5} and prices
    /// {100, 300}, slot 5 shows "+300". The price array must reach the position of the match.
    /// </summary>
    private void ShowCreateEffectSub(WarcraftItemEffect itemEffect, int index,
        int[] warcraftReplaceList, int[] warcraftSellPriceList)
    {
        if (warcraftReplaceList == null || warcraftReplaceList.Length == 0)
        {
            return;
        }
        for (int i = 0; i < warcraftReplaceList.Length; i++)
        {
            int itemIndex = warcraftReplaceList[i];
            if (itemIndex == index)
            {
                itemEffect.ShowSubEffect();
                itemEffect.ShowTips(warcraftSellPriceList[i]);
                break;
            }
        }
    }
}
