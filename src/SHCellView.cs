/*
 * Renders one row of lesson tiles for the scroller. It creates an SHRowCellView for each lesson in
 * the row's slice of the shared list and lets the horizontal layout group place them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;

namespace TypingPro
{
    public class SHCellView : SHCVBase
    {
        [SerializeField]
        private SHRowCellView rowCellViewPrefab;    //row cell prefab
        [SerializeField]
        private HorizontalLayoutGroup hLayoutGroup;     //排序

        private List<SHRowCellView> items = new List<SHRowCellView>();  //可點擊物件

        public override void SetData(ref SmallList<LessonData> data, int startingIndex, int gridCnt, float gridSize,
            TPLanguage tpl)
        {
            base.SetData(ref data, startingIndex, gridCnt, gridSize, tpl);

            // Pads the row by one standard key width on each side.
            hLayoutGroup.padding.left = (int)GKismet.Singleton.stdKeySz;
            hLayoutGroup.padding.right = (int)GKismet.Singleton.stdKeySz;

            //先把上次的資料finish or 還沒進入螢幕的物件  消除之
            for (int i = 0; i < items.Count; i++)
            {
                Destroy(items[i].gameObject);
            }
            items.Clear();

            for (int i = 0; i < gridCnt; i++)
            {
                // A slice can run past the end of the list: with startingIndex 8, gridCnt 4 and 10
                // lessons, only 2 tiles are made.
                if (startingIndex + i >= data.Count)  //超過目前已知的數量 -> 跳出
                {
                    break;
                }

                SHRowCellView shr = Instantiate(rowCellViewPrefab, this.transform);
                shr.InitMe(data[startingIndex + i], gridSize, this.tpLanguage);

                items.Add(shr); //going to clear from this list when destroyed
            }
        }
    }
}
