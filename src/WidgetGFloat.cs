/*
 * Runs a floating-character typing game. ShowMe draws a random sequence of stepCnt characters from
 * the lesson's gparam, hands it to GFloat, and resets the counters, the lives and the status line.
 * OnKeyDown compares each key with the expected key for the current step: a match advances GFloat,
 * and a miss is reported to GFloat, whose callback can cost a life. A sink reported by GFloat also
 * costs a life, and the game resumes from the previous step or ends when no lives remain.
 * Finishing or losing scores stars and points and shows the summary after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro {
	public class WidgetGFloat : WidgetBase {
		[SerializeField]
		private GFloat gFloat;
		[SerializeField]
		private GLifeCount lifeCount;
		[SerializeField]
		private TopTips topTips;
		[SerializeField]
		private WidgetSummary summary;
		protected List<string> keys = new List<string>();
		[SerializeField]
		private int stepCnt = 50;
		private CharKeyboardData keyDat;
		private bool stopInput;
		[SerializeField]
		private int lifeMax = 3;
		private int playerLife;
		private float acc;
		private float dur;
		private float spd;
		private int stars;
		private int points;
		private int rightKeyCnt;
		private int totalInputeKeyCnt;
		private bool timerStart;
		private int wrongCnt;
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
			wrongCnt = 0;
			stopInput = false;

			playerLife = lifeMax;
			UpdateLifeCnt();

			UpdateBottomBar();

			// Each character of gparam becomes one key id, and the sequence is rebuilt only when
			// there is at least one.
			List<string> charKeys = new List<string>(ldt.gparam.Select(c => c.ToString()));
			if (charKeys.Count > 0) {
				keys.Clear();
				for (int i = 0; i < stepCnt; i ++) {
					// Random.Range with int bounds excludes the maximum, so every index of
					// charKeys can be drawn.
					keys.Add(charKeys[UnityEngine.Random.Range(0, charKeys.Count)]);
				}
				gFloat.ResetMe(keys, OnSinkEnd);
				keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
			}
			topTips.InitMe(tpl);
		}

		public override void HideMe() {
			gFloat.HideMe();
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
			step = 0;
			// Replays the same random sequence, since only ShowMe draws a new one.
			keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
			gFloat.Restart();
			UpdateBottomBar();
			wrongCnt = 0;

			playerLife = lifeMax;
			UpdateLifeCnt();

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

		public override void OnKeyDown(string kId) {
			if (gameObject.activeInHierarchy && !stopInput) {
				base.OnKeyDown(kId);
				if (isGameOver) {
					// After the game ends, only "f" (restart) and "space" (next lesson) act, and
					// only once the 0.5-second delay has set canSpaceNext.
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
					// Counting starts with the first correct key, which sets the total to 1, and
					// every later key adds one. For example, correct, wrong, correct gives 2 right
					// out of 3.
					if (totalInputeKeyCnt > 0) {
						totalInputeKeyCnt ++;
					}
					if (kId.Equals(keyDat.id)) {
						wrongCnt = 0;
						gFloat.OnStepIn(step);
						if (step == 0) {
							TimerResume();
							totalInputeKeyCnt = 1;
						}
						rightKeyCnt ++;
						if (keyDat.id == "space") {
							SystemMgr.Singleton.PlaySndFx(17, 0);
						} else {
							SystemMgr.Singleton.PlaySndFx(0, 0.0f);
						}
						step ++;
						if (step < keys.Count) {
							keyDat = SystemMgr.Singleton.jsonReader.GetKKeyDataByKeyChar(keys[step]);
							gFloat.OnLookAtNextStep(step);
							gFloat.CameraFocusMoveTo(step);
							UpdateBottomBar();
						} else {
							// 游戏结束了
							TimerPause();
							Invoke("CanSpaceNextDelay", 0.5f);
							ShowSummary();
							UpdateBottomBarEnd();
							timerStart = false;
							isGameOver = true;
						}
					} else {
						// Wrong keys before the first correct one are ignored.
						if (step > 0) {
							SystemMgr.Singleton.PlaySndFx(1, 0.0f);
							// GFloat returns a wrong count and later runs this callback, which
							// takes a life and unlocks input, then either ends the game or resumes
							// from the previous step.
							wrongCnt = gFloat.OnStepWrong(step,
								() => {
									playerLife --;
									UpdateLifeCnt();
									stopInput = false;

									if (playerLife == 0) {
										OnGameLose();
									} else {
										gFloat.RestartFromStep(step-1);
										TimerResume();
									}
								}
							);
							// At a count of 3, the timer and input freeze until that callback
							// runs.
							if (wrongCnt == 3) {
								TimerPause();
								stopInput = true;
							}
						}
					}

					// acc
					if (totalInputeKeyCnt > 0) {
						acc = (float)rightKeyCnt / (float)totalInputeKeyCnt;
					}
				}
			}
		}

		public override void ChgLan(TPLanguage tpl) {
			base.ChgLan(tpl);
			if (summary != null) {
				summary.ChgLan(tpl);
			}
			topTips.ChgLan(tpl);
		}
		private void OnGameLose() {
			isGameOver = true;
			// Zeroing accuracy and speed makes ShowSummary give zero stars, so nothing is stored.
			acc = 0.0f;
			spd = 0.0f;
			ShowSummary();
			Invoke("CanSpaceNextDelay", 0.5f);
		}

		private void OnSinkEnd() {
			// When three misses have already frozen the game, the wrong-key callback handles the
			// life loss, so this sink is skipped.
			if (wrongCnt == 3) {
				return;
			}
			playerLife --;
			UpdateLifeCnt();
			stopInput = true;
			TimerPause();
			StartCoroutine(DoResumeGame(1.0f));
		}

		/// <summary>
		/// Waits one second of frame time, then loses if no lives remain, or otherwise restarts
		/// GFloat from the step before the current one.
		/// </summary>
		private IEnumerator DoResumeGame(float time) {
			float dt = 0;
			while (dt < time) {
				dt += Time.deltaTime;
				yield return null;
			}
			stopInput = false;
			if (playerLife == 0) {
				OnGameLose();
			} else {
				gFloat.RestartFromStep(step-1);
				TimerResume();
			}
		}

		private void UpdateLifeCnt() {
			lifeCount.UpdateLifeCnt(playerLife);
		}

		private void UpdateBottomBar() {
			// Restart is offered only after the first correct key, and next only when the next
			// lesson is unlocked. Progress is step over sequence length, so 10 of 50 gives 0.2.
			System.Action restartAct = null;
			if (step > 0) {
				restartAct = OnRestart;
			}
			System.Action nextAct = null;
			if (isNextLessonUnlock) {
				nextAct = OnNext;
			}
			float percentage = keys.Count > 0 ? ((float)step)/((float)keys.Count) : 0;
			typingBottomBar.UpdateMe(percentage, restartAct, nextAct);
		}

		private void UpdateBottomBarEnd() {
			System.Action nextAct = null;
			// User data is saved only when this call unlocks the next lesson. Restart is always
			// offered at full progress.
			if (SystemMgr.Singleton.tryUnlockNextLesson()) {
				isNextLessonUnlock = true;
				nextAct = OnNext;
				SystemMgr.Singleton.SaveUserData();
			}
			typingBottomBar.UpdateMe(1, OnRestart, nextAct);
		}

		private void ShowSummary() {
			// 星星计算规则
			stars = 0;
			points = 0;
			int module = SystemMgr.Singleton.moduleId;
			int lesson = lessonData.id;
			bool getperfect = false;
			// Speed gives up to 3 stars (over 20, 10 or 3), and accuracy up to 3 more (exactly 1,
			// over 0.9, over 0.8). Accuracy at or below 0.8 clears all stars. For example, speed
			// 15 and accuracy 0.95 give 2 + 2 = 4 stars and 600 points.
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
		/// Waits 2 seconds of frame time before showing the summary with the perfect flag.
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
			if (step < keys.Count && timerStart) {
				dur += Time.deltaTime;
				// Five correct keys count as a word per minute, so 25 correct keys after 30
				// seconds give 25/5*60/30 = 10.
				spd = (((float)rightKeyCnt) / 5) * 60 / dur;
				topTips.UpdateAcc(acc, dur, spd);
			}
		}

		void TimerPause() {
			timerStart = false;
		}

		void TimerResume() {
			timerStart = true;
		}
	}
}
