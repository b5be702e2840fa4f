/*
 * Typing page that lays out the keyboard area once and then swaps in one lesson widget per
 * LessonType. ShowMe calls base.ShowMe, runs InitMe on the first show only, hides the good-job and
 * summary widgets, sets the background and mid-line visibility, and starts a coroutine for the
 * chosen widget. Each coroutine hides the other widgets, waits one frame, then shows its own
 * widget with the shared keyboard, bottom bar, bottom tips and this page. HideMe and ChgLan
 * forward to all six widgets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class PageTyping : PageBase
    {
        [SerializeField]
        private RectTransform rectTips;
        [SerializeField]
        private RectTransform rectContent;
        [SerializeField]
        private RectTransform rectTextUpper;
        [SerializeField]
        private RectTransform rectLine;
        [SerializeField]
        private RectTransform rectKeyboardBottom;
        [SerializeField]
        private RectTransform rectBottomTips;

        [SerializeField]
        private KeyboardKeys keyboardKeys;
        [SerializeField]
        private TypingBottomBar typingBottomBar;
        [SerializeField]
        private TypingBottomTips typingBottomTips;

        [SerializeField]
        private WidgeGoodJob goodJob;
        [SerializeField]
        private WidgetSummary summary;

        [SerializeField]
        private WidgetKeys widgetKeys;
        [SerializeField]
        private WidgetLearn widgetLearn;
        [SerializeField]
        private WidgetReview widgetReview;
        [SerializeField]
        private WidgetPractice widgetPractice;
        [SerializeField]
        private WidgetGFloat widgetGFloat;
        [SerializeField]
        private WidgetGMonster widgetGMonster;

        [SerializeField]
        private GameObject uiBg;
        [SerializeField]
        private GameObject uiMidLine;

        /// <summary>
        /// Set on the first ShowMe so the layout in InitMe is computed once; later size changes do
        /// not trigger it again.
        /// </summary>
        private bool isReady = false;

        //*** private methods.
        private void InitMe()
        {
            // The keyboard width is half of the content width minus 200, and the key-row height is
            // that width divided by 14.5; for example, a content width of 1800 gives kbw 800 and
            // kbh of about 55.2.
            float kbw = (rectContent.rect.width - 200) / 2f;
            float kbh = kbw / 14.5f;
            rectTips.sizeDelta = new Vector2(kbw, kbh);
            Vector3 pos = rectTips.position;
            // The upper text area is placed one key-row height below the tips rectangle.
            pos.y -= kbh;
            rectTextUpper.position = pos;
            // Its height is the content height left after one key row, scaled by
            // GKismet.textHeightRate.
            rectTextUpper.sizeDelta = new Vector2(kbw, (rectContent.rect.height - kbh) * GKismet.textHeightRate);

            rectBottomTips.gameObject.SetActive(true);
            // The bottom tips keep their current height and take the keyboard width.
            rectBottomTips.sizeDelta = new Vector2(kbw, rectBottomTips.rect.height);

            // The keyboard receives the same width and row height used for the surrounding
            // rectangles, so they line up.
            keyboardKeys.InitMe(kbw, kbh);
        }

        public override void ShowMe(LessonData ldt, LessonType lt, TPLanguage tpl)
        {
            base.ShowMe(ldt, lt, tpl);

            // InitMe reads rectContent.rect, so it runs here on the first show and not again.
            if (!isReady)
            {
                isReady = true;
                InitMe();
            }
            
            // Clears any results widgets left visible from a previous lesson before the new one
            // starts.
            goodJob.HideMe();
            summary.HideMe();

            // Lesson types that are not listed start no widget. The four game types hide the mid
            // line here and leave uiBg alone, and their coroutines turn uiBg off after the frame
            // wait.
            switch (lt)
            {
                case LessonType.keys:
                    uiBg.SetActive(true);
                    uiMidLine.SetActive(true);
                    StartCoroutine(doChgWidgetKeys(ldt, tpl));
                    break;
                case LessonType.learn:
                    uiBg.SetActive(true);
                    uiMidLine.SetActive(true);
                    StartCoroutine(doChgWidgetLearn(ldt, tpl));
                    break;
                case LessonType.review:
                    uiBg.SetActive(true);
                    uiMidLine.SetActive(true);
                    StartCoroutine(doChgWidgetReview(ldt, tpl));
                    break;
                case LessonType.practice:
                    uiBg.SetActive(true);
                    uiMidLine.SetActive(true);
                    StartCoroutine(doChgWidgetReview(ldt, tpl));
                    break;
                case LessonType.aardvark:
                case LessonType.balloon:
                    uiMidLine.SetActive(false);
                    StartCoroutine(doChgWidgetGFloat(ldt, tpl));
                    break;
                case LessonType.monster:
                case LessonType.bubble:
                    uiMidLine.SetActive(false);
                    StartCoroutine(doChgWidgetGMonster(ldt, tpl));
                    break;

            }
        }

        /// <summary>
        /// The single yield defers ShowMe to the next frame, after the other widgets were hidden in
        /// this one.
        /// </summary>
        private IEnumerator doChgWidgetKeys(LessonData ldt, TPLanguage tpl)
        {
            widgetLearn.HideMe();
            widgetReview.HideMe();
            widgetPractice.HideMe();
            widgetGFloat.HideMe();
            widgetGMonster.HideMe();
            yield return null;

            widgetKeys.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        private IEnumerator doChgWidgetLearn(LessonData ldt, TPLanguage tpl)
        {
            widgetReview.HideMe();
            widgetPractice.HideMe();
            widgetKeys.HideMe();
            widgetGFloat.HideMe();
            widgetGMonster.HideMe();
            yield return null;

            widgetLearn.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        private IEnumerator doChgWidgetReview(LessonData ldt, TPLanguage tpl)
        {
            widgetLearn.HideMe();
            widgetPractice.HideMe();
            widgetKeys.HideMe();
            widgetGFloat.HideMe();
            widgetGMonster.HideMe();
            yield return null;

            widgetReview.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        /// <summary>
        /// Hides the five other widgets, waits one frame, then shows the practice widget.
        /// </summary>
        private IEnumerator doChgWidgetPractice(LessonData ldt, TPLanguage tpl)
        {
            widgetLearn.HideMe();
            widgetReview.HideMe();
            widgetKeys.HideMe();
            widgetGFloat.HideMe();
            widgetGMonster.HideMe();
            yield return null;

            widgetPractice.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        private IEnumerator doChgWidgetGFloat(LessonData ldt, TPLanguage tpl)
        {
            widgetLearn.HideMe();
            widgetReview.HideMe();
            widgetKeys.HideMe();
            widgetPractice.HideMe();
            widgetGMonster.HideMe();
            yield return null;

            // The background is turned off only after the wait, so it keeps its previous state
            // during the frame in between.
            uiBg.SetActive(false);
            widgetGFloat.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        private IEnumerator doChgWidgetGMonster(LessonData ldt, TPLanguage tpl)
        {
            widgetLearn.HideMe();
            widgetReview.HideMe();
            widgetKeys.HideMe();
            widgetPractice.HideMe();
            widgetGFloat.HideMe();
            yield return null;

            uiBg.SetActive(false);
            widgetGMonster.ShowMe(ldt, keyboardKeys, typingBottomBar, typingBottomTips, tpl, this);
        }

        /// <summary>
        /// Every widget is hidden before the base page hides, whichever one was visible.
        /// </summary>
        public override void HideMe()
        {
            widgetKeys.HideMe();
            widgetLearn.HideMe();
            widgetReview.HideMe();
            widgetPractice.HideMe();
            widgetGFloat.HideMe();
            widgetGMonster.HideMe();

            base.HideMe();
        }

        /// <summary>
        /// Every widget receives the new language, not only the one currently shown.
        /// </summary>
        public override void ChgLan(TPLanguage tpl)
        {
            base.ChgLan(tpl);
            widgetKeys.ChgLan(tpl);
            widgetLearn.ChgLan(tpl);
            widgetReview.ChgLan(tpl);
            widgetPractice.ChgLan(tpl);
            widgetGFloat.ChgLan(tpl);
            widgetGMonster.ChgLan(tpl);
        }
    }
}
