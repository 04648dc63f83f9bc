/*
 * Holds the data behind one gem cell, along with two panels: one for picking a hero and one for
 * placing a gem. GemUIItemData carries a gem config entry, count, ids, exp and position type, with
 * flags for bag or equipped cells. Each constructor sets up one of those uses. Both panels close
 * themselves whenever CacheData.IsLockGemModel is false, checked in Awake and in every Update.
 * GemHerosUI fills its hero list once the game and hero data are ready, then writes the chosen
 * hero to CacheData. GemLoadUI fills a GemBookLoadList from CacheData and closes after a wear
 * request completes.
 */
using GameData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.Game.Gem.Data.GemCacheData;
using Assets.UGUI.Component.Control;
/// <summary>
/// 宝石UI界面上面的数据结构。
/// </summary>
public class GemUIItemData : ControlDataBase
{
    /// <summary>
    /// Null stands for an empty cell. The list code skips items whose ConfigItem is null.
    /// </summary>
    public GemConfigItem ConfigItem;
    public string mId = string.Empty;
    /// <summary>
    /// Stack count in the bag. GemBookBagList removes the entry when it drops to 0.
    /// </summary>
    public int GemNum;
    public string mUId = string.Empty;

    public bool mIsEqpment;
    public bool mIsOpenBookCell; // 背包
    public bool mIsOpenEqpCell;//宝石镶嵌

    public GemConfigItem.GemPosType mGemPosType = GemConfigItem.GemPosType.E_GEMPOS_NONE;

    public int mExp;

    public bool mIsNew;

     public GemUIItemData()
     {
         ConfigItem  = null;
         mIsEqpment = false;

         mIsOpenBookCell = true;

         mId = string.Empty;
         mUId = string.Empty;
         mExp = 0;
         mIsNew = false;
     }

     /// <summary>
     /// Copy converted into an equipped-cell item. Config, ids and exp are copied, but GemNum and
     /// mGemPosType are not.
     /// </summary>
     public GemUIItemData(GemUIItemData itemData)
     {
         ConfigItem = itemData.ConfigItem;
         mIsEqpment = true;

         mIsOpenBookCell = false;
         mIsOpenEqpCell = true;

         mId = itemData.mId;
         mUId = itemData.mUId;
         mExp = itemData.mExp;
     }

     /// <summary>
     /// Bag cell looked up in config by id, with the given stack count.
     /// </summary>
     public GemUIItemData(int Id, int Num)
     {
        ConfigItem = ConfigManager.GetConfig<GemConfigItem>(Id.ToString());
         GemNum = Num;

         mIsOpenBookCell = true;
     }

     public GemUIItemData(string strId, int Num)
     {
        ConfigItem = ConfigManager.GetConfig<GemConfigItem>(strId);
         GemNum = Num;

         mIsOpenBookCell = true;
     }

     /// <summary>
     /// Passes the int straight to GetConfig, unlike the (int, int) form, which converts it to a
     /// string first. The count is set to 1.
     /// </summary>
     public GemUIItemData(int nextId)
     {
        ConfigItem = ConfigManager.GetConfig<GemConfigItem>(nextId);
         GemNum = 1;
         mGemPosType = GemConfigItem.GemPosType.E_GEMPOS_NONE;

         mIsOpenBookCell = true;
     }

     /// <summary>
     /// Empty equipped cell for one position.
     /// </summary>
     public GemUIItemData(GemConfigItem.GemPosType gemPosType)
     {
         mGemPosType = gemPosType;
         ConfigItem = null;
         mIsEqpment = false;

         mIsOpenBookCell = false;
         mIsOpenEqpCell = true;

         mId = string.Empty;
         mUId = string.Empty;
         mExp = 0;
     }

     /// <summary>
     /// Equipped cell with a known config. pos is cast directly to the position enum.
     /// </summary>
     public GemUIItemData(GemConfigItem config, int pos)
     {
         ConfigItem = config;
         mIsEqpment = false;

         mIsOpenBookCell = false;
         mIsOpenEqpCell = true;

         mId = string.Empty;
         mUId = string.Empty;
         mExp = 0;

         mGemPosType = (GemConfigItem.GemPosType)pos;
     }

    /// <summary>
    /// Clears the cell's gem but leaves GemNum, mGemPosType and mIsOpenEqpCell unchanged.
    /// </summary>
    internal void ReSetData()
    {
        ConfigItem = null;
        mIsEqpment = false;
        mIsOpenBookCell = false;
        mId = string.Empty;
        mUId = string.Empty;
        mExp = 0;
    }

    /// <summary>
    /// Reuses this object for a newly worn gem. item_id selects the config, index_id becomes the
    /// position, and the count resets to 1.
    /// </summary>
    internal void ReplaceGemUIItemData(int index_id, int item_id)
    {
        ConfigItem = ConfigManager.GetConfig<GemConfigItem>(item_id.ToString());
        GemNum = 1;
        mGemPosType = (GemConfigItem.GemPosType)index_id; 
    }
}

public class GemHerosUI : SUIMaskPanel
{
    public WarcraftHeroList mWarcraftHeroList;

    internal void OnDestroy()
    {
    }

    /// <summary>
    /// Closes before Init when the gem model is not unlocked, so base.Awake does not run in that
    /// case.
    /// </summary>
    internal override void Awake()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
        Init();
        base.Awake();
    }

    void Init()
    {

    }

    /// <summary>
    /// Hides the base Update with new and rechecks the lock every frame.
    /// </summary>
    new void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
    }

    public override void OnUIShow(System.Object[] args)
    {
        StartCoroutine(InitInfo());
        base.OnUIShow(args);
    }

    IEnumerator InitInfo()
    {
        // Polls once per frame until GameManager.GameReady is set, then waits for hero data before
        // filling the list.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }

        yield return StartCoroutine(GameData.PlayerData.WaitGetHero());
        List<GameData.RedHeroData> redHeroDatas = GameData.PlayerData.GetAllRedHeros();
        if (null != mWarcraftHeroList)
        {
            mWarcraftHeroList.Init();
            mWarcraftHeroList.FillData(redHeroDatas);
        }
    }

    internal void OnConfrimBtnClick(GameObject sender)
    {
        if (null != mWarcraftHeroList)
        {
            // A null selection leaves the current hero in CacheData unchanged, but
            // ChangeRedHeroData is still called with it.
            GameData.RedHeroData redHeroData = mWarcraftHeroList.GetCheckedHeroData();
            if (null != redHeroData)
            {
                CacheData.CurrentWarcraftRedHeroData = redHeroData;
            }
            
            CacheData.ChangeRedHeroData(redHeroData);
        }
        OnClose();
    }

    void OnConCloseBtnClick(GameObject sender)
    {
        if (null != mWarcraftHeroList)
        {
            // Cancelling passes the hero already stored in CacheData to ChangeRedHeroData instead
            // of the list's selection.
            CacheData.ChangeRedHeroData(CacheData.CurrentWarcraftRedHeroData);
        }
        OnClose();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }
}

public class GemLoadUI : GemShowInfoUI
{
    public GemBookLoadList mGemBookLoadList;

    internal override void Awake()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
        Init();

        base.Awake();
    }

    new void Update()
    {
        if (!CacheData.IsLockGemModel)
        {
            OnClose();
            return;
        }
    }

    void Init()
    {
        // The source type is set before the list is filled. ShowGemInfoUIItemData must already
        // hold a gem with config, since its position list decides which slots are tagged.
        CacheData.ShowGemShowInfoType = GemShowInfo_Type.E_GemShowInfoLoad;
        mGemBookLoadList.Init();
        mGemBookLoadList.FillData(CacheData.GemUIItemDatasEqp);

        GemUIItemData gemUIItemData = CacheData.ShowGemInfoUIItemData;
        List<GemConfigItem.GemPosType> gemPosTypes = CacheData.GetCanLoadPosList(gemUIItemData.ConfigItem.GemPosList);
        mGemBookLoadList.SetLoadTag(gemPosTypes);

        // SetEnable follows SetLoadTag, so only slots left untagged are affected.
        mGemBookLoadList.SetEnable();
        mGemBookLoadList.SetGemBookLoadListClickNotify(new GemBookLoadList.HandleGemBookLoadListClickNotify
            (OnHandleGemBookLoadListClick));
    }

    protected override void OnCancelBtnClick(GameObject sender)
    {
        OnClose();
    }

    /// <summary>
    /// The list calls this after the wear request finishes, which closes the panel.
    /// </summary>
    private void OnHandleGemBookLoadListClick()
    {
        OnClose();
    }

    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
    }

    protected override void OnClose()
    {
        base.OnClose(); 
    }
}
