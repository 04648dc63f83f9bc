/*
 * Specializes the equipped-slot row for choosing where to set a gem. Slots are filled in load
 * mode, the positions the gem fits are tagged and shown, and untagged slots get SetEnable. A click
 * on a tagged slot starts a coroutine that sends the wear request for the gem in
 * CacheData.ShowGemInfoUIItemData. The request uses that slot's position and the current hero, and
 * the static notify delegate is called afterwards. A flag stops a second request from starting
 * while one is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GemBookLoadList : GemBookEqpList
{
    public delegate void HandleGemBookLoadListClickNotify();
    /// <summary>
    /// Static, so one delegate is shared by all instances. OnDestroy clears it.
    /// </summary>
    public static HandleGemBookLoadListClickNotify mHandleGemBookLoadListClickNotify = null;
    private bool OnEquipmentGem = false;
    private GemConfigItem.GemPosType tmpGemPosType = GemConfigItem.GemPosType.E_GEMPOS_NONE;


    protected override void OnDestroy()
    {
        mHandleGemBookLoadListClickNotify = null;
        base.OnDestroy();
    }

    internal override void FillData(GemUIItemData[] gemUIItemDatas)
    {
        if (null == gemUIItemDatas)
        {
            return;
        }

        // Same slot cap as the base class, but the slots are filled in load mode and bound to the
        // load callback.
        int tempCount = (count > gemUIItemDatas.Length) ? (gemUIItemDatas.Length) : (count);
        for (int index = 0; index < tempCount; index++)
        {
            GemUIItem gemUIItem = mItemList[index].GetComponent<GemUIItem>();
            GemUIItemData tempGemUIItemdata = gemUIItemDatas[index];
            if (null != gemUIItem)
            {
                gemUIItem.SetId(index);
                gemUIItem.FillDataLoad(tempGemUIItemdata);
                gemUIItem.SetHandleGemUIItem(OnHandleGemUIItemLoadCallBack);
            }
        }
    }

    protected void OnHandleGemUIItemLoadCallBack(GemUIItem sender)
    {
        GemUIItemData gemUIItemData = sender.mGemUIItemData;

        // Untagged slots return here before any request is made.
        if (!sender.IsLoad())
        {
            string mContent = string.Empty + LocalizationManager.Instance.GATData.Get("GemBookLoadList.cs_0") + "、" + LocalizationManager.Instance.GATData.Get("GemBookLoadList.cs_1") + "{0}" + LocalizationManager.Instance.GATData.Get("GemBookLoadList.cs_2") + string.Empty;

            if (null != gemUIItemData)
            {
                string.Format(mContent, GemCommon.ShowGemPosName(gemUIItemData.mGemPosType));
            }
            return;
        }

        if (null == gemUIItemData )
        {
            return;
        }

         // The gem to wear comes from the info panel's selection, not from the clicked slot, which
         // only supplies the position.
         int gemId = CacheData.ShowGemInfoUIItemData.ConfigItem.GemId;
         StartCoroutine(_OnHandleGemUIItemLoadCallBack(gemId, gemUIItemData.mGemPosType));
    }

    IEnumerator _OnHandleGemUIItemLoadCallBack(int gemId, GemConfigItem.GemPosType gemPosType)
    {
        // A second click while a wear request is pending ends at once.
        if (OnEquipmentGem)
        {
            yield break;
        }
        OnEquipmentGem = true;

        CacheData.GemPosType = gemPosType;

        // network
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        int general_id = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
        // Waits for the wear request coroutine to finish before clearing the flag and notifying.
        yield return StartCoroutine(net.GetGemWear(gemId, (int)gemPosType, general_id));

        OnEquipmentGem = false;
        if (null != mHandleGemBookLoadListClickNotify)
        {
            mHandleGemBookLoadListClickNotify();
        }
    }

    internal void SetLoadTag(List<GemConfigItem.GemPosType> gemPosTypes)
    {
        foreach (GemConfigItem.GemPosType tempGemPos in gemPosTypes)
        {
            /*
             使用-1，此时的调整度减少1
             */
            int index = (int)tempGemPos-1;
            // Slot indices are position values minus one: a position whose enum value is 3 selects
            // mItemList[2]. The Item_bg child under the slot's parent is activated as well.
            GemUIItem gemUIItem = mItemList[index].GetComponent<GemUIItem>();
            if (null != gemUIItem)
            {
                gemUIItem.SetLoadTag(true);
                ObjectHelp.GetChildByName(gemUIItem.gameObject.transform.parent, "Item_bg").gameObject.SetActive(true);
            }
        }
    }

    internal void SetGemBookLoadListClickNotify(HandleGemBookLoadListClickNotify handleGemBookLoadListClickNotify)
    {
        mHandleGemBookLoadListClickNotify = handleGemBookLoadListClickNotify;
    }

    internal void SetEnable()
    {
        // Calls SetEnable on each slot without a load tag, so SetLoadTag must run first for the
        // tags to count.
        foreach (GameObject tempObj in mItemList)
        {
            GemUIItem gemUIItem = tempObj.GetComponent<GemUIItem>();
            if (null != gemUIItem)
            {
                if (!gemUIItem.IsLoad())
                {
                    gemUIItem.SetEnable();
                }
            }
        }
    }
}
