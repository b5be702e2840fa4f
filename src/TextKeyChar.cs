/*
 * One character tile on the typing line. InitMe looks up the sprites and the width-to-height ratio
 * by key id, sizes and places the tile, and returns its width so the caller can place the next
 * tile. The Show*Fx methods fire Animator triggers for the focus, right, wrong and default looks.
 * GetFocusLinePos and GetFocusLineWidth supply where an underline beneath it goes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TypingPro {
	public class TextKeyChar : MonoBehaviour {
		[SerializeField]
		private RectTransform rectMe;
		[SerializeField]
		private Image imgChar;
		[SerializeField]
		private Image imgCharBg;
		[SerializeField]
		private Animator ani;
		[SerializeField, ReadOnly]
		private string keyId;

		// cHeight: 字符框面板最大高度
		// whRate: Wid / Height
		// x, y: 设置字符框面板位置
		// 返回 字符框面板的宽
		public float InitMe(string kId, float cHeight, float x, float y) {
			keyId = kId;
			TKCData tdt = SystemMgr.Singleton.GetTKCData(kId);
			// When no data exists for the id, the sprites, size and position keep their previous
			// values, and the current width is returned.
			if (tdt != null) {
				imgChar.sprite = tdt.tkChar;
				imgCharBg.sprite = tdt.tkCharBg;
				// For example, height 80 with whRate 0.5 gives a 40 by 80 tile.
				rectMe.sizeDelta = new Vector2(cHeight * tdt.whRate, cHeight);
				rectMe.position = new Vector3(x, y, 0);
			}
			return rectMe.rect.width;
		}

		public Vector3 GetPos() {
			return rectMe.position;
		}

		public Vector3 GetLocPos() {
			return rectMe.localPosition;
		}

		public Vector2 GetSize() {
			return new Vector2(rectMe.rect.width, rectMe.rect.height);
		}

		public void ShowMe() {
			gameObject.SetActive(true);
			ani.SetTrigger("Default");
		}

		public void HideMe() {
			gameObject.SetActive(false);
		}

		public void ShowFocusFx() {
			ani.SetTrigger("Focus");
		}

		public void ShowRightFx() {
			ani.SetTrigger("Right");
		}

		public void ShowWrongFx() {
			ani.SetTrigger("Wrong");
		}

		public void ShowDefaultFx() {
			ani.SetTrigger("Default");
		}

		public Vector3 GetFocusLinePos(float interval) {
			Vector3 ret = rectMe.position;
			// Rect sizes are in canvas units but position is in world space, so the offsets are
			// scaled by the canvas factor. Width 40, height 60, interval 5 and factor 2 move x
			// right by 40 and y down by 130.
			ret.x += rectMe.rect.width/2 * GKismet.Singleton.canvas.scaleFactor;
			ret.y -= (rectMe.rect.height + interval) * GKismet.Singleton.canvas.scaleFactor;
			return ret;
		}

		public float GetFocusLineWidth() {
			return rectMe.rect.width;
		}
	}
}
