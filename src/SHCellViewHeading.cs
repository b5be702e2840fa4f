/*
 * Renders a section heading row in the lesson scroller. It is sized from the UI root width and the
 * grid size, and shows the title in the current language plus an optional smaller italic note.
 */
using UnityEngine;
using UnityEngine.UI;

using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace TypingPro
{
    public class SHCellViewHeading : SHCVBase
    {
        [SerializeField]
        private RectTransform rtLabel;

        [SerializeField]
        private Text label;

        public override void SetData(LessonData data, float gridSize, TPLanguage tpl)
        {
            base.SetData(data, gridSize, tpl);

            // Width is the UI root's width less three standard key widths. With gridSize 200 the
            // label is 70 high and uses font size 30.
            rtLabel.sizeDelta = new Vector2(GKismet.Singleton.uiRoot.rect.width - GKismet.Singleton.stdKeySz*3f, gridSize * 0.35f);
            label.fontSize = Mathf.RoundToInt(gridSize * 0.15f);
            if (TPLanguage.cn == tpLanguage)
            {
                label.text = _data.title_cn;
            }
            else
            {
                label.text = _data.title_en;
            }

            if (_data.gparam != "")
            {
                // gparam is expected as English text, then ※, then Chinese text. Index 1 is read
                // for Chinese, so the separator must be present. The note's size is 60% of the
                // label font, which is 18 for font 30.
                string[] strs = _data.gparam.Split(new string[] { "※" }, System.StringSplitOptions.None);
                string str = TPLanguage.cn == tpLanguage ? strs[1] : strs[0];
                label.text += "<color=#1d5b79ff><i><size=" + ((int)(label.fontSize*0.6f)).ToString() +"> "+str +"</size></i></color>";
            }
        }
    }
}
