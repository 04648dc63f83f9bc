/*
 * Shows slot clones flying to a close button. Each Init call clones a slot object at the matching
 * button slot, starts a WarcraftItemFly toward mBtnClose and enlarges mGoBtnClose. Once the fly
 * callbacks reach the total set by SetTotalFly, the button shrinks back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LinKingLib;

public class WarcraftBtnItem : MonoBehaviour
{
    public GameObject[] mItemList;
    public Transform mBtnClose;
    public GameObject mGoBtnClose;

    private int mTotal;
    /// <summary>
    /// Counts finished flights; FlyCallBack compares it with mTotal.
    /// </summary>
    private int mCurrentIndex;

    internal void Init(GameObject tmpgo, int index, WarcraftUIItemData warcraftUIItemData)
    {
        // An out-of-range index returns before any clone is made.
        if(index >= mItemList.Length || index < 0)
        {
            return;
        }
        // Init zeroes mTotal, so SetTotalFly must follow the last Init call.
        mTotal = 0;
        GameObject itemGo = mItemList[index];
        GameObject go = GameObject.Instantiate<GameObject>(tmpgo);
        go.transform.parent = gameObject.transform;
        go.transform.localPosition = itemGo.transform.localPosition;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.one;
        WarcraftUIItem item = go.GetComponent<WarcraftUIItem>();
        if (item != null)
        {
            item.FillDataFetch(warcraftUIItemData);
        }

        WarcraftItemFly fly = go.AddComponent<WarcraftItemFly>();
        if(fly != null)
        {
            fly.Fly(2f, mBtnClose.localPosition);
            fly.SetHandler(FlyCallBack);
        }
        TweenScale.Begin(mGoBtnClose, 0.3f, new Vector3(150f, 115.2f, 1f));
    }

    private IEnumerable WaitScale()
    {
        yield return new WaitForSeconds(0.3f);
        TweenScale.Begin(mGoBtnClose, 2f, new Vector3(150f, 115.2f, 1f));
    }

    internal void SetTotalFly(int total)
    {
        mTotal = total;
    }

    private void FlyCallBack()
    {
        ++mCurrentIndex;
        if(mTotal <= mCurrentIndex)
        {
            TweenScale.Begin(mGoBtnClose, 0.1f, new Vector3(125f, 96f, 1f));
        }
    }
}
