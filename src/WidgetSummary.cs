/*
 * Result panel. ShowMe activates the object, stores the figures and lays out the accuracy, speed,
 * stars, duration and points widgets using sizes taken from the screen. It then picks a background
 * colour and either plays the perfect animation and badge or hides them. ChgLan passes a language
 * change to the four text widgets only while the panel is active. HideMe triggers the hide
 * animation and then deactivates the panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
	public class WidgetSummary : MonoBehaviour
	{
		// assign in unity
		[SerializeField] private AccuracyProgress accProgress = null;
		[SerializeField] private SpeedProgress spdProgress = null;
		[SerializeField] private SumStars sumStars = null;
		[SerializeField] private SumDuration sumDur = null;
		[SerializeField] private SumPoints sumPts = null;
		[SerializeField] private Image imgBg = null;
		[SerializeField] private Color bgDefault;
		[SerializeField] private Color bgGame;
		[SerializeField] private Animator aniPerfect = null;
		[SerializeField] private SumBadge sumBadge = null;

		private float acc;
		private float dur;
		private float spd;
		private float bestspd;
		private int sts;
		private int pts;
		private bool showP;

		public void ShowMe(float accuracy, float duration, float speed, float bestspeed, int stars, int points,
			bool showPerfect, TPLanguage tpl, bool isGame = false)
		{
			acc = accuracy;
			dur = duration;
			spd = speed;
			bestspd = bestspeed;
			sts = stars;
			pts = points;
			showP = showPerfect;

			gameObject.SetActive(true);

			// w is a quarter of the screen width and h is half its height. On a 1920x1080 screen,
			// w is 480 and h is 540, so the stars are placed at 1020.
			var w = Screen.width / 4f;
			var h = Screen.height / 2f;
			accProgress.ResetMe(acc, w, h, tpl);
			spdProgress.ResetMe(spd, w, h, tpl);
			sumStars.ShowStars(h + w, sts);
			sumDur.SetVal(Screen.height / 2f + w, dur, tpl);
			sumPts.SetVal(Screen.height / 2f, pts, tpl);

			imgBg.color = isGame ? bgGame : bgDefault;

			SystemMgr.Singleton.PlaySndFx(10);
			if (showP)
			{
				SystemMgr.Singleton.PlaySndFx(11);
				aniPerfect.SetTrigger("ShowMe");
				sumBadge.ShowMe(h + w + 100);
			}
			else
			{
				aniPerfect.SetTrigger("HideMe");
				sumBadge.HideMe();
			}
		}

		public void ChgLan(TPLanguage tpl)
		{
			if (gameObject.activeInHierarchy)
			{
				accProgress.ChgLan(tpl);
				spdProgress.ChgLan(tpl);
				sumDur.ChgLan(tpl);
				sumPts.ChgLan(tpl);
			}
		}

		public void HideMe()
		{
			// The hide trigger is sent only while the object itself is active.
			if (gameObject.activeSelf)
				aniPerfect.SetTrigger("HideMe");

			sumBadge.HideMe();
			accProgress.HideMe();
			spdProgress.HideMe();
			gameObject.SetActive(false);
		}
	}
}
