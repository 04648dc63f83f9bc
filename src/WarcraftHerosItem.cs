/*
 * A single hero tile. FillData shows the hero's icon, level, stars, name and quality frame and
 * remembers the tile's index. A click passes the hero and index to the registered handler unless
 * the tile is locked, empty or already checked. WarcraftHeroList drives the check frame through
 * CheckedById and blocks clicks through SetItemLock.
 */
using System;
using UnityEngine;

public class WarcraftHerosItem : MonoBehaviour {
    public delegate void HandleWarcraftHerosItem(GameData.RedHeroData redHeroData,int id);
    HandleWarcraftHerosItem mHandleWarcraftHerosItem;
    public UISprite mSpIcon;
    public GameObject mSpFrame;
    public string mName = string.Empty;
    public UILabel mLblName;
    public UILabel mLblCount;
    public GameObject mSpLvBg;
    public UISprite mSpOutSideFrame;
    public UISprite mSpOutSideCheckFrame;
    public GameObject[] mGoStars;
    public GameData.RedHeroData mRedHeroData;
    public int mId;
    private bool ItemLock = false;

    public void Hide() {
        mSpIcon.gameObject.SetActive(false);
        mSpFrame.SetActive(false);
        mLblName.gameObject.SetActive(false);
        mLblCount.gameObject.SetActive(false);
        mSpLvBg.SetActive(false);
        mSpOutSideCheckFrame.gameObject.SetActive(false);
        mSpOutSideFrame.gameObject.SetActive(false);
        foreach (GameObject go in mGoStars) {
            go.SetActive(false);
        }
    }
    
    public void FillData(GameData.RedHeroData redHeroData,int index) {
        mRedHeroData = redHeroData;
        mId = index;
        mName = redHeroData.ModelData.Name;
        if (redHeroData == null) {
            Debug.Log("redHeroData is null");
            return;
        }
        UIPanel uiPanel = gameObject.GetComponent<UIPanel>();
        if (uiPanel != null) {
            Destroy(uiPanel);
        }

        GameData.RedHeroBattleData battleData = redHeroData.BattleData;
        string strIcon = redHeroData.Icon;
        // The player's own hero uses an icon name made from a fixed prefix and PlayerData.Sex
        // instead of redHeroData.Icon. A positive God_general_id appends "_" to whichever name was
        // chosen.
        if (redHeroData.IsPlayer) {    //如果是玩家英雄
            strIcon = "499900" + PlayerData.Sex;
        }
        if (redHeroData.God_general_id > 0) {
            strIcon += "_";
        }
        mSpLvBg.SetActive(true);
        mSpIcon.gameObject.SetActive(true);
        mSpIcon.spriteName = strIcon;
        mSpIcon.alpha = 255;
        mLblCount.gameObject.SetActive(true);
        mLblCount.text = "" + battleData.Level;
        // SetStar only turns stars on, so stars left from an earlier hero stay lit unless Hide or
        // Init runs first.
        SetStar((int)battleData.StarLevel);
        mLblName.gameObject.SetActive(true);
        // The player's hero shows a localized label and other heroes their model name. The name
        // colour and the frame sprite follow quality, so quality 3 gives the sprite "frame3".
        mLblName.text = !redHeroData.IsPlayer ? redHeroData.ModelData.Name : string.Empty + LocalizationManager.Instance.GATData.Get("WarcraftHerosItem.cs_0") + string.Empty;
        mLblName.color = WarcraftCommon.GetPinjieColor((int) battleData.Quality);
        mSpOutSideFrame.gameObject.SetActive(true);
        mSpOutSideFrame.spriteName = String.Format("frame{0}", battleData.Quality);
    }

    public void SetHandleWarcraftUIItem(HandleWarcraftHerosItem handleWarcraftHerosItem) {
        this.mHandleWarcraftHerosItem = handleWarcraftHerosItem;
    }

    public void Clear() {
        mRedHeroData = null;
        mHandleWarcraftHerosItem = null;
    }

    //如果这个item已经状态是选中的，就禁用该事件
    void OnClickItem(GameObject sender) {
        Debug.Log("[CG][WarcrafHerosItem][OnClickItem] mId:" + mId);
        if (ItemLock) {
            return;
        }
        if (mRedHeroData == null) {
            return;
        }
        // An already checked tile ignores clicks, so picking the selected hero again sends no
        // second change.
        if (mSpOutSideCheckFrame.gameObject.activeSelf) {
            return;
        }
        if (mHandleWarcraftHerosItem != null) {
            mHandleWarcraftHerosItem(mRedHeroData, mId);
        }
    }

    void OnDestroy() {
        Clear();
    }

    internal void Init() {
        // Hides every part of the tile and re-enables clicks.
        Hide();
        ItemLock = false;
    }

    void SetStar(int num) {
        // num must not exceed the length of mGoStars.
        for (int i = 0; i < num; ++i) {
            mGoStars[i].SetActive(true);
        }
    }

    internal int GetId() {
        return mId;
    }

    internal void CheckedById(int id) {
        // List ids are unique, so among the tiles only the one whose mId matches shows the check
        // frame.
        if (id != mId) {
            mSpOutSideCheckFrame.gameObject.SetActive(false);
        } else {
            mSpOutSideCheckFrame.gameObject.SetActive(true);
        }
    }

    internal void SetItemLock(bool block) {
        ItemLock = block;
    }
}
