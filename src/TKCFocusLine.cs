/*
 * Draws a focus underline. SetPos places it at once. MoveTo and MoveToLocal slide it with two
 * 0.3-second easeOutQuart iTween tweens that run together: one moves the object, and the other
 * interpolates its size from the current width to the target width while keeping the current
 * height.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro {
	public class TKCFocusLine : MonoBehaviour {
		[SerializeField]
		private Image imgMe;
		[SerializeField]
		private RectTransform rectMe;

		public void SetPos(Vector3 pos, float width) {
			// Stops running tweens first, so an unfinished slide cannot pull the line away from
			// the position set here.
			iTween.Stop();
			gameObject.SetActive(true);
			rectMe.position = pos;
			rectMe.sizeDelta = new Vector2(width, rectMe.rect.height);
		}

		public void MoveTo(Vector3 pos, float width) {
			MoveToImpl(pos, width, false);
		}

		public void MoveToLocal(Vector3 localPos, float width) {
			MoveToImpl(localPos, width, true);
		}

		private void MoveToImpl(Vector3 pos, float width, bool isLocal) {
			// Stops earlier tweens before starting new ones, so each call begins from wherever the
			// line currently is.
			iTween.Stop();
			Hashtable args = new Hashtable();
			args.Add("position", pos);
			args.Add("islocal", isLocal);
			args.Add("time", 0.3f);
			args.Add("easetype", iTween.EaseType.easeOutQuart);
			args.Add("oncomplete", "onShowPanelEnd");
			args.Add("oncompletetarget", this.gameObject);
			iTween.MoveTo(this.gameObject, args);

			float h = rectMe.rect.height;
			Hashtable va = new Hashtable();
			va.Add("from", new Vector2(rectMe.rect.width, h));
			va.Add("to", new Vector2(width, h));
			va.Add("time", 0.3f);
			va.Add("easetype", iTween.EaseType.easeOutQuart);
			// iTween sends this method name each frame with the interpolated Vector2, so this
			// object must carry the receiving component.
			va.Add("onupdate", "onWidthChgUpdate");
			va.Add("onupdatetarget", this.gameObject);
			iTween.ValueTo(this.gameObject, va);
		}

		public void onShowPanelEnd() {
		}

		public void onWidthChgUpdate(Vector2 val) {
			rectMe.sizeDelta = val;
		}

		public void HideMe() {
			gameObject.SetActive(false);
		}
	}
}
