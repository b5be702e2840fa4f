/*
 * Bottom bar that shows a progress fill and shows the restart and next buttons only when a
 * callback is supplied for them. Each button handler plays a click sound, then runs the callback
 * stored by the last UpdateMe call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
	public class TypingBottomBar : MonoBehaviour
	{
		[SerializeField] private GameObject btnRestart = null;
		[SerializeField] private GameObject btnNext = null;
		[SerializeField] private Image imgProgress = null;

		private Action actRestart;
		private Action actNext;

		public void UpdateMe(float progress, Action restart, Action next)
		{
			actRestart = restart;
			actNext = next;

			btnRestart.SetActive(actRestart != null);
			btnNext.SetActive(actNext != null);

			// Unity clamps fillAmount to the range 0 to 1.
			imgProgress.fillAmount = progress;
		}

		public void onRestart()
		{
			SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);
			if (actRestart != null)
				actRestart();
		}

		public void onNext()
		{
			SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);
			if (actNext != null)
				actNext();
		}
	}
}
