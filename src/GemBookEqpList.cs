/*
 * Builds a fixed row of count gem slots under this object and relays clicks to the gem info panel.
 * Init instantiates the GUI/GemItem prefab once per slot, parents it under the child found at
 * mPath plus a 1-based number, and prepares it as an equipped slot. FillData binds data and the
 * click callback to the leading slots. A click stores its slot index and data in CacheData and
 * opens the info panel, and ReflushData() later clears that slot. OnDestroy destroys the created
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemBookEqpList : MonoBehaviour
{
    protected List<GameObject> mItemList;

    public int count;
    public string mPath = string.Empty;
    /// <summary>
    /// Slot index of the last click, or -1 otherwise. ReflushData() reads it.
    /// </summary>
    private int tmpIndex = -1;

	// Use this for initialization
	private void Start ()
    {
	}
	
	private void Update ()
    {
	
	}

    protected virtual void OnDestroy()
    {
        if (null != mItemList)
        {
            // The objects were instantiated in Init, so they are destroyed here along with the
            // list.
            foreach (GameObject tempGameObj in mItemList)
            {
                Destroy(tempGameObj);
            }
            mItemList.Clear();
            mItemList = null;
        }
    }

    //初始化格子
    public void Init()
    {
        // An existing list is reused, so a second Init call appends another set of slots.
        if (null == mItemList)
        {
            mItemList = new List<GameObject>();
        }

        Object obj = Resources.Load("GUI/GemItem");
        for (int index = 0; index < count ; index++)
        {
            GameObject tmpObj = Instantiate(obj) as GameObject;
            // Slot parents are found by name: index 0 looks up mPath + "1", index 1 looks up mPath
            // + "2", and so on.
            Transform parentObj = ObjectHelp.GetChildComponent<Transform>(gameObject, mPath + (index + 1));

            tmpObj.name = "GemItem" + (index + 1);
            // The local transform is reset after reparenting so the item sits at the slot's origin
            // at unit scale with no rotation.
            tmpObj.transform.parent = parentObj;
            tmpObj.transform.localScale = Vector3.one; 
            tmpObj.transform.localPosition = Vector3.zero;
            tmpObj.transform.localEulerAngles = Vector3.zero;

            UIPanel uiPanel = tmpObj.GetComponent<UIPanel>();
            if (null != uiPanel)
            {
                Destroy(uiPanel);
            }

            GemUIItem gemUIItem = tmpObj.GetComponent<GemUIItem>();

            if (null != gemUIItem)
            {
                gemUIItem.InitEqp();
            }

            mItemList.Add(tmpObj);
        }
    }

    internal virtual void FillData(GemUIItemData[] gemUIItemDatas)
    {
        if (null == gemUIItemDatas)
        {
            return;
        }

        // Fills min(count, data length) slots. With count 6 and 4 items, slots 0 to 3 are filled
        // and slots 4 and 5 are left as they were.
        int tempCount = (count > gemUIItemDatas.Length) ? (gemUIItemDatas.Length) : (count);
        for (int index = 0; index < tempCount; index++)
        {
            GemUIItem gemUIItem = mItemList[index].GetComponent<GemUIItem>();
            GemUIItemData tempGemUIItemdata = gemUIItemDatas[index];
            if (null != gemUIItem)
            {
                gemUIItem.SetId(index);
                gemUIItem.FillDataEqp(tempGemUIItemdata);
                gemUIItem.SetHandleGemUIItem(OnHandleGemUIItemCallBack);
            }
        }
    }

    /// <summary>
    /// Empty slots, which have no config, do nothing. Otherwise the equipped source type is set
    /// before the panel opens.
    /// </summary>
    protected virtual void  OnHandleGemUIItemCallBack(GemUIItem sender)
    {
        GemUIItemData gemUIItemData = sender.mGemUIItemData;
        if (null == gemUIItemData || null == gemUIItemData.ConfigItem)
        {
            return;
        }

        tmpIndex = sender.Id;
        GameUIManager gameUIMgr = AppRoot.GetInstance<GameUIManager>();

        CacheData.ShowGemShowInfoType = GemShowInfo_Type.E_GemShowInfoEqp;
        CacheData.ShowGemInfoUIItemData = gemUIItemData;
        gameUIMgr.ShowGemShowInfo();
    }

    // 刷新宝石显示列表
    internal void ReflushData(int index, GemUIItemData configItemData)
    {
        // Redraws one slot with new data and plays its equip effect.
        GameObject gameObject = mItemList[index]; 
        if (null != gameObject)
        {
            GemUIItem gemUIItem = gameObject.GetComponent<GemUIItem>();
            if (null != gemUIItem)
            {
                gemUIItem.FillDataEqp(configItemData);
                gemUIItem.ShowEqpEffect();
            }
        }
    }
    // 刷新宝石显示列表
    internal void ReflushData()
    { 
        GameObject gameObject = mItemList[tmpIndex]; 
        if (null != gameObject)
        {
            GemUIItem gemUIItem = gameObject.GetComponent<GemUIItem>();
            // This is the same object that CacheData holds, so clearing ConfigItem affects the
            // cached data as well. The slot then redraws as empty, and the cache reference is
            // dropped afterwards.
            GemUIItemData tempGemUIItemData = CacheData.ShowGemInfoUIItemData;
            tempGemUIItemData.ConfigItem = null;

            if (null != gemUIItem)
            {
                gemUIItem.FillDataEqp(tempGemUIItemData);
            }
        }

        tmpIndex = -1;
        CacheData.ShowGemInfoUIItemData = null;
    }

    /// <summary>
    /// Plays the effect on every non-null slot that has a GemUIItem.
    /// </summary>
    internal void ShowSypathizeEffect()
    {
        foreach(GameObject tempObj in mItemList)
        {
            if (null != tempObj)
            {
                GemUIItem tempGemUIItem = tempObj.GetComponent<GemUIItem>();
                if (null != tempGemUIItem)
                {
                    tempGemUIItem.ShowSymPathizeEffect();
                } 
            }
        }
    }
}
