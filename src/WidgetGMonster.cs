/*
 * Runs a word-based monster typing game. ShowMe splits the lesson's gparam on spaces into words of
 * single-character keys and totals their characters as stepCnt. It then resets GMonster with
 * OnGameLose as its losing callback and loads the first word into the character boxes. OnKeyDown
 * walks word by word with wordIdx and charInWordIdx, while step counts every character typed. A
 * correct key fires the gun and moves the box focus, and a wrong one flashes the current box.
 * After the last character, it shows the win and a scored summary, whereas a loss gives a
 * zero-star summary.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro {
	public class WidgetGMonster : WidgetBase {
		[SerializeField]
		private GMonster gMonster;
		[SerializeField]
		private TopTips topTips;
		[SerializeField]
		private WidgetSummary summary;
		[SerializeField]
		private List<CharBox> charBoxes = new List<CharBox>();
		protected List<List<string>> keys = new List<List<string>>();
		private int stepCnt;
		private CharKeyboardData keyDat;
		private float acc;
		private float dur;
		private float spd;
		private int stars;
		private int points;
		private int rightKeyCnt;
		private int totalInputeKeyCnt;
		private bool timerStart;
		private int wordIdx;
		private int charInWordIdx;
		private bool stopInput;
		private bool isGameOver;


		public override void ShowMe(LessonData ldt, KeyboardKeys kkeys, TypingBottomBar tbb, TypingBottomTips tbt, TPLanguage tpl, PageTyping pt) {
			base.ShowMe(ldt, kkeys, tbb, tbt, tpl, pt);
			StopAllCoroutines();
			isGameOver = false;
			acc = 0.0f;
			dur = 0.0f;
			spd = 0.0f;
			stars = 0;
			points = 0;
			rightKeyCnt = 0;
			totalInputeKeyCnt = 0;
			timerStart = false;
			UpdateBottomBar();
			stopInput = false;
			wordIdx = 0;
			charInWordIdx = 0;

			// Spaces only separate words and never become steps, so "ab cd" gives two words and
			// stepCnt 4.
			List<string> wordKeys = new List<string>(ldt.gparam.Split(' '));
			if (wordKeys.Count > 0) {
				keys.Clear();
				stepCnt = 0;
				for (int i = 0; i < wordKeys.Count; i ++) {
					List<string> wk = new List<string>(wordKeys[i].Select(c => c.ToString()));
					keys.Add(wk);
					stepCnt += wk.Count;
				}
				gMonster.ResetMe(keys, stepCnt, OnGameLose);
				keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[wordIdx][charInWordIdx]);
				ResetCharBox(keys[wordIdx]);
			}

			topTips.InitMe(tpl);
		}

		public override void HideMe() {
			gMonster.HideMe();
			topTips.HideMe();
			if (summary != null) {
				summary.HideMe();
			}
			timerStart = false;
			StopAllCoroutines();
			base.HideMe();
		}

		public override void OnRestart() {
			base.OnRestart();
			StopAllCoroutines();
			isGameOver = false;
			stopInput = false;

			wordIdx = 0;
			charInWordIdx = 0;

			step = 0;
			// Restart replays the same words from the first one.
			keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[wordIdx][charInWordIdx]);
			ResetCharBox(keys[wordIdx]);
			gMonster.Restart();
			UpdateBottomBar();

			acc = 0.0f;
			dur = 0.0f;
			spd = 0.0f;
			stars = 0;
			points = 0;
			rightKeyCnt = 0;
			totalInputeKeyCnt = 0;
			timerStart = false;

			topTips.ShowMe();
			topTips.UpdateAcc(acc, dur, spd);

			if (summary != null) {
				summary.HideMe();
			}
		}

		public override void OnNext() {
			base.OnNext();
			StopAllCoroutines();
			SystemMgr.Singleton.OpenLesson(lessonData.id+1);
		}

		public override void ChgLan(TPLanguage tpl) {
			base.ChgLan(tpl);
			if (summary != null) {
				summary.ChgLan(tpl);
			}
			topTips.ChgLan(tpl);
		}

		public override void OnKeyDown(string kId) {
			if (gameObject.activeInHierarchy && !stopInput) {
				base.OnKeyDown(kId);
				if (isGameOver) {
					if (canSpaceNext) {
						if (kId.Equals("f")) {
							OnRestart();
						} else if (kId.Equals("space")) {
							OnNext();
						}
					}
					return;
				}
				if (keyDat != null) {
					// Counting starts with the first correct key, which sets the total to 1. Wrong
					// keys before it are neither counted nor shown.
					if (totalInputeKeyCnt > 0) {
						totalInputeKeyCnt ++;
					}
					if (kId.Equals(keyDat.id)) {
						rightKeyCnt ++;
						charInWordIdx ++;
						if (keyDat.id == "space") {
							SystemMgr.Singleton.PlaySndFx(17, 0);
						} else {
							SystemMgr.Singleton.PlaySndFx(0, 0.0f);
						}
						gMonster.GunFire();
						if (step == 0) {
							TimerStart();
							totalInputeKeyCnt = 1;
						}
						step ++;
						// Still inside the word, so focus moves to the next box.
						if (charInWordIdx < keys[wordIdx].Count) {
							FocusCharBox(charInWordIdx);
							keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[wordIdx][charInWordIdx]);
							UpdateBottomBar();
						} else {
							wordIdx ++;
							charInWordIdx = 0;
							// When a word is finished, the next word is loaded into the boxes.
							// Once every character is typed, the game ends, and wordIdx, now past
							// the last word, is not read again.
							if (step < stepCnt) {
								ResetCharBox(keys[wordIdx]);
								keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[wordIdx][charInWordIdx]);
								UpdateBottomBar();
							} else {
								// 游戏结束了
								Invoke("CanSpaceNextDelay", 0.5f);
								gMonster.OnGameWin();
								ShowSummary();
								UpdateBottomBarEnd();
								timerStart = false;
								isGameOver = true;
							}
						}
					} else {
						if (step > 0) {
							WrongCharBox(charInWordIdx);
							SystemMgr.Singleton.PlaySndFx(1, 0.0f);
						}
					}
					// Accuracy is refreshed after every key as correct keys over counted keys.
					acc = (float)rightKeyCnt / (float)totalInputeKeyCnt;
				}
			}
		}

		private void UpdateBottomBar() {
			System.Action restartAct = null;
			if (step > 0) {
				restartAct = OnRestart;
			}
			System.Action nextAct = null;
			if (isNextLessonUnlock) {
				nextAct = OnNext;
			}
			// Progress counts characters, so 6 of 12 gives 0.5.
			float percentage = stepCnt > 0 ? ((float)step)/((float)stepCnt) : 0;
			typingBottomBar.UpdateMe(percentage, restartAct, nextAct);
		}

		private void UpdateBottomBarEnd() {
			System.Action nextAct = null;
			if (SystemMgr.Singleton.tryUnlockNextLesson()) {
				isNextLessonUnlock = true;
				nextAct = OnNext;
				SystemMgr.Singleton.SaveUserData();
			}
			typingBottomBar.UpdateMe(1, OnRestart, nextAct);
		}

		private void OnGameLose() {
			timerStart = false;
			Invoke("CanSpaceNextDelay", 0.5f);
			// Zeroed accuracy and speed make ShowSummary give zero stars, so nothing is stored.
			acc = 0.0f;
			spd = 0.0f;
			ShowSummary();
			isGameOver = true;
		}

		private void ResetCharBox(List<string> word) {
			// Boxes up to the word's length are reset with the first one focused, and the rest are
			// hidden. Characters beyond the last box get no box.
			for (int i = 0; i < charBoxes.Count; i ++) {
				if (i < word.Count) {
					charBoxes[i].ResetMe(word[i], i==0);
				} else {
					charBoxes[i].HideMe();
				}
			}
		}

		private void FocusCharBox(int charIdx) {
			for (int i = 0; i < charBoxes.Count; i ++) {
				if (charBoxes[i].gameObject.activeSelf) {
					// Only visible boxes change: the box before the new index loses focus, the new
					// one gains it, and the others return to default.
					if (i == charIdx-1) {
						charBoxes[i].LostFocusMe();
					} else if (i == charIdx) {
						charBoxes[i].FocusMe();
					} else {
						charBoxes[i].SetDefault();
					}
				}
			}
		}

		private void WrongCharBox(int charIdx) {
			// Characters beyond the available boxes show no wrong effect.
			if (charIdx >= charBoxes.Count) {
				return;
			}
			if (charBoxes[charIdx].gameObject.activeSelf) {
				charBoxes[charIdx].WrongFx();
			}
		}

		private void ShowSummary() {
			// 星星计算规则
			stars = 0;
			points = 0;
			int module = SystemMgr.Singleton.moduleId;
			int lesson = lessonData.id;
			bool getperfect = false;
			// Speed over 20, 10 or 3 gives 3, 2 or 1 stars, and accuracy adds up to 3 but clears
			// everything at or below 0.8. For example, speed 25 and accuracy 0.85 give 4 stars and
			// 600 points.
			if (spd > 20) {
				stars += 3;
			} else if (spd > 10) {
				stars += 2;
			} else if (spd > 3) {
				stars += 1;
			}
			if (acc == 1.0f) {
				stars += 3;
			} else if (acc > 0.9f) {
				stars += 2;
			} else if (acc > 0.8f) {
				stars += 1;
			} else {
				stars = 0;
			}
			if (stars > 0) {
				switch (stars) {
				// A full 6 records a perfect and is shown as 5 stars with 1000 points.
				case 6:
					getperfect = SystemMgr.Singleton.userData.setPerfect(module, lesson);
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
				default:
					break;
				}
				// Stars and points are stored only when at least one star was earned.
				SystemMgr.Singleton.userData.setStars(module, lesson, stars);
				SystemMgr.Singleton.userData.setPoints(module, lesson, points);
			}
			topTips.HideMe();
				StartCoroutine(DoShowSummary(2, getperfect));
		}

		/// <summary>
		/// Waits 2 seconds of frame time before showing the summary.
		/// </summary>
		private IEnumerator DoShowSummary(float time, bool showper) {
			float dt = 0;
			while (dt < time) {
				dt += Time.deltaTime;
				yield return null;
			}
			summary.ShowMe(acc, dur, spd, spd, stars, points, showper, tpLanguage, true);
		}

		void Update() {
			// The timer and speed stop once all characters are typed or the flag is cleared.
			if (step < stepCnt && timerStart) {
				dur += Time.deltaTime;
				// For example, 30 correct keys after 60 seconds give 30/5*60/60 = 6 words per
				// minute.
				spd = (((float)rightKeyCnt) / 5) * 60 / dur;
				topTips.UpdateAcc(acc, dur, spd);
			}
		}

		void TimerStart() {
			timerStart = true;
		}
	}
}
