/*
 * Base for the lesson game widgets. ShowMe stores the page, lesson, keyboard, bottom bar, tips and
 * language for subclasses, resets step to 0, reads the unlock state and activates the object. The
 * key, restart and next hooks do nothing here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro {
	public class WidgetBase : MonoBehaviour {
		protected PageTyping pageTyping;
		protected LessonData lessonData;
		protected KeyboardKeys keyboardKeys;
		protected TypingBottomBar typingBottomBar;
		protected TPLanguage tpLanguage;
		protected int step;
		protected bool isNextLessonUnlock;
		protected TypingBottomTips bottomTips;
		protected bool canSpaceNext;

		public virtual void ShowMe(LessonData ldt, KeyboardKeys kkeys, TypingBottomBar tbb, TypingBottomTips tbt, TPLanguage tpl, PageTyping pt) {
			// Subclasses ignore post-game keys until CanSpaceNextDelay sets this to true, which
			// they schedule with Invoke by method name.
			canSpaceNext = false;
			pageTyping = pt;
			lessonData = ldt;
			keyboardKeys = kkeys;
			typingBottomBar = tbb;
			bottomTips = tbt;
			tpLanguage = tpl;
			step = 0;
			isNextLessonUnlock = SystemMgr.Singleton.isNextLessonUnlock();
			gameObject.SetActive(true);
		}

		public virtual void HideMe() {
			gameObject.SetActive(false);
		}

		public virtual void ChgLan(TPLanguage tpl) {
			tpLanguage = tpl;
		}

		public virtual void OnKeyDown(string kId) {
			
		}

		public virtual void OnRestart() {
			
		}

		public virtual void OnNext() {

		}

		protected void CanSpaceNextDelay() {
			canSpaceNext = true;
		}
	}
}
