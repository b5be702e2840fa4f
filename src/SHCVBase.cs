/*
 * Base cell view for the lesson scroller. It holds the data, grid size and language that
 * subclasses render from. The single-lesson overload serves heading cells, and the list overload
 * serves rows of lesson tiles.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace TypingPro
{
    public class SHCVBase : EnhancedScrollerCellView
    {
        protected LessonData _data;
        protected SmallList<LessonData> _datas;
        protected float gridSize;

        protected TPLanguage tpLanguage;    //語言

        //single
        public virtual void SetData(LessonData data, float gSize,TPLanguage tpl)
        {
            this._data = data;
            this.gridSize = gSize;
            this.tpLanguage = tpl;
        }

        //all
        public virtual void SetData(ref SmallList<LessonData> data,int startingIndex, int gridCnt,float gSize,TPLanguage tpl)
        {
            // The base keeps only the list; startingIndex and gridCnt are left for the overriding
            // class to use.
            this._datas = data;
            this.gridSize = gSize;
            this.tpLanguage = tpl;
        }

    }
}
