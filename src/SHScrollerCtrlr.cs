/*
 * Feeds the home page's lesson grid to an EnhancedScroller. LoadData flattens the user's lesson
 * list into rows: each heading gets a row of its own, and other lessons are packed up to gridCnt
 * per row. It records each row's start index and count in _cellRows. The scroller then asks,
 * through the delegate interface, for the row count, each row's height and a filled cell view. The
 * jump buttons scroll to the top, to the bottom or to the row holding the finished lesson. That
 * last offset is computed from the same row heights the delegate reports.
 */
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace TypingPro
{
    /// <summary>
    /// Maps one scroller row to a slice of the lesson list.
    /// </summary>
    public class CellRowData
    {
        public bool isHeading;  //是否為標題列
        public int dataIdx; //index到第幾個-> 該data的id
        public int dataCnt; //該列的數量
    }

    public class SHScrollerCtrlr : MonoBehaviour, IEnhancedScrollerDelegate
    {
        [SerializeField]
        private RectTransform rectMe;

        public EnhancedScroller scroller;   //可重新草繪 目前循環使用cellview
        public EnhancedScrollerCellView cellViewPrefab;     //這個才是我們需要草繪的cell
        public EnhancedScrollerCellView cellViewHeadingPrefab;      //這個才是我們需要草繪的cell
        //-----data
        private SmallList<LessonData> _data = new SmallList<LessonData>();
        /// <summary>
        /// Keys run from 0 to n-1 with no gaps, so Count is the row count and each key is a row
        /// index.
        /// </summary>
        private Dictionary<int, CellRowData> _cellRows = new Dictionary<int, CellRowData>();
        //------

        private int gridCnt;    //一列幾格
        private float gridSize; //單grid size

        /// <summary>
        /// Scroll offset set by the last JumpToRow. It starts at -1, so the first press scrolls
        /// instead of opening a lesson.
        /// </summary>
        private float curRowOffY = -1f;     //目前跳轉的螢幕位置y

        private float scrollPos;

        private TPLanguage tpLanguage; //language

        //init 的時候->call LoadData
        public void InitMe(TPLanguage tpl)
        {
            tpLanguage = tpl;
            scroller.Delegate = this;

            // gridCnt must be at least 1 for the row packing in LoadData.
            GKismet.Singleton.getHomeGridSize(out gridCnt, out gridSize);   //列數(一列幾格), 總格子~cell~大小/個數

            LoadData(); //call
        }

        //數據載入
        private void LoadData()
        {
            _data.Clear();
            _cellRows.Clear();
            // Saved before rebuilding and restored after ReloadData, so a language change keeps
            // the list where it was.
            this.scrollPos = scroller.ScrollPosition;

            int idx = 0;
            int cnt = 0;    //列中的數量
            // Trace with gridCnt 3 and lessons H,a,b,c,d,H,e, where H is a heading. Row 0 is the
            // heading at index 0. Row 1 starts at 1 and is closed with count 3 when d arrives. Row
            // 2 starts at 4. The second heading closes row 2 with count 1 and takes row 3. Row 4
            // holds e and is closed after the loop, giving five rows in all.
            for(int i=0;i<SystemMgr.Singleton.userData.getLessonGridCnt(); i++)
            {
                _data.Add(SystemMgr.Singleton.userData.getLessonGrid(i));
                if (_data[i].gtype == LessonType.heading)
                {
                    // A heading ends any partly filled lesson row before taking the next index.
                    if (cnt > 0)
                    {
                        _cellRows[idx].dataCnt = cnt;
                        idx++;
                    }
                    _cellRows[idx] = new CellRowData
                    {
                        isHeading = true,
                        dataIdx = i,
                        dataCnt = 1,
                    };
                    idx++;
                    cnt = 0;
                }
                else
                {
                    // The row is full, so close it and move on to a new index.
                    if (cnt == this.gridCnt)
                    {
                        _cellRows[idx].dataCnt = cnt;
                        cnt = 0;
                        idx++;
                    }

                    // dataCnt starts at 1 and is overwritten with the real count when the row
                    // closes.
                    if (cnt == 0)
                    {
                        _cellRows[idx] = new CellRowData
                        {
                            isHeading = false,
                            dataIdx = i,
                            dataCnt = 1,
                        };
                    }
                    cnt++;
                }
            }

            // Closes the last lesson row, which no heading or full row ended.
            if (cnt > 0)
            {
                _cellRows[idx].dataCnt = cnt;
            }

            scroller.ReloadData();    //寫入數據
            scroller.SetScrollPositionImmediately(this.scrollPos);    //設定scroller目前滾動位置
        }

        //--------interface
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return this._cellRows.Count;    //回傳計算總行數
        }

        public float GetCellViewSize(EnhancedScroller scroller, int rowIndex)
        {
            // These heights must match the sums in JumpToRow, or its jumps land on the wrong row.
            if (this._cellRows[rowIndex].isHeading)
            {
                return this.gridSize * 0.5f;  //heading cell 尺寸
            }
            return this.gridSize;   //一般cell尺寸
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int rowIndex, int cellIndex)
        {
            SHCVBase cellView;
            CellRowData crd = this._cellRows[rowIndex];

            if (crd.isHeading)
            {
                // The scroller hands back a recycled or new view of the given prefab.
                cellView = scroller.GetCellView(cellViewHeadingPrefab) as SHCellViewHeading; //專屬標題的Cell View
                cellView.name = "[" + _data[crd.dataIdx].gtype.ToString() + "] " + _data[crd.dataIdx].id.ToString();  //目前知道的data ~ index
                cellView.SetData(_data[crd.dataIdx], this.gridSize,this.tpLanguage);    //開始寫入目前的數據
            }
            else
            {
                cellView = scroller.GetCellView(cellViewPrefab) as SHCellView;
                // Names the view by its first and last lesson id, e.g. [CellRow] 4 to 6, which
                // helps tell rows apart in the hierarchy.
                cellView.name = "[CellRow] "+ _data[crd.dataIdx].id.ToString() + " to " + _data[crd.dataIdx + crd.dataCnt - 1 ].id.ToString();

                cellView.SetData(ref _data, crd.dataIdx, crd.dataCnt, this.gridSize, this.tpLanguage);    //開始寫入目前的數據
            }

            return cellView;    //回傳完成的cellView
        }

        //語言
        public void UpdateMe(TPLanguage tpl)
        {
            this.tpLanguage = tpl;
            LoadData();
        }

        //Jump Button ->跳轉 最上面
        public void JumpToTop()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);   //點開
            this.scroller.SetScrollPositionImmediately(0f); //起始位置
        }

        //跳轉進度
        public void JumpToRow()
        {
            // Both sides are truncated to int. If the view has not moved since the last jump, a
            // second press opens the finished lesson instead.
            if ((int)this.curRowOffY == (int)this.scroller.ScrollPosition)
            {
                SystemMgr.Singleton.OpenLesson(SystemMgr.Singleton.GetFinishedLessonId());
            }
            else
            {
                SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);   //點開
                float offY = 0f;   //y軸偏移量
                bool isFind = false;
                int iMax;
                // Adds up the heights of the rows above the one holding the finished lesson id, so
                // that row lands at the top. With gridSize 200 and rows heading, lessons, heading,
                // target, the offset is 100 + 200 + 100 = 400. If no row holds the id, the offset
                // is the height of all rows.
                for (int i = 0; i < this._cellRows.Count; i++)
                {
                    if (this._cellRows[i].isHeading)
                    {
                        offY += this.gridSize * 0.5f;
                    }
                    else
                    {
                        isFind = false;
                        iMax = this._cellRows[i].dataIdx + this._cellRows[i].dataCnt;
                        for (int j = this._cellRows[i].dataIdx; j < iMax; j++)
                        {
                            if (_data[j].id == SystemMgr.Singleton.GetFinishedLessonId())
                            {
                                isFind = true;
                                break;
                            }
                        }
                        if (isFind == false)
                        {
                            offY += this.gridSize;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                curRowOffY = offY;
                this.scroller.SetScrollPositionImmediately(offY);   //設定目前螢幕位置
            }
        }

        //跟top大約相反
        public void JumpToBottom()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);   //點開
            // Content height less viewport height is the largest offset, which shows the last
            // screen of rows.
            this.scroller.SetScrollPositionImmediately(this.scroller.Container.rect.height - this.rectMe.rect.height); //最底位置
        }
    }
}
