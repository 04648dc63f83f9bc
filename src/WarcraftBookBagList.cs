/*
 * Builds a paged grid of book-bag slots from the "GUI/Warcraftitem" prefab, fills them with item
 * data and handles clicks on them. Clicking an unopened cell can unlock it for gold_bond through a
 * confirm dialog and a network purchase. Clicking an opened cell marks that slot checked, hands
 * its data to CacheData and opens the info panel. tmpIndex carries the clicked slot index from the
 * click to the purchase callback or to the parameterless ReflushData, and both reset it to -1.
 * Init must run before FillData, SetPageVisable or any refresh, since they all index mItemList.
 */
using System;
using System.Collections.Generic;
using GameData;
using UnityEngine;
using SelleTra.Warcraft;

public class WarcraftBookBagList : MonoBehaviour {
    protected List<GameObject> mItemList;
    public int count = 0;
    int CurrentPage = 1;
    int PageMax = 1;
    public string mPath = string.Empty;
    int tmpIndex = -1;

    void Start() {
        
    }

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

    /// <summary>
    /// Creates pagemax*count items and shows only those of page curpage. E.g. count 8,
    /// curpage 1, pagemax 3 gives 24 items with 0–7 shown.
    /// </summary>
    public void Init(int curpage, int pagemax) {
        if (mItemList == null) {
            mItemList = new List<GameObject>();
        }
        UnityEngine.Object tObject = Resources.Load("GUI/Warcraftitem");
        // Each new item is parented under the child found by the name mPath followed by i+1, so
        // every 1-based number up to pagemax*count is looked up.
        for (int i = 0; i < pagemax * count; ++i) {
            GameObject go = (UnityEngine.Object.Instantiate(tObject)) as GameObject;
            Transform child = ObjectHelp.GetChildComponent<Transform>(this.gameObject, string.Format("{0}{1}",mPath,(i + 1)));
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
                item.InitBag();
            }
            mItemList.Add(go);
        }

        CurrentPage = curpage;
        PageMax = pagemax;
        for (int i = 0; i < pagemax * count; ++i) {
            GameObject go = mItemList[i];
            // Example: curpage 2 with count 8 shows indexes 8 to 15 and hides the rest.
            go.SetActive(i >= (curpage - 1) * count && i < curpage * count);
        }
    }

    private void ToggleActive(int curpage, bool isviable) {
        // Page p covers list indexes (p-1)*count up to p*count-1, so p must lie within the pages
        // Init built.
        int index = (curpage - 1) * count;
        int max = curpage * count;
        for (; index < max; ++index) {
            GameObject go = mItemList[index];
            go.SetActive(isviable);
        }
    }

    internal void FillData(WarcraftUIItemData[] warcraftUIItemDatas, int page) {
        if (warcraftUIItemDatas == null) {
            return;
        }
        // Data beyond the slot count is ignored, and slots beyond the data keep their earlier
        // content. Each filled item gets its list index as Id, which the click handler later
        // stores in tmpIndex.
        int maxcount = warcraftUIItemDatas.Length <= mItemList.Count ? warcraftUIItemDatas.Length : mItemList.Count;
        for (int i = 0; i < maxcount; ++i) {
            WarcraftUIItem item = mItemList[i].GetComponent<WarcraftUIItem>();
            WarcraftUIItemData itemData = warcraftUIItemDatas[i];
            if (item != null) {
                item.FillDataBag(itemData);
                item.SetHandleWarcraftUIItem(OnHandleWarcraftUIItemCallBack);
                item.SetId(i);
            }
        }
        SetPageVisable(page);
    }

    public virtual void OnHandleWarcraftUIItemCallBack(WarcraftUIItem sender) {
        WarcraftUIItemData itemData = sender.mWarcraftUIItemData;

        GameUIManager uiManager = AppRoot.GetInstance<GameUIManager>();
        tmpIndex = sender.Id;
        
        // For an unopened cell, CacheData decides whether this index may be opened now; if not, a
        // localized message is shown and nothing else happens.
        if (!itemData.mIsOpenBookCell) {//没开
            bool iscanopen = CacheData.IsCellCanOpen(sender.Id);
            if (!iscanopen) {
                uiManager.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftBookBagList.cs_0") + "、" + LocalizationManager.Instance.GATData.Get("WarcraftBookBagList.cs_1") + string.Empty);
                return;
            }
            int cost = CacheData.GetCostCoin();
            // If the player holds less gold_bond than the cost, the buy prompt opens instead.
            // Otherwise the confirm dialog runs BtnOk, which starts the purchase.
            if (PlayerData.RoleData.gold_bond < cost) {
                uiManager.ShowBuyGold2();
                return;
            } else {
                uiManager.ShowConfirmTask(BtnOk, BtnCancel, "ロックを解除するには必要な元宝数：",String.Format("X{0}",cost));
            }
        } else {//开了
            CacheData.ShowWarcraftShowInfoType = WarcraftShowInfoUI.WarcraftShowInfo_Type.E_WarcraftShowInfoBag;
            CacheData.ShowInfoUIItemData = itemData;
            CacheData.ShowInfoUIItemDataIndex = tmpIndex;

            // Clears the check mark on every slot first, so at most one slot is checked, and only
            // one that has a ConfigItem.
            foreach (GameObject go in mItemList) {
                WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
                if (item != null) {
                    item.SetChecked(false);
                }
            }
            if (itemData.ConfigItem != null) {
                sender.SetChecked(true);
                uiManager.ShowWarcraftShowInfo();
            }
        }
    }

    void BtnCancel() {
        
    }

    void BtnOk() {
        NetworkManager nManager = AppRoot.GetInstance<NetworkManager>();
        nManager.GetBuyWarcraftBag(OnBuyWarcraftBagCallBack);
    }

    void OnBuyWarcraftBagCallBack(BuyWarcraftBagResponse r) {
        // Relies on tmpIndex still holding the slot from the last click. It marks that cell
        // opened, raises CacheData.mMaxCount by one, redraws the slot, then deducts the Ingot
        // amount given by op_goldb2 in the response.
        GameObject go = mItemList[tmpIndex];
        WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
        WarcraftUIItemData itemData = item.mWarcraftUIItemData;
        itemData.mIsOpenBookCell = true;
        CacheData.mMaxCount++;
        if (item != null) {
            item.FillDataBag(itemData);
        }
        tmpIndex = -1;

        PlayerData.Cost(new PlayerCost {
            Ingot = r.op_goldb2
        });
    }

    internal WarcraftUIItemData ReflushData() {
        // Uses the slot from the last click (tmpIndex). It returns a copy taken before that slot's
        // data is reset and redrawn empty, so the caller keeps the removed item.
        GameObject go = mItemList[tmpIndex];
        WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
        WarcraftUIItemData itemData = item.mWarcraftUIItemData;
        if (itemData == null) {
            Debug.LogError("[Cg][WarcraftMainUI][HandleEquipmentWarcraftNotify]start");
        }
        WarcraftUIItemData tmpData = new WarcraftUIItemData(itemData);
        itemData.ReSetWarcraftUIItemData();
        if (item != null) {
            item.FillDataBag(itemData);
        }
        tmpIndex = -1;
        return tmpData;
    }

    internal void ReflushData(int index, WarcraftUIItemData uiItemData) {
        GameObject go = mItemList[index];
        WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
        // A copy of the given data is stored in CacheData at this index and shown, so the caller's
        // object is not kept by the slot.
        WarcraftUIItemData tmpData = new WarcraftUIItemData(uiItemData,true);
        CacheData.ReplaceWarcraftBag(index, tmpData);
        if (item != null) {
            item.FillDataBag(tmpData);
        }
    }

    internal void SetPageVisable(int page) {
        // Hides the old page's slots before showing the new page's; asking for the current page
        // does nothing.
        if (CurrentPage != page) {
            ToggleActive(CurrentPage, false);
            ToggleActive(page, true);
            CurrentPage = page;
        }
    }
}
