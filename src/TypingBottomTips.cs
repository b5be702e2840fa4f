/*
 * Slides a tips panel up from below the screen and snaps it back when hidden. ShowMe builds the
 * text from two localized strings, replaces the ※ marker with sprite tags, and moves the panel up
 * with an iTween tween. isShowed becomes true only when the tween's completion callback runs.
 * ChgLan rebuilds the same text from the stored index.
 */
using System.Collections;
using TMPro;
using UnityEngine;

namespace TypingPro
{
	public class TypingBottomTips : MonoBehaviour
	{
		[SerializeField] private RectTransform rectMe = null;
		[SerializeField] private TextMeshProUGUI txtTips = null;

		private Vector3 srcPos = Vector3.zero;
		private Vector3 shwPos = Vector3.zero;
		private int spaceTextIdx = 14;

		public bool isShowed;

		private void Start()
		{
			// Only y differs between the hidden and shown positions, and it is scaled by the
			// canvas scale factor: with a factor of 2, the hidden panel sits 400 units below the
			// bottom.
			srcPos = new Vector3(Screen.width / 2f + 50, -200 * GKismet.Singleton.canvas.scaleFactor, 0);
			rectMe.position = srcPos;

			shwPos = new Vector3(Screen.width / 2f + 50, 200 * GKismet.Singleton.canvas.scaleFactor, 0);
			isShowed = false;
		}

		public void ShowMe(int spacetextidx, TPLanguage tpl)
		{
			this.spaceTextIdx = spacetextidx;
			txtTips.text = SystemMgr.Singleton.jsonReader.GetStr(spacetextidx, tpl).Replace("※", "<sprite=56>") + "\n" +
						   SystemMgr.Singleton.jsonReader.GetStr(16, tpl).Replace("※", "<sprite=32>");

			var hash = new Hashtable();
			hash.Add("position", shwPos);
			hash.Add("time", 0.4f);
			hash.Add("easetype", iTween.EaseType.easeOutQuart);
			hash.Add("oncomplete", "onShowPanelEnd");
			hash.Add("oncompletetarget", gameObject);
			iTween.MoveTo(gameObject, hash);
		}

		private void onShowPanelEnd()
		{
			isShowed = true;
		}

		public void HideMe()
		{
			// Stopping the tween first keeps a pending completion callback from setting isShowed
			// back to true after the panel is hidden.
			iTween.Stop(gameObject);
			rectMe.position = srcPos;
			isShowed = false;
		}

		public void ChgLan(TPLanguage tpl)
		{
			if (gameObject.activeInHierarchy)
			{
				txtTips.text = SystemMgr.Singleton.jsonReader.GetStr(spaceTextIdx, tpl).Replace("※", "<sprite=56>") + "\n" +
							   SystemMgr.Singleton.jsonReader.GetStr(16, tpl).Replace("※", "<sprite=32>");
			}
		}
	}
}
