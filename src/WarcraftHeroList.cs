/*
 * Lists the player's red heroes. One template item is filled in place, and one clone of it is made
 * for each further hero under the same parent, laid out by a UIGrid. Clicking a hero stores its
 * data and id, locks every item against more clicks and passes the data to
 * CacheData.ChangeRedHeroData. When CacheData calls back through mFinshRedHeroInfo, the item with
 * the stored id is checked and all items are unlocked. That callback is registered in Awake and
 * Init and cleared in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarcraftHeroList : MonoBehaviour {
    List<GameObject> mItemList;
    public GameObject mItemTmplate;
    public UIGrid mGrid;
    public GameObject mGoDragParent;
    private int HerosId;
    private GameData.RedHeroData mRedHeroCacheData;
    private void OnDestroy() {
        if (mItemList != null) {
            foreach (GameObject go in mItemList) {
                Destroy(go);
            }
            mItemList.Clear();
            mItemList = null;
        }

        // Unregisters the callback so CacheData no longer calls into this destroyed list.
        CacheData.mFinshRedHeroInfo = null;
        HerosId = 0;
    }
    
    void Awake() {
        CacheData.mFinshRedHeroInfo = HandleFinshRedHeroInfo;
        HerosId = 0;
    }

    void HandleFinshRedHeroInfo() {
        WarcraftHerosItemContainer itemContainer = null;
        if (mItemTmplate == null) {
            return;
        }
        // An inactive template has no hero filled in, since Init hides it and only FillData shows
        // it, so it is skipped.
        if (mItemTmplate.activeSelf) {
            itemContainer = mItemTmplate.GetComponent<WarcraftHerosItemContainer>();
            if (itemContainer != null) {
                itemContainer.CheckedById(HerosId);
                itemContainer.SetItemLock(false);
            }
        }
        // mItemList stays null until FillData has run with data, so this callback expects that to
        // have happened.
        if (mItemList.Count > 0) {
            foreach (GameObject go in mItemList) {
                itemContainer = go.GetComponent<WarcraftHerosItemContainer>();
                if (itemContainer != null) {
                    itemContainer.CheckedById(HerosId);
                    itemContainer.SetItemLock(false);
                }
            }
        }
    }

    public void Init() {
        if (mItemTmplate == null) {
            Debug.LogError("mItemTmplate is not exist!!!");
            return;
        }
        CacheData.mFinshRedHeroInfo = HandleFinshRedHeroInfo;
        HerosId = 0;
        WarcraftHerosItemContainer itemContainer = mItemTmplate.GetComponent<WarcraftHerosItemContainer>();
        if (itemContainer != null) {
            itemContainer.Init(mGoDragParent);
        }
        mItemTmplate.SetActive(false);
    }

    internal void FillData(List<GameData.RedHeroData> redHeroDatas) {
        if (redHeroDatas == null || redHeroDatas.Count == 0) {
            return;
        }
        var tmp = redHeroDatas;
        // The comparator ranks the player's hero highest, then higher level, then higher star
        // level; Reverse turns this into descending order. Example: non-player heroes at levels 10
        // and 12 end up with level 12 first and the player's hero ahead of both. tmp is the
        // caller's own list, so the caller's list is reordered too.
        tmp.Sort((x1, x2) => {
            if (x1.IsPlayer) {
                return 1;
            } else if (x2.IsPlayer) {
                return -1;
            } else if (x1.BattleData.Level.CompareTo(x2.BattleData.Level) != 0) {
                return (int) x1.BattleData.Level.CompareTo(x2.BattleData.Level);
            } else if ((int) x1.BattleData.StarLevel > (int) x2.BattleData.StarLevel) {
                return 1;
            } else if (x1.BattleData.StarLevel == x2.BattleData.StarLevel) {
                return 0;
            } else {
                return -1;
            }
        });
        tmp.Reverse();
        if (mItemList == null) {
            mItemList = new List<GameObject>();
        }
        WarcraftHerosItemContainer itemContainer1 = mItemTmplate.GetComponent<WarcraftHerosItemContainer>();
        if (itemContainer1 != null) {
            // The template gets the first hero in sorted order with id 0. Each clone gets its list
            // position as id and the name "item" plus i+1, so the ids match the sorted indexes.
            itemContainer1.FillData(redHeroDatas[0], 0, HandleWarcraftHerosItem);
        }
        mItemTmplate.SetActive(true);

        int count = tmp.Count;
        for (int i = 1; i < count; ++i) {
            // The clone copies the template with its container child. The container's private item
            // reference is not serialized, so it comes out unset and is found again by child name
            // in the container's FillData.
            GameObject go = GameObject.Instantiate(mItemTmplate) as GameObject;
            if (go == null) {
                continue;
            }
            go.name = String.Format("item{0}",(i + 1));
            go.SetActive(true);
            go.transform.parent = mItemTmplate.transform.parent;

            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;

            UIPanel uiPanel = go.GetComponent<UIPanel>();
            if (uiPanel != null) {
                Destroy(uiPanel);//每个item就一个UIPanel
            }

            mItemList.Add(go);
            var itemContainer = go.GetComponent<WarcraftHerosItemContainer>();
            if (itemContainer != null) {
                itemContainer.FillData(redHeroDatas[i], i, HandleWarcraftHerosItem);
            }
        }
        if (mGrid != null) {
            // Asks the grid to lay out the new clones.
            mGrid.repositionNow = true;
        }
    }

    void HandleWarcraftHerosItem(GameData.RedHeroData redHeroData, int id) {
        mRedHeroCacheData = redHeroData;
        WarcraftHerosItemContainer itemContainer = null;
        // The id is kept so HandleFinshRedHeroInfo later checks the item with this id.
        HerosId = id;
        if (mItemTmplate.activeSelf) {
            itemContainer = mItemTmplate.GetComponent<WarcraftHerosItemContainer>();
            if (itemContainer != null) {
                itemContainer.SetItemLock(true);
            }
        }
        if (mItemList.Count > 0) {
            foreach (GameObject go in mItemList) {
                 itemContainer = go.GetComponent<WarcraftHerosItemContainer>();
                 if (itemContainer != null) {
                     itemContainer.SetItemLock(true);
                 }
            }
        }
        // Every item stays locked until CacheData calls mFinshRedHeroInfo back.
        CacheData.ChangeRedHeroData(redHeroData);
    }

    void Clear() {
        // Destroys the template's hero item through its container, plus every clone.
        if (mItemTmplate != null) {
            WarcraftHerosItemContainer itemContainer = mItemTmplate.GetComponent<WarcraftHerosItemContainer>();
            if (itemContainer != null) {
                itemContainer.Clear();
            }
        }
        if (mItemList != null) {
            foreach (GameObject go in mItemList) {
                Destroy(go);
            }
            mItemList.Clear();
            mItemList = null;
        }
    }

    internal GameData.RedHeroData GetCheckedHeroData() {
        // Returns the last clicked hero, or null if none has been clicked since this object was
        // created.
        return mRedHeroCacheData;
    }
}
