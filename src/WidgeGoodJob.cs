/*
 * A congratulation popup. ShowMe fills it with localized string 20, activates it, fires its show
 * trigger and plays sound effect 12. ChgLan refreshes the text only while the popup is visible.
 */
using UnityEngine;
using TMPro;

namespace TypingPro {
	public class WidgeGoodJob : MonoBehaviour {
		[SerializeField]
		private Animator ani;
		[SerializeField]
		private TMPro.TextMeshProUGUI txtChar;

		public void ShowMe(TPLanguage tpl) {
			txtChar.text = SystemMgr.Singleton.jsonReader.GetStr(20, tpl);
			gameObject.SetActive(true);
			ani.SetTrigger("ShowMe");
			SystemMgr.Singleton.PlaySndFx(12,0);
		}

		public void HideMe() {
			if (gameObject.activeSelf) {
				ani.SetTrigger("HideMe");
				gameObject.SetActive(false);
			}
		}

		public void ChgLan(TPLanguage tpl) {
			if (gameObject.activeInHierarchy) {
				txtChar.text = SystemMgr.Singleton.jsonReader.GetStr(20, tpl);
			}
		}
	}
}
