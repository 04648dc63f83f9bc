/*
 * Displays one warcraft item cell for the bag, the equipped list or a fetch view, each with its
 * own Init and FillData pair. Every fill stores the data, calls Hide to switch all visuals off,
 * then turns on only what the cell's state needs. Clicks go to a single handler set by
 * SetHandleWarcraftUIItem. Upgrade interaction uses the upgrade frame toggle and the remove flag
 * set by RemoveYourself, and effects are cloned under mEffectParent.
 */
using UnityEngine;

public class WarcraftUIItem : MonoBehaviour 
{
    public delegate void HandleWarcraftUIItem(WarcraftUIItem sender);

    private HandleWarcraftUIItem mHandleWarcraftUIItem = null;

    public UISprite             mSpIcon;
    public GameObject           mSpFrame;
    public GameObject           mSpLock;
    public UILabel              mLblName;
    public UILabel              mLblCount;
    public UISprite             mSpOutSideQualityFrame;                 // 神器外框品质框
    public UISprite             mSpOutSideCheckFrame;                  // 选中框
    public UISprite             mSpOutSideUpgradkFrame;                // 这里就是要拖动到的框                                                                   
    public GameObject           mSpMaskFrame;                   // maskframe
    public GameObject           mEffect075;
    public GameObject           mEffect046;
    public GameObject           mEffectParent;
    
    /// <summary>
    /// RemoveYourself sets this flag, and nothing in this class clears it. Once it is set,
    /// SetUpgradeFrame does nothing.
    /// </summary>
    private bool isRemoveSelf = false;

    public WarcraftUIItemData mWarcraftUIItemData
    {
        get;
        private set;
    }

    public int Id
    {
        get;
        private set;
    }

    /// <summary>
    /// Before hiding, every transform under the parent, siblings included, is moved to the parent's
    /// layer. Effects under mEffectParent are not switched off here.
    /// </summary>
    public void Hide()
    {
        var parentLayer = transform.parent.gameObject.layer;
        var chlidList = transform.parent.GetComponentsInChildren<Transform>();
        if(chlidList != null)
        {
            foreach (var item in chlidList)
            {
                item.gameObject.layer = parentLayer;
            }
        }
        mSpIcon.gameObject.SetActive(false);
        mSpFrame.gameObject.SetActive(false);
        mSpLock.SetActive(false);
        mLblName.gameObject.SetActive(false);
        mLblCount.gameObject.SetActive(false);
        mSpOutSideQualityFrame.gameObject.SetActive(false);
        mSpOutSideCheckFrame.gameObject.SetActive(false);
        mSpOutSideUpgradkFrame.gameObject.SetActive(false);
        mSpMaskFrame.SetActive(false);
    }

    /// <summary>
    /// 设置处理的回掉
    /// </summary>
    /// <param name="handleWarcraftUIItem"></param>
    public void SetHandleWarcraftUIItem(HandleWarcraftUIItem handleWarcraftUIItem)
    {
        this.mHandleWarcraftUIItem = handleWarcraftUIItem;
    }
    
    /// <summary>
    /// 设置ID
    /// </summary>
    /// <param name="id"></param>
    public void SetId(int id)
    {
        this.Id = id;
    }
    
    /// <summary>
    /// 清空操作
    /// </summary>
    public void Clear()
    {
        this.mHandleWarcraftUIItem = null;
        this.mWarcraftUIItemData = null;
    }

    /// <summary>
    /// Does nothing until a handler is set, and again after Clear or OnDestroy.
    /// </summary>
    private void OnClickItem(GameObject sender)
    {
        if (mHandleWarcraftUIItem != null)
        {
            mHandleWarcraftUIItem(this);
        }
    }

    /// <summary>
    ///  神器匣UIitem
    /// </summary>
    /// <param name="configItemData"></param>
    private void ShowEqpBookCellUI(WarcraftUIItemData configItemData)
    {
        var warcraftConfigItem = configItemData.ConfigItem;
        // Item_tips is looked up under the parent, so the hint belongs to the slot and not to this
        // item.
        var compareFrame = ObjectHelp.GetChildByName(transform.parent, "Item_tips");
        if (warcraftConfigItem != null)
        {
            mSpIcon.gameObject.SetActive(true);
            mSpOutSideQualityFrame.gameObject.SetActive(true);
            mSpIcon.spriteName = warcraftConfigItem.Icon;
            mSpIcon.alpha = 255;
            // The quality picks the frame sprite by name, so quality 3 gives "frame3".
            mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", warcraftConfigItem.Quality);
            mSpOutSideQualityFrame.alpha = 255;
            mLblCount.gameObject.SetActive(true);
            mLblCount.text = "Lv" + configItemData.mLevel;
            if (compareFrame != null)
            {
                compareFrame.gameObject.SetActive(false);
            }            
        }
        else
        {
            // An empty slot shows the Item_tips hint only when mIsOpenEqpCell is false.
            bool heji = true;
            if (configItemData.mIsOpenEqpCell)
            {
                heji = false;
            }
            if (compareFrame != null)
            {
                compareFrame.gameObject.SetActive(heji);
            }
        } 
    }

    /// <summary>
    /// An open bag cell with no item shows only the empty frame. With an item it shows the icon,
    /// quality frame, name coloured by quality, and level.
    /// </summary>
    private void ShowOpenBookCellUI(WarcraftUIItemData configItemData)
    {
        var warcraftConfigItem = configItemData.ConfigItem;
        if(warcraftConfigItem == null)
        {
            mSpFrame.SetActive(true);
        }
        else
        {
            mSpIcon.gameObject.SetActive(true);
            mSpOutSideQualityFrame.gameObject.SetActive(true);
            mLblName.gameObject.SetActive(true);
            mLblCount.gameObject.SetActive(true);
            mSpIcon.spriteName = warcraftConfigItem.Icon;
            mSpIcon.alpha = 255;
            mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", warcraftConfigItem.Quality);
            mSpOutSideQualityFrame.alpha = 255;
            mLblName.text = warcraftConfigItem.Name;
            mLblName.color = WarcraftCommon.GetPinjieColor(warcraftConfigItem.Quality);
            mLblCount.text = "LV" + configItemData.mLevel;
        }
    }

    /// <summary>
    /// A fetch cell shows the icon, quality frame and name, but no level. With no item, everything
    /// stays hidden from the Hide called before it.
    /// </summary>
    private void ShowFetchBookCellUI(WarcraftUIItemData configItemData)
    {
        var warcraftConfigItem = configItemData.ConfigItem;
        if (warcraftConfigItem != null)
        {
            mSpIcon.gameObject.SetActive(true);
            mSpOutSideQualityFrame.gameObject.SetActive(true);
            
            mSpIcon.spriteName = warcraftConfigItem.Icon;
            mSpIcon.alpha = 255;
            mSpOutSideQualityFrame.spriteName = string.Format("frame{0}", warcraftConfigItem.Quality);
            mSpOutSideQualityFrame.alpha = 255;
            mLblName.gameObject.SetActive(true);
            mLblName.text = warcraftConfigItem.Name;
            mLblName.color = WarcraftCommon.GetPinjieColor(warcraftConfigItem.Quality);
        }
    }

    void OnDestroy()
    {
        mHandleWarcraftUIItem = null;
        mWarcraftUIItemData = null;
    }

    public bool IsFill { get; private set; }

    internal void InitBag()
    {
        Hide();
        mSpFrame.SetActive(true);
        mSpLock.SetActive(true);
    }

    /// <summary>
    /// A null entry and a cell not marked mIsOpenBookCell both render as a locked empty frame.
    /// </summary>
    internal void FillDataBag(WarcraftUIItemData configItemData)
    {
        this.mWarcraftUIItemData = configItemData;
        Hide();
        if (configItemData == null)
        {
            mSpFrame.SetActive(true);
            mSpLock.SetActive(true);
            return;
        }
        if (configItemData.mIsOpenBookCell)
        {
            ShowOpenBookCellUI(configItemData);
        }
        else
        {
            mSpFrame.SetActive(true);
            mSpLock.SetActive(true);
        }
    }

    internal void InitEqp()
    {
        Hide();
    }

    internal void FillDataEqp(WarcraftUIItemData configItemData)
    {
        this.mWarcraftUIItemData = configItemData;
        Hide();
        ShowEqpBookCellUI(configItemData);
    }

    internal void InitFetch()
    {
        Hide();
    }

    internal void FillDataFetch(WarcraftUIItemData configItemData)
    {
        this.mWarcraftUIItemData = configItemData;
        Hide();
        ShowFetchBookCellUI(configItemData);
    }

    /// <summary>
    /// Empties this cell when it holds the item with the given warcraft id. The visuals are hidden,
    /// and ConfigItem is set to null on the stored data object itself. A cell with no item is left
    /// as it is.
    /// </summary>
    internal void ReflushData(int warcraftId)
    {
        if (mWarcraftUIItemData.ConfigItem == null)
        {
            return;
        }
        if (mWarcraftUIItemData.ConfigItem.warcraf_id == warcraftId)
        {
            Hide();
            mWarcraftUIItemData.ConfigItem = null;
        }
    }

    /// <summary>
    /// 是否选中
    /// </summary>
    /// <param name="check"></param>
    internal void SetChecked(bool check)
    {
        mSpOutSideCheckFrame.gameObject.SetActive(check);
    }

    internal void SetItemInfoVisable(bool visable)
    {
        mLblName.gameObject.SetActive(visable);
    }

    /// <summary>
    /// 已放入神器的开放格子切换升级框的显示
    /// </summary>
    internal void SetUpgradeFrame()
    {
        // Only an open bag cell that holds an item and has not been marked by RemoveYourself
        // toggles the frame. Each call flips it on or off.
        if ((mWarcraftUIItemData == null) 
            || (!mWarcraftUIItemData.mIsOpenBookCell) 
            || (mWarcraftUIItemData.ConfigItem == null))
        {
            return;
        }
        else if (isRemoveSelf)
        {
            return;
        } 

        
        if (!mSpOutSideUpgradkFrame.gameObject.activeSelf)
        {
            mSpOutSideUpgradkFrame.gameObject.SetActive(true);
        }
        else
        {
            mSpOutSideUpgradkFrame.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 获取背景框是否存在
    /// </summary>
    /// <returns></returns>
    internal bool GetUpgradeFrame()
    {
        return mSpOutSideUpgradkFrame.gameObject.activeSelf;        
    }

    /// <summary>
    /// Marks the cell as taken out: the mask is shown, the frame sprite's alpha is set to 128, the
    /// check frame is turned on and the remove flag is set. The index parameter is not used.
    /// </summary>
    internal void RemoveYourself(int index)
    {
        mSpMaskFrame.SetActive(true);
        mSpFrame.GetComponent<UISprite>().alpha = 128;
        mSpOutSideCheckFrame.gameObject.SetActive(true);
        this.isRemoveSelf = true;
    }

    internal void ReflushYourself(int level)
    {
        // Shows the level followed by a localized suffix, so level 5 gives "5" plus that text.
        mLblCount.text = string.Format("{0}"+LocalizationManager.Instance.GATData.Get("WarcraftUIItem.cs_2")+"", level);
    }

    internal void ShowUpgradeEffect()
    {
        InstantiateEffect(mEffect075);
    }

    /// <summary>
    /// Each call adds a new clone under mEffectParent with zeroed position and rotation and unit
    /// scale; nothing in this class removes earlier clones. The loop also covers the clone's root,
    /// so every part ends on this item's layer, not the parent's layer set just above.
    /// </summary>
    void InstantiateEffect(GameObject effectItem)
    {
        var objEffect = Instantiate(effectItem) as GameObject;
        objEffect.transform.parent = mEffectParent.transform;
        objEffect.layer = mEffectParent.layer;
        objEffect.transform.localPosition = Vector3.zero;
        objEffect.transform.localScale = Vector3.one;
        objEffect.transform.localEulerAngles = Vector3.zero;
        var chlidList = objEffect.GetComponentsInChildren<Transform>();
        if (chlidList != null)
        {
            foreach (var item in chlidList)
            {
                item.gameObject.layer = this.gameObject.layer;
            }
        }
    }

    internal void ShowEqpEffect()
    {
        InstantiateEffect(mEffect046);
    }

    internal bool IsRemoveSelf()
    {
        return isRemoveSelf;
    }
}
