/*
 * Splits ControlBaseDataList into pages of ElementNumPreOnePage entries and shows one page at a
 * time through a PageViewContent. InitUI computes the page count, builds one page of slots in the
 * content, wires item clicks through and draws page 1. FillData and ReFillData swap in a new list
 * and return to page 1. The left and right handlers step the page within bounds, update the page
 * label, call the matching callback with the new page number and redraw. Each redraw copies the
 * page's slice into a buffer that InitUI creates, so InitUI must run before any other call that
 * redraws.
 */
using Assets.UGUI.Component.Control;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.UGUI.Component.Control
{
    public class PageViewControl : MonoBehaviour
    {
        /// <summary>
        /// Callback type that receives the page number just moved to.
        /// </summary>
        public delegate List<ControlDataBase> PageViewClick(int page);
        public PageViewClick LeftPageViewClick = null;
        public PageViewClick RightPageViewClick = null;
        public HandlerControlViewBaseOnClick PageViewItemOnClick = null;
        public UILabel LbNum;

        /// <summary>
        /// Both the slot count and the page size for the math below; InitUI refuses to run when it
        /// is zero or negative.
        /// </summary>
        public int ElementNumPreOnePage = 0;

        public bool IsGetDataForPage = false;
        
        public PageViewContent GoPageViewContent;

        //页面数据
        private int ElementNum = 0; 
        /// <summary>
        /// Pages count from 1.
        /// </summary>
        private int _currentPageNum = 0;
        private int _totalPageNum = 1;

        /// <summary>
        /// Reused buffer holding only the current page's entries; created in InitUI.
        /// </summary>
        private List<ControlDataBase> tmpControlBaseDataList;
        public List<ControlDataBase> ControlBaseDataList = new List<ControlDataBase>();

        public void InitUI()
        {
            if (ElementNumPreOnePage <= 0)
            {
                Debug.LogError("ElementNumPreOnePage <= 0!!!");
                return;
            }
            // Page numbers are worked out before the first draw, which reads them.
            InitPageNum();
            if (GoPageViewContent != null)
            {
                GoPageViewContent.InitUi(ElementNumPreOnePage);
                // The content takes the delegate held in PageViewItemOnClick at this moment, so
                // assigning PageViewItemOnClick later does not reach the content.
                GoPageViewContent.PageViewContentItemOnClick = PageViewItemOnClick;

                tmpControlBaseDataList = new List<ControlDataBase>();

                SetPageViewConentReflushUi(tmpControlBaseDataList);
            }
            InitPageNumUi();
        }

        /// <summary>
        /// Resets to page 1 and computes the page count by rounding up: 23 entries at 10 per page
        /// give 23 / 10 = 2, plus 1 for the remainder of 3, so 3 pages. An empty list still counts
        /// as one page.
        /// </summary>
        private void InitPageNum()
        {
            ElementNum = ControlBaseDataList.Count;
            if (ElementNum < 0)
            {
                Debug.LogError("ElementNum <= 0!!!");
                return;
            }
            if (ElementNum == 0)
            {
                _totalPageNum = 1;
                _currentPageNum = 1;
            }
            else
            {
                _totalPageNum = ElementNum / ElementNumPreOnePage;
                _currentPageNum = 1;

                if (ElementNum % ElementNumPreOnePage > 0)
                {
                    _totalPageNum += 1;
                }
            }
        }

        private void InitPageNumUi()
        {
            // Shows the label as current/total, e.g. 2/3.
            LbNum.text = string.Format("{0}/{1}",_currentPageNum,_totalPageNum);
        }

        public void UnInit()
        {
            if (GoPageViewContent != null)
            {
                GoPageViewContent.UnInitUi();
            }
        }

        void OnDestroy()
        {
            UnInit();
        }

        public void OnClick_Left()
        {
            // Already on the first page: nothing is redrawn and no callback runs.
            if (_currentPageNum <= 1)
            {
                _currentPageNum = 1;
                return;
            }
            _currentPageNum -= 1;
            InitPageNumUi();
            if (LeftPageViewClick != null)
            {
                LeftPageViewClick(_currentPageNum);
            }
            SetPageViewConentReflushUi(tmpControlBaseDataList);
        }

        public void OnClick_Right()
        {
            // Already on the last page: nothing is redrawn and no callback runs.
            if (_currentPageNum >= _totalPageNum)
            {
                _currentPageNum = _totalPageNum;
                return;
            }
            _currentPageNum += 1;
            InitPageNumUi();
            if (RightPageViewClick != null)
            {
                RightPageViewClick(_currentPageNum);
            }
            SetPageViewConentReflushUi(tmpControlBaseDataList);
        }

        /// <summary>
        /// Copies the current page out of ControlBaseDataList into tmpControlBaseDataList and
        /// passes it, with its count, to the content. With 23 entries at 10 per page, page 2 has 23
        /// &gt; 20, so it gets entries 10 to 19 and a count of 10. Page 3 has 23 &gt; 30 false, so
        /// it gets entries 20 to 22 and a count of 23 - 20 = 3.
        /// </summary>
        private void SetPageViewConentReflushUi(List<ControlDataBase> controlBaseDataList)
        {
            int ReflushNum = 0;
            if (ElementNum > _currentPageNum * ElementNumPreOnePage)
            {
                ReflushNum = ElementNumPreOnePage;
            }
            else
            {
                // For an empty list, page 1 gives 0 - 0 = 0, so no slot is filled.
                ReflushNum = ElementNum - (_currentPageNum - 1) * ElementNumPreOnePage;
            }

            int ItemMin = 0;
            int ItemMax = 0;
            if (ElementNum > _currentPageNum * ElementNumPreOnePage)
            {
                ItemMin = (_currentPageNum - 1) * ElementNumPreOnePage > 0 ? (_currentPageNum - 1) * ElementNumPreOnePage : 0;
                ItemMax = _currentPageNum * ElementNumPreOnePage;
            }
            else
            {
                ItemMin = (_currentPageNum - 1) * ElementNumPreOnePage > 0 ? (_currentPageNum - 1) * ElementNumPreOnePage : 0;
                ItemMax = ElementNum;
            }

            tmpControlBaseDataList.Clear();
            for (int i = ItemMin; i < ItemMax; i++)
            {
                ControlDataBase controlDataBase = ControlBaseDataList[i];
                tmpControlBaseDataList.Add(controlDataBase);
            }
            GoPageViewContent.ReflushUi(ReflushNum, tmpControlBaseDataList);
        }

        /// <summary>
        /// Falls back to a new empty list when no content is assigned; otherwise returns the
        /// content's own list, which is null if the content was never set up.
        /// </summary>
        internal List<GameObject> GetItemList()
        {
            List<GameObject> goList = new List<GameObject>();

            if (GoPageViewContent != null)
            {
                goList = GoPageViewContent.GetItemList();
            }

            return goList;
        }

        /// <summary>
        /// Replaces the data source and returns to page 1 before redrawing; the slot pool built in
        /// InitUI keeps its size.
        /// </summary>
        internal void FillData(List<ControlDataBase> warcraftUIItemDatas)
        {
            ControlBaseDataList = warcraftUIItemDatas;
            InitPageNum();
            InitPageNumUi();
            SetPageViewConentReflushUi(warcraftUIItemDatas);
        }

        /// <summary>
        /// Follows the same steps as FillData.
        /// </summary>
        internal void ReFillData(List<ControlDataBase> warcraftUIItemDatas)
        {
            ControlBaseDataList = warcraftUIItemDatas;

            InitPageNum();
            InitPageNumUi();

            SetPageViewConentReflushUi(warcraftUIItemDatas);
        }
    }
}
