/*
 * Home page that rebuilds its lesson grid and jump buttons each time it is shown. ChgLan updates
 * the stored language before UpdateList, which reads it, and then relabels the bottom bar.
 */
using UnityEngine;
namespace TypingPro
{
    public class PageHome : PageBase
    {
        [SerializeField] SHScrollerCtrlr homeGridCtrlr;
        [SerializeField] ScrollerJumpBtns scrollerJumpBtns;
        [SerializeField] HomePageBottomBar homePageBottomBar;

        public override void ShowMe(LessonData ldt, LessonType lt, TPLanguage tpl)
        {
            base.ShowMe(ldt, lt, tpl);
            homeGridCtrlr.InitMe(tpl);
            scrollerJumpBtns.InitMe();
        }
        public override void HideMe()
        {
            base.HideMe();
        }
        public override void ChgLan(TPLanguage tpl)
        {
            base.ChgLan(tpl);
            UpdateList();
            homePageBottomBar.ChgLan(tpl);
        }
        public void UpdateList()
        {
            homeGridCtrlr.UpdateMe(tpLanguage);
        }
        public void UpdateBottomBar(float lr, float tr, int sn, int pn, TPLanguage tpl)
        {
            homePageBottomBar.UpdateMe(lr, tr, sn, pn, tpl);
        }

        /// <summary>
        /// Shortcuts work only while the page is active in the hierarchy. space jumps the grid to a
        /// row, f jumps to the top, and all other ids are ignored.
        /// </summary>
        public void OnKeyDown(string kId)
        {
            if (this.gameObject.activeInHierarchy)
            {
                if (kId == "space")
                {
                    homeGridCtrlr.JumpToRow();
                }
                else if (kId == "f")
                {
                    homeGridCtrlr.JumpToTop();
                }
            }


        }
    }
}
