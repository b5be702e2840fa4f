/*
 * Runs a two-key lesson step. It shows a tip for each of the lesson's two keys in turn, checks
 * each key press against the current key, and ends on a summary screen. ShowMe fills keys from
 * key1 and key2 and looks up the first key's data. OnKeyDown moves step forward on a correct press
 * and redraws the tip through UpdateMe, or switches to UpdateMeEnd once both keys are done. The
 * shared step counter drives the text, the progress bar and whether restart is offered, and
 * OnRestart and ChgLan rebuild the view from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TypingPro
{
    public class WidgetKeys : WidgetBase
    {
        #region Inspector

        [SerializeField] private TextMeshProUGUI txtTips;

        [SerializeField] private TextMeshProUGUI txtContent;

        [SerializeField] private TopTips topTips;

        #endregion

        #region 

        /// <summary>
        /// Marker inside localized strings. UpdateMe replaces it with a TextMeshPro sprite tag for
        /// the key, and UpdateMeEnd splits on it through char.Parse, so it must stay a single
        /// character.
        /// </summary>
        private const string charFlg = "※";

        #endregion


        #region Value

        /// <summary>
        /// After ShowMe this holds exactly two entries, key1 then key2, and is indexed by step.
        /// </summary>
        protected List<string> keys = new List<string>();

        /// <summary>
        /// Data of the key expected next. When the lookup returns null, OnKeyDown ignores input
        /// until the lesson is finished.
        /// </summary>
        private CharKeyboardData keyDat;

        #endregion
        public override void ShowMe(LessonData ldt, KeyboardKeys kkeys, TypingBottomBar tbb, TypingBottomTips tbt, TPLanguage tpl, PageTyping pt)
        {
            base.ShowMe(ldt, kkeys, tbb, tbt, tpl, pt);

            topTips.HideMe();
            bottomTips?.HideMe();

            keys.Clear();

            keys.Add(ldt.key1);
            keys.Add(ldt.key2);

            // Looks the key up by its character, not by its id.
            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);

            UpdateMe(keyDat);

            keyboardKeys.ShowMe();
            keyboardKeys.ShowKeyFocusExFx(keyDat.id);

        }

        public override void HideMe()
        {
            keyboardKeys?.HideMe();

            bottomTips?.HideMe();

            base.HideMe();
        }

        public override void ChgLan(TPLanguage tpl)
        {
            if (!gameObject.activeInHierarchy)
                return;

            base.ChgLan(tpl);
            // Before both keys are typed, the current tip is redrawn in the new language.
            // Afterwards, the end text is rebuilt from both keys.
            if (step < keys.Count)
            {
                UpdateMe(keyDat);
            }
            else
            {
                UpdateMeEnd(SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[0]), SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[1]));
            }

        }

        public override void OnKeyDown(string kId)
        {
            if (!gameObject.activeInHierarchy)
                return;
            base.OnKeyDown(kId);

            // Once both keys are typed, only f (restart) and space (next) act, and only after
            // canSpaceNext is set. CanSpaceNextDelay is scheduled 0.5 s after completion.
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

            // A correct press moves step forward. A wrong press keeps step and the same focus key
            // and only records the miss.
            if (kId == keyDat.id)
            {
                success = true;

                // Space has its own sound index; every other correct key shares another.
                if (keyDat.id == "space")
                {
                    SystemMgr.Singleton.PlaySndFx(17);
                }
                else
                {
                    SystemMgr.Singleton.PlaySndFx(0);
                }
                SystemMgr.Singleton.AddKeyDataRight(keyDat.id);

                step++;

                // step reaches keys.Count (2) once both keys are right, which switches to the end
                // screen.
                if (step < keys.Count)
                {
                    keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
                    focusKid = keyDat.id;
                    UpdateMe(keyDat);
                }
                else
                {
                    Invoke(nameof(CanSpaceNextDelay), 0.5f);
                    UpdateMeEnd(SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[0]), SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[1]));
                }

            }
            else
            {
                focusKid = keyDat.id;
                SystemMgr.Singleton.PlaySndFx(1);
                SystemMgr.Singleton.AddKeyDataWrong(keyDat.id);
            }

            // On completion focusKid stays empty, so no following key is highlighted.
            keyboardKeys.ClickEndFx(kId, success, focusKid);
        }

        public override void OnRestart()
        {
            base.OnRestart();
            // Resetting step before the lookup brings the drill back to the first key.
            step = 0;
            keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);

            UpdateMe(keyDat);

            bottomTips.HideMe();
            keyboardKeys.ShowKeyFocusExFx(keyDat.id);

        }

        public override void OnNext()
        {
            base.OnNext();
            bottomTips.HideMe();
            pageTyping.ShowMe(lessonData, LessonType.learn, tpLanguage);
        }

        /// <summary>
        /// Puts the key's sprite in place of the marker in both texts, then updates the bottom bar.
        /// Progress is step / keys.Count, so 0 at the start and 0.5 after the first key. Restart is
        /// offered only once step &gt; 0, and next only when isNextLessonUnlock is set. With a null
        /// key the text stays unchanged, but the bar still updates.
        /// </summary>
        private void UpdateMe(CharKeyboardData keyDat)
        {
            if(keyDat!=null)
            {
                txtTips.text = SystemMgr.Singleton.jsonReader.GetStr(10, tpLanguage).Replace(charFlg, "<sprite=" + keyDat.kidx + ">");
                txtContent.text = keyDat.GetTips(tpLanguage).Replace(charFlg, "<sprite=" + keyDat.kidx + ">");
                // A key whose kidx lies strictly between 58 and 87 gets a small Ⓑ badge, and any
                // other key a Ⓛ badge. Both badges are drawn at 60% of the content font size.
                if (keyDat.kidx > 58 && keyDat.kidx < 87)
                    txtContent.text += " <color=#ef6262ff><size=" + (int)(txtContent.fontSize * 0.6f) + ">Ⓑ</size></color>";
                else
                    txtContent.text += " <color=#ef6262ff><size=" + (int)(txtContent.fontSize * 0.6f) + ">Ⓛ</size></color>";
                keyboardKeys.ShowMe();
                keyboardKeys.SetHand(keyDat.id);
            }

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
        /// String 12 is split on the marker into three parts, with the two key sprites inserted
        /// between them, so that string needs at least two markers. The bar shows full progress
        /// with restart and next both offered. Lesson 2 also shows bottom tip 14.
        /// </summary>
        private void UpdateMeEnd(CharKeyboardData keyDat1, CharKeyboardData keyDat2)
        {
            if(keyDat1 != null&& keyDat2 != null)
            {
                txtTips.text = SystemMgr.Singleton.jsonReader.GetStr(11, tpLanguage);

                string[] arrInfo = SystemMgr.Singleton.jsonReader.GetStr(12, tpLanguage).Split(char.Parse(charFlg));

                txtContent.text = arrInfo[0] + "<sprite=" + keyDat1.kidx + ">" + arrInfo[1] + "<sprite=" + keyDat2.kidx + ">" + arrInfo[2] + "\n" + SystemMgr.Singleton.jsonReader.GetStr(13, tpLanguage);
                keyboardKeys.HideMe();
            }
         
            typingBottomBar.UpdateMe(1, OnRestart, OnNext);
            if (lessonData.id == 2)
                bottomTips.ShowMe(14, tpLanguage);
        }

        private void GetContentTxt(CharKeyboardData keyDat, TPLanguage tpl)
        {
         
        }

    }
}
