/*
 * Builds a fixed pool of item slots by cloning a template, then fills them with one page of data
 * at a time. InitUi hides the template and creates the slot clones, each with a ControlViewBase
 * that reports clicks back here; those clicks are forwarded to PageViewContentItemOnClick.
 * ReflushUi resets every slot, fills the first slots from the given data and lets the grid lay
 * them out again. UnInitUi destroys the slots and drops the click listener; the slot list is null
 * before InitUi and after UnInitUi.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.UGUI.Component.Control
{
    public class PageViewContent : MonoBehaviour
    {
        public GameObject GoWarcraftElement;
        public UIGrid mGrid;
        private List<GameObject> _mWarcraftElementList = null;

        private int _elementNum = 0;

        public HandlerControlViewBaseOnClick PageViewContentItemOnClick = null;

        internal void InitUi(int elementNum)
        {
            // A missing template or a count of zero leaves the slot list null, so later ReflushUi
            // or GetItemList calls see no slots.
            if (GoWarcraftElement == null || elementNum == 0)
            {
                return;
            }
            _mWarcraftElementList = new List<GameObject>();
            // The template stays hidden and only serves as the source for the clones.
            GoWarcraftElement.SetActive(false);
            _elementNum = elementNum;
            // Clone names join the template name, a 0 and the index: a template named Slot gives
            // Slot00, Slot01 and so on.
            string itemName = String.Format("{0}{1}", GoWarcraftElement.name, 0);
            for (int i = 0; i < _elementNum; i++)
            {
                GameObject tmpGo = Instantiate(GoWarcraftElement);
                tmpGo.transform.parent = GoWarcraftElement.transform.parent;
                tmpGo.name = String.Format("{0}{1}", itemName, i);
                tmpGo.SetActive(false);
                tmpGo.transform.localScale = Vector3.one;
                tmpGo.transform.localEulerAngles = Vector3.zero;
                // Position is zeroed because the grid places the slots on Reposition.
                tmpGo.transform.localPosition = Vector3.zero;

                _mWarcraftElementList.Add(tmpGo);
                ControlViewBase scriptBase = tmpGo.GetComponent<ControlViewBase>();
                if (scriptBase == null)
                {
                    scriptBase = tmpGo.AddComponent<ControlViewBase>();
                }
                // The slot's index i is handed to its Init together with the click callback.
                scriptBase.Init(i, new HandlerControlViewBaseOnClick(HandlerControlViewItemOnClick));
            }
        }

        private void HandlerControlViewItemOnClick(ControlViewBase sender)
        {
            if (PageViewContentItemOnClick != null)
            {
                PageViewContentItemOnClick(sender);
            }
        }

        internal void UnInitUi()
        {
            if (_mWarcraftElementList != null)
            {
                foreach (GameObject item in _mWarcraftElementList)
                {
                    Destroy(item);
                }
                _mWarcraftElementList.Clear();
                _mWarcraftElementList = null;
            }

            if (PageViewContentItemOnClick != null)
            {
                PageViewContentItemOnClick = null;
            }
        }

        internal void ReflushUi(int reflushNum, List<ControlDataBase> tmpControlBaseDataList)
        {
            // Every slot is activated and reset first, so slots past reflushNum stay visible in
            // their reset state.
            foreach (GameObject item in _mWarcraftElementList)
            {
                item.SetActive(true);
                ControlViewBase scriptBase = item.GetComponent<ControlViewBase>();
                scriptBase.ReSetting();
            }

            // reflushNum must not exceed the slot count or the length of the data list, since both
            // are indexed directly.
            for (int i = 0; i < reflushNum; i++)
            {
                GameObject goItem = _mWarcraftElementList[i];
                ControlViewBase scriptBase = goItem.GetComponent<ControlViewBase>();
                ControlDataBase controlDataBase = tmpControlBaseDataList[i];
                scriptBase.FillData(controlDataBase);
            }

            mGrid.Reposition();
        }

        internal List<GameObject> GetItemList()
        {
            // Returns the pool list itself, so a caller holding it sees it emptied by UnInitUi.
            return _mWarcraftElementList;
        }
    }

}
