/*
 * Top bar showing the language flag, the player's head image in a round mask, a version line, and
 * either a module label or a lesson label. onChgLan switches SystemMgr between en and cn and
 * refreshes the flag and version text. ChgLan rebuilds the labels from the module and lesson ids
 * stored by the last ShowModuleLabel or ShowLessonLabel call, so it depends on those ids still
 * naming existing lesson data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class TopBar : MonoBehaviour
    {
        [SerializeField]
        private Image buttonLanImage;
        [SerializeField]
        private Sprite flagEn;
        [SerializeField]
        private Sprite flagCn;

        [SerializeField]
        private GameObject panelModule;
        [SerializeField]
        private Text moduleLabel;
        [SerializeField]
        private GameObject panelLesson;
        [SerializeField]
        private Text lessonLabel;
        [SerializeField]
        private Image headMask;
        [SerializeField]
        private Image headMaskFrame;
        [SerializeField]
        private Sprite maskRect;
        [SerializeField]
        private Sprite maskRectFrame;
        [SerializeField]
        private Sprite maskRound;
        [SerializeField]
        private Sprite maskRoundFrame;
        [SerializeField]
        private Text txtVersion;
        [SerializeField]
        private Image imgHead;


        private bool isShowPanelLanSel = false;

        /// <summary>
        /// Ids stored by the Show*Label methods so ChgLan can rebuild the labels later.
        /// </summary>
        private int curModuleId;
        private int curLessonId;
        /// <summary>
        /// Evaluated once when the component is created, so it keeps Screen.height from that moment
        /// plus 50.
        /// </summary>
        private float panelHidePos = Screen.height + 50f;

        //*** public methods.
        public void InitMe()
        {
            // Any language other than en shows the cn flag.
            buttonLanImage.sprite = (SystemMgr.Singleton.tpLan == TPLanguage.en) ? flagEn : flagCn;
            imgHead.sprite = SystemMgr.Singleton.GetHeadSprite(SystemMgr.Singleton.spriteHeadIdx);
            headMask.sprite = maskRound;
            headMaskFrame.sprite = maskRoundFrame;
            // For example, the output is "TypingPro " + localized version word + " " +
            // Application.version + "(Android)".
            txtVersion.text = "TypingPro " + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.version, SystemMgr.Singleton.tpLan) + " " + Application.version + "(Android)";
        }

        public void onChgLan()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out, 0);
            // Any language other than en switches to en; the flag is then read back from the new
            // value.
            SystemMgr.Singleton.ChgLan((SystemMgr.Singleton.tpLan == TPLanguage.en) ? TPLanguage.cn : TPLanguage.en);
            buttonLanImage.sprite = (SystemMgr.Singleton.tpLan == TPLanguage.en) ? flagEn : flagCn;
            txtVersion.text = "TypingPro " + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.version, SystemMgr.Singleton.tpLan) + " " + Application.version + "(Android)";
        }

        public void onBackToHomePage()
        {
            SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out, 0);
            SystemMgr.Singleton.ShowPageHome();
        }

        public void ChgLan(TPLanguage tpl)
        {
            string modStr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.module, tpl);
            LessonData ldt = SystemMgr.Singleton.getLessonData(curModuleId, curLessonId);
            // Any language other than cn uses the English title.
            string lessonStr = (tpl == TPLanguage.cn) ? ldt.title_cn : ldt.title_en;

            moduleLabel.text = modStr;
            // The module word appears on a smaller tinted rich-text line, followed by
            // "lessonId.title", such as "3.<title>".
            lessonLabel.text = "<size=50><color=#ffd8c4b6>" + modStr + "</color></size>\n" + curLessonId.ToString() + "." + lessonStr;
        }

        public void ShowModuleLabel(int mid, TPLanguage tpl)
        {
            // Only the module id is updated; curLessonId keeps its previous value for ChgLan.
            curModuleId = mid;
            panelModule.SetActive(true);
            panelLesson.SetActive(false);
            moduleLabel.text = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.module, tpl);
        }

        public void ShowLessonLabel(int mid, int lid, TPLanguage tpl)
        {
            curModuleId = mid;
            curLessonId = lid;

            panelModule.SetActive(false);
            panelLesson.SetActive(true);

            string modStr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.module, tpl);
            LessonData ldt = SystemMgr.Singleton.getLessonData(mid, lid);
            string lessonStr = (tpl == TPLanguage.cn) ? ldt.title_cn : ldt.title_en;

            // Same format as ChgLan, built from the ids passed in rather than the stored ones.
            lessonLabel.text = "<size=50><color=#ffd8c4b6>" + modStr + "</color></size>\n" + lid.ToString() + "." + lessonStr;
        }
    }
}
