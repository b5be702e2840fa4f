/*
 * Drills the characters of the lesson's gparam one by one, showing them a row at a time in a fixed
 * pool of KeyChar slots with a focus line under the expected one. ShowMe turns gparam into
 * one-character keys, builds the slot pool once and draws the first row. OnKeyDown checks each
 * press, marks the slot, moves step forward and moves the focus line. When every key is done,
 * UpdateMeEnd tries to unlock and save the next lesson. The shared step counter picks both the
 * expected key and, through division by rowCharCntInLearn, which row is shown; a wrong press
 * leaves step unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class WidgetLearn : WidgetBase
    {

        #region Inspector

        [SerializeField] private float focusLineSpaceValue = 10;

        [SerializeField] private KeyChar keyCharPrefab;

        [SerializeField] private RectTransform rectMe;

        [SerializeField] private RectTransform rectContent;

        [SerializeField] private HorizontalLayoutGroup horizontal;

        [SerializeField] private WidgeGoodJob goodJob;

        [SerializeField] private TopTips topTips;

        [SerializeField] TKCFocusLine focusLine;


        #endregion

        #region Keys

        protected List<string> keys = new List<string>();

        private CharKeyboardData keyDat;

        #endregion

        /// <summary>
        /// Slot pool with one slot per position in a row. It is created only on the first ShowMe
        /// and then reused for every row and later lesson.
        /// </summary>
        private List<KeyChar> keyChars = new List<KeyChar>();

        public override void ShowMe(LessonData ldt, KeyboardKeys kkeys, TypingBottomBar tbb, TypingBottomTips tbt, TPLanguage tpl, PageTyping pt)
        {
            base.ShowMe(ldt, kkeys, tbb, tbt, tpl, pt);

            topTips.HideMe();
            if (bottomTips != null)
                bottomTips.HideMe();

            keys.Clear();

            // Each character of gparam becomes one key string.
            keys = new List<string>(ldt.gparam.Select(c => c.ToString()));

            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);

            // Each slot gets an equal share of the widget width.
            float w = rectMe.rect.width / GKismet.rowCharCntInLearn;

            if (keyChars.Count == 0)
            {
                for (int i = 0; i < GKismet.rowCharCntInLearn; i++)
                {
                    KeyChar kc = Instantiate(keyCharPrefab, rectContent.transform);
                    kc.InitMe(w);
                    keyChars.Add(kc);
                }

                // Runs the layout pass now so that slot positions are already set when the focus
                // line reads slot 0's position below.
                horizontal.CalculateLayoutInputHorizontal();
                horizontal.SetLayoutHorizontal();
            }

            UpdateMe();

            focusLine.SetPos(keyChars[0].GetFocusLinePos(focusLineSpaceValue), keyChars[0].GetFocusLineWidth());

            keyboardKeys.ShowMe();
            keyboardKeys.ShowKeyFocusExFx(keyDat.id);

        }

  

        public override void HideMe()
        {
            keyboardKeys?.HideMe();

            bottomTips?.HideMe();

            if (goodJob != null)
                goodJob.HideMe();

            base.HideMe();
        }

        public override void ChgLan(TPLanguage tpl)
        {
            if (!gameObject.activeInHierarchy)
                return;

            base.ChgLan(tpl);

            goodJob.ChgLan(tpl);
            bottomTips.ChgLan(tpl);

        }

        public override void OnRestart()
        {
            base.OnRestart();
            step = 0;
            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
            UpdateMe();

            bottomTips.HideMe();
            goodJob.HideMe();

            focusLine.SetPos(keyChars[0].GetFocusLinePos(focusLineSpaceValue), keyChars[0].GetFocusLineWidth());

            keyboardKeys.ShowKeyFocusExFx(keyDat.id);
        }

        public override void OnNext()
        {
            base.OnNext();
            SystemMgr.Singleton.OpenLesson(lessonData.id + 1);
        }

        public override void OnKeyDown(string kId)
        {
            if (!gameObject.activeInHierarchy)
                return;

            base.OnKeyDown(kId);

            // Once every key is typed, only f (restart) and space (next) act, and only after
            // canSpaceNext is set.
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

            string focusKid = "";
            bool success = false;

            if (kId == keyDat.id)
            {
                if(keyDat.id== "space")
                {
                    SystemMgr.Singleton.PlaySndFx(17);
                }
                else
                {
                    SystemMgr.Singleton.PlaySndFx(0);
                }
                SystemMgr.Singleton.AddKeyDataRight(keyDat.id);

                success = true;
                // The slot for the current key is step modulo the row size. For example, with
                // rowCharCntInLearn = 8, step 11 uses slot 3.
                keyChars[step% GKismet.rowCharCntInLearn].InputRight();
                step++;

                if (step < keys.Count)
                {
                    keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
                    focusKid = keyDat.id;
                    // UpdateMe runs after step++, so when step crosses into a new row the slots
                    // are refilled with that row's keys before the focus line moves.
                    UpdateMe();
                    int i = step % GKismet.rowCharCntInLearn;
                    focusLine.MoveTo(keyChars[i].GetFocusLinePos(focusLineSpaceValue), keyChars[i].GetFocusLineWidth());
                }
                else
                {
                    // CanSpaceNextDelay is scheduled 0.5 s after completion, so the finished-state
                    // keys do not act right away.
                    Invoke(nameof(CanSpaceNextDelay), 0.5f);

                    UpdateMeEnd();
                    focusLine.HideMe();
                }

            }
            else
            {
                SystemMgr.Singleton.PlaySndFx(1);
                SystemMgr.Singleton.AddKeyDataWrong(keyDat.id);
                // A wrong press keeps step, so the same slot stays in focus.
                keyChars[step % GKismet.rowCharCntInLearn].InputWrongFx();
                focusKid = keyDat.id;
            }
            keyboardKeys.ClickEndFx(kId, success, focusKid);
        }

        /// <summary>
        /// Draws the row that contains step: groupIdx = step / rowCharCntInLearn, and slot i holds
        /// key groupIdx * rowCharCntInLearn + i. For example, with 8 slots and 20 keys, step 17
        /// gives row 2 covering keys 16–23. Slot 0 (key 16, already typed) is not redrawn and keeps
        /// the state InputRight gave it, slots 1–3 show keys 17–19, and slots 4–7 are hidden
        /// because those indexes pass the end.
        /// </summary>
        private void UpdateMe()
        {
            int groupIdx = step / GKismet.rowCharCntInLearn;
            for (int i = 0; i < GKismet.rowCharCntInLearn; i++)
            {
                int gidx = ((groupIdx * GKismet.rowCharCntInLearn) + i);
                if (gidx < keys.Count)
                {
                    if (gidx >= step)
                    {
                        keyChars[i].ShowMe(keys[gidx]);
                    }
                }
                else
                {
                    keyChars[i].HideMe();
                }

            }

            keyboardKeys.ShowMe();
            keyboardKeys.SetHand(keyDat.id);

            // Restart is offered only after at least one correct key, and next only when
            // isNextLessonUnlock is set.
            Action fnRestart = null;
            if (step > 0)
                fnRestart = OnRestart;

            Action fnNext = null;
            if (isNextLessonUnlock)
                fnNext = OnNext;

            // Progress fraction. For example, 5 of 20 keys gives 0.25.
            float stepPer = (float)step / (float)keys.Count;
            typingBottomBar.UpdateMe(stepPer, fnRestart, fnNext);
        }

        /// <summary>
        /// Hides the keyboard and asks SystemMgr to unlock the next lesson. Only when that succeeds
        /// does it enable next and save user data; restart is always offered. Lesson 2 also shows
        /// bottom tip 15.
        /// </summary>
        private void UpdateMeEnd()
        {
            keyboardKeys.HideMe();

            Action fnNext = null;
            if (SystemMgr.Singleton.tryUnlockNextLesson())
            {
                isNextLessonUnlock = true;
                fnNext = OnNext;

                SystemMgr.Singleton.SaveUserData();
            }

            typingBottomBar.UpdateMe(1, OnRestart, fnNext);
            goodJob.ShowMe(tpLanguage);
            if (lessonData.id == 2)
                bottomTips.ShowMe(15, tpLanguage);
        }
    }
}
