/*
 * Builds `count` equipped-book slots from the "GUI/Warcraftitem" prefab, all on one page, and
 * fills them with item data. Clicking a slot that holds a ConfigItem records its data in CacheData
 * and opens the info panel in equipment mode. The parameterless ReflushData then empties the slot
 * remembered in tmpIndex, so it only works after such a click. Init must run before FillData and
 * either ReflushData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameData;
using SelleTra.Warcraft;

public class WarcraftBookEqpList : MonoBehaviour {
    private List<GameObject> mItemList;
    public int count = 0;
    public string mPath = string.Empty;
    int tmpIndex = -1;
    
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {
        if (mItemList != null) {
            foreach (GameObject go in mItemList) {
                Destroy(go);
            }
            mItemList.Clear();
            mItemList = null;
        }
    }

    public void Init() {
        if (mItemList == null) {
            mItemList = new List<GameObject>();
        }
        UnityEngine.Object tObject = Resources.Load("GUI/Warcraftitem");
        // Slot i is parented under the child named mPath followed by i+1.
        for (int i = 0; i < count; ++i) {
            GameObject go = (UnityEngine.Object.Instantiate(tObject)) as GameObject;
            Transform child = ObjectHelp.GetChildComponent<Transform>(gameObject,string.Format("{0}{1}",mPath,(i + 1)));
            go.name = string.Format("Warcraftitem{0}",(i + 1));
            go.transform.parent = child;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            UIPanel uiPanel = go.GetComponent<UIPanel>();
            if (uiPanel != null) {
                Destroy(uiPanel);//每个item就一个UIPanel
            }
            WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
            if (item != null) {
                item.InitEqp();
            }
            mItemList.Add(go);
        }
    }
    
    internal void FillData(WarcraftUIItemData[] warcraftUIItemDatas) {
        if (warcraftUIItemDatas == null) {
            return;
        }
        // Only the first min(count, data length) slots are filled; count 6 with 4 entries fills
        // slots 0 to 3 and leaves 4 and 5 as they were.
        int maxcount = count <= (warcraftUIItemDatas.Length) ? count : warcraftUIItemDatas.Length;
        for (int i = 0; i < maxcount; ++i) {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData itemData = warcraftUIItemDatas[i];
            if (item != null) {
                // The Id equals the slot's list index and is what the click handler stores in
                // tmpIndex.
                item.SetId(i);
                item.FillDataEqp(itemData);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
            }
        }
    }

    void OnHandleWarcraftUIItemCallBack(WarcraftUIItem sender) {
        WarcraftUIItemData itemData = sender.mWarcraftUIItemData;
        // Empty slots, with null data or no ConfigItem, ignore clicks and leave tmpIndex
        // unchanged.
        if (itemData == null) {
            return;
        }
        if (itemData.ConfigItem == null) {
            return;
        }
        tmpIndex = sender.Id;
        GameUIManager uiManager = AppRoot.GetInstance<GameUIManager>();
        CacheData.ShowWarcraftShowInfoType = WarcraftShowInfoUI.WarcraftShowInfo_Type.E_WarcraftShowInfoEqp;
        CacheData.ShowInfoUIItemData = itemData;
        uiManager.ShowWarcraftShowInfo();
    }

    internal void ReflushData(int index, WarcraftUIItemData configItemData) {
        GameObject go = mItemList[index];
        if (go != null) {
            WarcraftUIItem uiItem = go.GetComponent<WarcraftUIItem>();
            if (uiItem != null) {
                uiItem.FillDataEqp(configItemData);
                // This index-based refresh also plays the equip effect, unlike the clearing
                // refresh below.
                uiItem.ShowEqpEffect();
            }
        }
    }

    internal void ReflushData() {
        GameObject go = mItemList[tmpIndex];
        if (go != null) {
            WarcraftUIItem uiItem = go.GetComponent<WarcraftUIItem>();
            // CacheData.ShowInfoUIItemData was set by the click handler to this slot's own data
            // object, so clearing its ConfigItem empties the slot's data before the redraw.
            // Afterwards both tmpIndex and the cache entry are reset.
            WarcraftUIItemData itemData = CacheData.ShowInfoUIItemData;
            itemData.ConfigItem = null;
            if (uiItem != null) {
                uiItem.FillDataEqp(itemData);
            }
        }
        tmpIndex = -1;
        CacheData.ShowInfoUIItemData = null;
    }
}
