/*
 * Shows one status line of accuracy, elapsed time and speed. InitMe loads the four localized
 * labels, zeroes the numbers and shows the line. UpdateAcc stores new values and ChgLan swaps the
 * labels, and both rebuild the text through UpdateMe.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro {
	public class TopTips : MonoBehaviour {
		[SerializeField]
		private Text txtTips;

		private int acc;
		private string dur;
		private int spd;

		string accstr;
		string durstr;
		string spdstr;
		string wpmstr;

		public void InitMe(TPLanguage tpl) {
			accstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.accuracy, tpl);
			durstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.total_time, tpl);
			spdstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.speed, tpl);
			wpmstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.wpm, tpl);
			UpdateAcc(0.0f, 0, 0);
			gameObject.SetActive(true);
		}

		public void HideMe() {
			gameObject.SetActive(false);
		}

		public void ShowMe() {
			gameObject.SetActive(true);
		}

		public void UpdateAcc(float accuracy, float duration, float speed) {
			// Accuracy arrives as a 0 to 1 fraction and is truncated to a whole percent, so 0.957
			// shows as 95.
			acc = (int)(accuracy*100);
			dur = GKismet.GetTimeStr(duration);
			spd = (int)speed;
			UpdateMe();
		}

		public void ChgLan(TPLanguage tpl) {
			// While inactive, the labels keep the old language until the next InitMe.
			if (gameObject.activeInHierarchy) {
				accstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.accuracy, tpl);
				durstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.total_time, tpl);
				spdstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.speed, tpl);
				wpmstr = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.wpm, tpl);
				UpdateMe();
			}
		}

		private void UpdateMe() {
			// The speed number is followed directly by the wpm label, with no separator.
			txtTips.text = accstr + ":" + acc.ToString() + "% " + durstr + ":" + dur + " " + spdstr + ":" + spd.ToString() + wpmstr;
		}
	}
}
