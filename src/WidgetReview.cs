/*
 * Runs a timed review: the lesson's gparam text is laid out as wrapped rows of TextKeyChar glyphs,
 * the user types through it once, and a scored summary follows. ShowMe turns characters into key
 * ids, places glyphs with word wrap at spaces and resets the counters. OnKeyDown moves step
 * forward on every press, right or wrong, updates accuracy, moves the focus line and scrolls the
 * view. Update adds up typing time and speed while the timer runs, UpdateWordRange attaches a
 * TKCWordRange to each word of at least four characters, and UpdateMeEnd turns final speed and
 * accuracy into stars and points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class WidgetReview : WidgetBase
    {
        #region Inspector

        [SerializeField] private float focusLineSpaceValue = 10;

        [SerializeField] private RectTransform rectMe;

        [SerializeField] private RectTransform rectContent;

        [SerializeField] private TextKeyChar tkcPrefab;

        [SerializeField] private TKCWordRange wordRangePrefab;

        [SerializeField] TKCFocusLine focusLine;

        [SerializeField] private TopTips topTips;

        [SerializeField] WidgetSummary summary;

        [SerializeField] ScrollRect scrollRect;


        #endregion

        #region Keys

        /// <summary>
        /// Key ids, not characters: one per gparam character that has keyboard data, with the rest
        /// dropped.
        /// </summary>
        protected List<string> keys = new List<string>();

        /// <summary>
        /// Glyph pool. It grows to the longest text shown, is never shrunk, and hides any glyphs
        /// beyond the current text.
        /// </summary>
        private List<TextKeyChar> tkChars = new List<TextKeyChar>();

        /// <summary>
        /// Ranges created in the current run; they are deleted and cleared in both ShowMe and
        /// OnRestart.
        /// </summary>
        private List<TKCWordRange> wordRanges = new List<TKCWordRange>();

        #endregion

        #region Value

        private CharKeyboardData keyDat;

        /// <summary>
        /// Index of the space, enter or final key that ended the latest range scan. UpdateWordRange
        /// scans again only after step passes it.
        /// </summary>
        private int wordRangeRightIdx;

        /// <summary>
        /// Range that receives key results. It is null while the current word is too short to get
        /// one.
        /// </summary>
        private TKCWordRange curWordRange;


        #endregion


        /// <summary>
        /// Right presses divided by all presses so far, between 0 and 1.
        /// </summary>
        private float acc;

        /// <summary>
        /// Seconds of active typing, with long idle gaps trimmed in Update.
        /// </summary>
        private float dur;

        private float spd;

        /// <summary>
        /// Highest wpm among the word ranges, or the overall speed when there are none; set at the
        /// end of a run.
        /// </summary>
        private float bestspd;

        private int stars;

        private int points;

        private int rightKeyCnt;

        /// <summary>
        /// True from a key press until completion or ten idle seconds.
        /// </summary>
        private bool timerStart;

        /// <summary>
        /// Seconds since the last key press while the timer runs.
        /// </summary>
        private float pauseTime;

        private float tkCharHeight;

        private float rowSpaceHeight;

        #region Scroller

        private Coroutine coroutineScroller;

        #endregion
        public override void ShowMe(LessonData ldt, KeyboardKeys kkeys, TypingBottomBar tbb, TypingBottomTips tbt, TPLanguage tpl, PageTyping pt)
        {
            base.ShowMe(ldt, kkeys, tbb, tbt, tpl, pt);

            acc = 0;
            dur = 0;
            spd = 0;
            bestspd = 0;
            stars = 0;
            points = 0;
            rightKeyCnt = 0;
            timerStart = false;

            keys.Clear();

            var chars = new List<string>(ldt.gparam.Select(c => c.ToString()));

            for (int i = 0; i < chars.Count; i++)
            {
                CharKeyboardData kkDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(chars[i]);

                if (kkDat != null)
                    keys.Add(kkDat.id);
            }

            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyData(keys[step]);

            // Each glyph row is a seventh of the view height, with half of that as spacing between
            // rows.
            tkCharHeight = rectMe.rect.height / 7;
            rowSpaceHeight = tkCharHeight * 0.5f;

            float _x = 0;
            // Positions are in world units, so local sizes are multiplied by the canvas scale
            // factor. The first row starts one spacing below the content's top.
            float _y = rowSpaceHeight * GKismet.Singleton.canvas.scaleFactor;

            int idxSpace = 0;
            // Only the missing number of glyphs is instantiated.
            int tkcCnt = keys.Count - tkChars.Count;
            rectContent.sizeDelta = new Vector2(rectMe.rect.width, tkCharHeight + rowSpaceHeight);

            if (tkcCnt > 0)
            {
                for (int i = 0; i < tkcCnt; i++)
                {
                    tkChars.Add(Instantiate(tkcPrefab, rectContent.transform));
                }
            }

            for (int i = 0; i < keys.Count; i++)
            {


                float width = tkChars[i].InitMe(keys[i], tkCharHeight, rectContent.position.x + _x, rectContent.position.y - _y);

                // Word wrap. Once a space has been seen in this row, a glyph whose right edge
                // passes the content's right edge restarts the loop after that space on a new row.
                // For example, if the row's last space is at 12 and glyph 15 overflows, i becomes
                // 12, the loop increment makes it 13, and glyphs 13–15 are placed again from x = 0
                // one row lower. A row without a space does not wrap.
                if (idxSpace > 0)
                {
                    float nextX = tkChars[i].GetPos().x + tkChars[i].GetSize().x * GKismet.Singleton.canvas.scaleFactor;
                    if (nextX >= rectContent.position.x + rectContent.rect.width * GKismet.Singleton.canvas.scaleFactor)
                    {
                        i = idxSpace;
                        idxSpace = 0;

                        _x = 0;
                        _y = _y + (tkCharHeight + rowSpaceHeight) * GKismet.Singleton.canvas.scaleFactor;
                        continue;
                    }
                }
                if (keys[i] == "space")
                {
                    // The latest space becomes this row's wrap point.
                    idxSpace = i;
                }
                else if (keys[i] == "enter")
                {
                    // Enter ends the row: its glyph stays where it is, and the next glyph starts
                    // at x = 0 on a new row.
                    idxSpace = 0;

                    _x = 0;
                    _y = _y + (tkCharHeight + rowSpaceHeight) * GKismet.Singleton.canvas.scaleFactor;
                    tkChars[i].ShowMe();
                    continue;
                }
                _x = _x + width * GKismet.Singleton.canvas.scaleFactor;


                tkChars[i].ShowMe();
            }

            for (int i = keys.Count; i < tkChars.Count; i++)
            {
                tkChars[i].HideMe();
            }


            // Converts the final y back to local units so the content covers the last row plus one
            // spacing, which the scroll view needs.
            rectContent.sizeDelta = new Vector2(rectMe.rect.width, _y / GKismet.Singleton.canvas.scaleFactor + tkCharHeight + rowSpaceHeight);

            UpdateMe();

            focusLine.SetPos(tkChars[0].GetFocusLinePos(focusLineSpaceValue), tkChars[0].GetFocusLineWidth());

            wordRangeRightIdx = 0;

            // Ranges from the previous run are deleted before the first range is built.
            wordRanges.ForEach(item => item.DelMe());
            wordRanges.Clear();

            UpdateWordRange();

            topTips.InitMe(tpl);

            if (coroutineScroller != null)
                StopCoroutine(coroutineScroller);

            // The view jumps back to the top after any running scroll is stopped.
            scrollRect.verticalNormalizedPosition = 1;

            keyboardKeys.ShowMe();
            keyboardKeys.ShowKeyFocusFx(keyDat.id);
        }

        public override void HideMe()
        {
            keyboardKeys?.HideMe();

            if (bottomTips != null)
                bottomTips.HideMe();

            topTips.HideMe();

            if (summary != null)
                summary.HideMe();

            timerStart = false;

            if (coroutineScroller != null)
                StopCoroutine(coroutineScroller);

            base.HideMe();
        }

        public override void ChgLan(TPLanguage tpl)
        {
            if (!gameObject.activeInHierarchy)
                return;

            base.ChgLan(tpl);
          
            summary.ChgLan(tpl);
            bottomTips.ChgLan(tpl);
            foreach (TKCWordRange wR in wordRanges)
            {
                wR.ChgLan(tpl);
            }

            topTips.ChgLan(tpl);
        }

        public override void OnKeyDown(string kId)
        {
            if (!gameObject.activeInHierarchy)
                return;

            base.OnKeyDown(kId);

            if (step == keys.Count)
            {
                if (canSpaceNext)
                {
                    if (kId == "f")
                        OnRestart();
                    else if (kId == "space")
                        OnNext();
                }
                return;
            }

            if (keyDat == null)
                return;

            // Any key press, right or wrong, starts or resumes the timer and clears the idle time.
            TimerResume();

            string focusKid = "";
            bool success = false;

            if (kId == keyDat.id)
            {
                if (keyDat.id == "space")
                {
                    SystemMgr.Singleton.PlaySndFx(17);
                }
                else
                {
                    SystemMgr.Singleton.PlaySndFx(0);
                }
                SystemMgr.Singleton.AddKeyDataRight(keyDat.id);

                success = true;
                tkChars[step].ShowRightFx();

                // The current word range, if there is one, records each result at its key index.
                curWordRange?.KeyInput(step, true);

                rightKeyCnt++;
                step++;
            }
            else
            {
                SystemMgr.Singleton.PlaySndFx(1);
                SystemMgr.Singleton.AddKeyDataWrong(keyDat.id);
                tkChars[step].ShowWrongFx();

                curWordRange?.KeyInput(step, false);

                // A wrong press still moves step forward, so each key is tried only once.
                step++;
            }

            // For example, 9 right out of 10 presses gives 0.9.
            acc = (float)rightKeyCnt / (float)step;
            if (step < keys.Count)
            {
                keyDat = SystemMgr.Singleton.jsonReader.GetKKeyData(keys[step]);
                focusKid = keyDat.id;
                UpdateMe();
                // The focus line is placed in content-local coordinates so it scrolls with the
                // glyphs.
                focusLine.MoveToLocal(this.rectContent.InverseTransformPoint(tkChars[step].GetFocusLinePos(focusLineSpaceValue)), tkChars[step].GetFocusLineWidth());

                // When the current glyph lies deeper than 70% of the view height, the scroll
                // position comes from its depth in the content; otherwise the view returns to the
                // top. For example, with content 1000 high and curContentY = -400, nextVal = 1 +
                // (-400 / 1000) = 0.6. Any running scroll is stopped before a new 0.5 s one
                // starts.
                float curContentY = tkChars[step].GetLocPos().y - (tkCharHeight - rowSpaceHeight);
                float curContentH = this.scrollRect.content.rect.height;
                float rectMeH = rectMe.rect.height * 0.7f;
                float nextVal = 1;

                if (-curContentY > rectMeH)
                {
                    nextVal = 1 + curContentY / curContentH;
                }
                if (this.scrollRect.verticalNormalizedPosition != nextVal)
                {
                    if (coroutineScroller != null)
                        StopCoroutine(coroutineScroller);

                    coroutineScroller = StartCoroutine(ScrollSmoothMove(nextVal, 0.5f));
                }
            }
            else
            {

                // Stopping the timer freezes dur and spd for the summary.
                timerStart = false;

                Invoke(nameof(CanSpaceNextDelay), 0.5f);

                UpdateMeEnd();
                focusLine.HideMe();
            }

            // Runs after step has moved, so a new range starts as soon as the previous word is
            // passed.
            UpdateWordRange();

            keyboardKeys.ClickEndFx(kId, success, focusKid, false);

        }

        public override void OnRestart()
        {
            base.OnRestart();

            step = 0;
            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyData(keys[step]);
            
            UpdateMe();

            bottomTips.HideMe();
            // Every glyph returns to its default look, since wrong presses also marked glyphs.
            for (int i = 0; i < tkChars.Count; i++)
            {
                tkChars[i].ShowDefaultFx();
            }

            focusLine.SetPos(tkChars[0].GetFocusLinePos(focusLineSpaceValue), tkChars[0].GetFocusLineWidth());

            wordRangeRightIdx = 0;

            wordRanges.ForEach(item => item.DelMe());
            wordRanges.Clear();

            UpdateWordRange();

            // Counters are cleared so that the timer and accuracy start fresh with the next press.
            acc = 0;
            dur = 0;
            spd = 0;
            bestspd = 0;
            stars = 0;
            points = 0;
            rightKeyCnt = 0;
            timerStart = false;

            topTips.ShowMe();
            topTips.UpdateAcc(acc, dur, spd);

            summary.HideMe();

            if (coroutineScroller != null)
                StopCoroutine(coroutineScroller);

            scrollRect.verticalNormalizedPosition = 1;
            keyboardKeys.ShowKeyFocusFx(keyDat.id);

        }

        public override void OnNext()
        {
            base.OnNext();
            SystemMgr.Singleton.OpenLesson(lessonData.id + 1);
        }

        /// <summary>
        /// Highlights the glyph at step and refreshes the bottom bar. It reads tkChars[step], so
        /// step must be below keys.Count.
        /// </summary>
        private void UpdateMe()
        {
            tkChars[step].ShowFocusFx();

            keyboardKeys.ShowMe();
            keyboardKeys.SetHand(keyDat.id);

            Action fnRestart = null;
            if (step > 0)
                fnRestart = OnRestart;

            Action fnNext = null;
            if (isNextLessonUnlock)
                fnNext = OnNext;

            float stepPer = (float)step / (float)keys.Count;
            typingBottomBar.UpdateMe(stepPer, fnRestart, fnNext);
        }

        /// <summary>
        /// Turns the final speed and accuracy into stars and points, then shows the summary.
        /// </summary>
        private void UpdateMeEnd()
        {
            keyboardKeys.HideMe();

            Action fnNext = null;
            if (isNextLessonUnlock)
                fnNext = OnNext;

            stars = 0;
            points = 0;

            if (wordRanges.Count > 0)
            {
                bestspd = wordRanges.Max(item => item.wpm);
            }
            else
            {
                bestspd = spd;

            }


            bool getperfect = false;

            int curModuleId = SystemMgr.Singleton.moduleId;
            int curLessonId = lessonData.id;

            // Speed tier: above 20 wpm adds 3, above 10 adds 2, above 3 adds 1.
            if (spd > 20)
            {
                stars += 3;
            }
            else if (spd > 10)
            {
                stars += 2;
            }
            else if (spd > 3)
            {
                stars += 1;
            }

            // Accuracy tier: exactly 1 adds 3, above 0.9 adds 2, above 0.8 adds 1. At 0.8 or below
            // the speed stars are dropped too, so the run scores nothing. For example, 15 wpm at
            // 0.95 gives 2 + 2 = 4 stars and 600 points.
            if (acc == 1)
            {
                stars += 3;
            }
            else if (acc > 0.9f)
            {
                stars += 2;
            }
            else if (acc > 0.8f)
            {
                stars += 1;
            }
            else
            {
                stars = 0;
            }

            // Only a run with stars stores them with points and can unlock the next lesson.
            if (stars > 0)
            {

                switch (stars)
                {
                    // Six stars marks the lesson perfect, then the count is capped at five with
                    // 1000 points.
                    case 6:
                        getperfect = SystemMgr.Singleton.userData.setPerfect(curModuleId, curLessonId);
                        stars = 5;
                        points = 1000;
                        break;
                    case 5:
                        points = 800;
                        break;
                    case 4:
                        points = 600;
                        break;
                    case 3:
                        points = 400;
                        break;
                    case 2:
                        points = 200;
                        break;
                    case 1:
                        points = 100;
                        break;
                }

                SystemMgr.Singleton.userData.setStars(curModuleId, curLessonId, stars);
                SystemMgr.Singleton.userData.setPoints(curModuleId, curLessonId, points);

                if (SystemMgr.Singleton.tryUnlockNextLesson())
                {
                    isNextLessonUnlock = true;
                    fnNext = OnNext;
                    SystemMgr.Singleton.SaveUserData();
                }
            }

            typingBottomBar.UpdateMe(1, OnRestart, fnNext);
            summary.ShowMe(acc, dur, spd, bestspd, stars, points, getperfect, tpLanguage);
        }

        /// <summary>
        /// At the start or once step passes wordRangeRightIdx, this finds the next space, enter or
        /// final key from step and records it as the new right index. It builds a range from step
        /// to there only for long enough words; shorter words leave curWordRange null, so their
        /// presses feed no range.
        /// </summary>
        private void UpdateWordRange()
        {
            if (step <= 0 || step > wordRangeRightIdx)
            {
                for (int i = step; i < keys.Count; i++)
                {
                    if (keys[i] == "space" || keys[i] == "enter" || i == keys.Count - 1)
                    {

                        wordRangeRightIdx = i;
                        curWordRange = null;
                        // With a space or enter at i, the word has i - step characters; at the
                        // final key it has one more. The test therefore keeps words of four or
                        // more characters. For example, "cats " from step 0 has its space at 4 and
                        // gets a range, while "cat " with its space at 3 does not.
                        if ((i != (keys.Count - 1) || (i - step) != 3) && (i - step) < 4)
                            return;

                        TextKeyChar head = tkChars[step];
                        TextKeyChar tail = tkChars[wordRangeRightIdx];
                        // The range spans from the head glyph to the tail glyph's right edge,
                        // converted back to local units.
                        float wordRangeWidth = (tail.GetPos().x - head.GetPos().x) / GKismet.Singleton.canvas.scaleFactor + tail.GetSize().x;

                        curWordRange = Instantiate(wordRangePrefab, rectContent.transform);
                        curWordRange.InitMe(head.GetPos(), wordRangeWidth, step, wordRangeRightIdx, tpLanguage);
                        wordRanges.Add(curWordRange);

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Adds up time and recomputes speed each frame while typing is active.
        /// </summary>
        void Update()
        {
            if (step < keys.Count)
            {
                if (timerStart)
                {
                    dur += Time.deltaTime;
                    pauseTime += Time.deltaTime;

                    // After ten idle seconds, all of the idle time except 0.1 s is removed and the
                    // timer stops until the next key. For example, 2 s of typing then 10 s idle
                    // leaves dur at 2.1.
                    if (pauseTime >= 10)
                    {
                        dur -= pauseTime - 0.1f;
                        OnTimerPause();
                    }

                    // Counts five correct keys as one word. For example, 50 right keys in 60 s
                    // gives 10 * 60 / 60 = 10 wpm.
                    spd = (rightKeyCnt / 5f) * 60 / dur;
                    topTips.UpdateAcc(acc, dur, spd);
                }
            }
        }

        #region Timer

        private void OnTimerPause()
        {
            timerStart = false;
        }

        private void TimerResume()
        {
            timerStart = true;
            pauseTime = 0;
        }

        #endregion

        #region Scroller

        /// <summary>
        /// Moves the vertical scroll position linearly to val over time seconds, one step per
        /// frame, and ends exactly on val.
        /// </summary>
        private IEnumerator ScrollSmoothMove(float val, float time)
        {
            float dt = 0;
            float v = scrollRect.verticalNormalizedPosition;
            while (dt < time)
            {
                scrollRect.verticalNormalizedPosition = Mathf.Lerp(v, val, dt / time);
                dt += Time.deltaTime;
                yield return null;
            }

            scrollRect.verticalNormalizedPosition = val;
        }
        #endregion
    }
}
