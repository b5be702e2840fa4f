/*
 * Marks a span of typed characters and measures speed over it. InitMe sets the position, the
 * width, the first and last step indices, and clears the counters. Every key press is then fed to
 * KeyInput. Timing starts on the first step of the span and is evaluated on the last, which either
 * hides the marker or shows a words-per-minute tip.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TypingPro {
	public class TKCWordRange : MonoBehaviour {
		[SerializeField]
		private RectTransform rectMe;
		[SerializeField]
		private RectTransform rectTips;
		[SerializeField]
		private Text txtTips;
		[SerializeField]
		private Animator ani;
		[SerializeField, ReadOnly]
		private int startStep;
		[SerializeField, ReadOnly]
		private int endStep;

		private int rightCnt;
		private float startTime;
		private float endTime;
		private int wrongCnt;
		public int wpm;

		private TPLanguage tpLanguage;

		public void InitMe(Vector3 pos, float width, int start, int end, TPLanguage tpl) {
			rectMe.position = pos;
			rectMe.sizeDelta = new Vector2(width, rectMe.rect.height);
			startStep = start;
			endStep = end;
			rightCnt = 0;
			wrongCnt = 0;
			wpm = 0;
			tpLanguage = tpl;
		}
		
		public void KeyInput(int step, bool isright) {
			// Every reported key is counted, whatever its step.
			if (isright) {
				rightCnt++;
			} else {
				wrongCnt++;
			}
			if (step == startStep) {
				startTime = Time.realtimeSinceStartup;
			} else if (step == endStep) {
				endTime = Time.realtimeSinceStartup;
				// Five correct keys count as one word, so 20 correct keys over 30 seconds give
				// 20/5/0.5 = 8 words per minute.
				float time = endTime - startTime;
				float time_min = time/60;
				float totalCnt = endStep - startStep + 1;
				float wpm = rightCnt/5f/time_min;
				float rightRate = rightCnt / totalCnt; 
				this.wpm = (int)wpm;
				// The marker hides when fewer than about two thirds of the span's characters were
				// right or speed is under 3. Otherwise the truncated speed is shown with the
				// localized wpm label.
				if ((rightRate < 0.666f) || (wpm < 3)) {
					ani.SetTrigger("HideMe");
				} else {
					txtTips.text = this.wpm.ToString() + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.wpm, tpLanguage);
					ani.SetTrigger("ShowTips");
				}
			}
		}

		public void ChgLan(TPLanguage tpl) {
			// While inactive, the language is not stored, and the text keeps its old label.
			if (gameObject.activeInHierarchy) {
				tpLanguage = tpl;
				txtTips.text = wpm.ToString() + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.wpm, tpl);
			}
		}

		public void DelMe() {
			GameObject.Destroy(gameObject);
		}
	}
}
