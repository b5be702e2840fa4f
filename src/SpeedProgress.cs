/*
 * Animates a words-per-minute gauge over two seconds, with the fill scaled against a 30 wpm
 * ceiling. ResetMe clears the fills and end-line marker, refreshes the labels, activates the
 * object and restarts DoUpdateMe, while HideMe stops the coroutine and deactivates. The number
 * counts up to the raw speed even when the fill stops at the ceiling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class SpeedProgress : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private RectTransform rectTips;
        [SerializeField]
        private RectTransform rectEndLine;
        [SerializeField]
        private Text textVal;
        [SerializeField]
        private Text textTitle;
        [SerializeField]
        private Text textMinTips;
        [SerializeField]
        private Text textWPM;

        [SerializeField]
        private Image imgRingProgress;
        [SerializeField]
        private Image imgRingMarkProgress;
        [SerializeField]
        private Image imgUpperProgress;

        private float progress;
        private TPLanguage tpLan;

        /// <summary>
        /// The speed that fills the ring completely; for example, 15 wpm fills it halfway.
        /// </summary>
        private const float maxSpd = 30f;

        public void ResetMe(float spd, float sz, float yoffset, TPLanguage tpl)
        {
            progress = 0f;
            imgRingProgress.fillAmount = progress;
            imgRingMarkProgress.fillAmount = progress;
            imgUpperProgress.fillAmount = progress;
            rectEndLine.rotation = Quaternion.identity;

            ChgLan(tpl);

            textVal.text = "0";

            gameObject.SetActive(true);

            // Cancels a count-up still running from an earlier ResetMe.
            StopAllCoroutines();
            StartCoroutine(DoUpdateMe(spd, 2f));
        }

        public void ChgLan(TPLanguage tpl)
        {
            tpLan = tpl;
            textTitle.text = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.speed, tpl);
            // The 3 wpm in this tip is 0.1 of maxSpd, the same point where the end-line marker
            // starts turning.
            textMinTips.text = "3 wpm\n" + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.speed_min_tips, tpl);
            textWPM.text = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.wpm, tpl);
        }

        private IEnumerator DoUpdateMe(float spd, float time)
        {
            float dt = 0;
            // Only the fill is clamped. For example, spd 45 becomes 30 here, so the ring is full
            // while the label still reaches 45.
            float spdt = (spd > maxSpd) ? maxSpd : spd;

            while (dt < time)
            {
                progress = Mathf.Lerp(0, spdt, dt / time) / maxSpd;
                imgRingProgress.fillAmount = progress;
                imgRingMarkProgress.fillAmount = progress;
                imgUpperProgress.fillAmount = progress;

                // The label interpolates the unclamped speed and truncates it, so 12.7 shows as
                // 12.
                textVal.text = ((int)Mathf.Lerp(0, spd, dt / time)).ToString();

                if (progress > 0.1f)
                {
                    // The rotation is positive here; for example, progress 0.5 gives (0.5 - 0.1) ×
                    // 360 = 144 degrees.
                    rectEndLine.localRotation = Quaternion.Euler(0f, 0f, (progress - 0.1f) * 360f);
                }

                dt += Time.deltaTime;
                yield return null;
            }

            // The loop ends before the ratio reaches 1, so the final values are set exactly here.
            progress = (spdt / maxSpd);
            imgRingProgress.fillAmount = progress;
            imgRingMarkProgress.fillAmount = progress;
            imgUpperProgress.fillAmount = progress;
            textVal.text = ((int)spd).ToString();

            if (progress > 0.1f)
            {
                rectEndLine.localRotation = Quaternion.Euler(0f, 0f, (progress-0.1f) * 360f);
            }
        }

        public void HideMe()
        {
            StopAllCoroutines();
            this.gameObject.SetActive(false);
        }
    }
}
