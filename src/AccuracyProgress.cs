/*
 * Animates an accuracy gauge from zero up to a given fraction over two seconds, driving three fill
 * images, a percentage label and a rotating end-line marker. ResetMe clears the visuals, refreshes
 * the localized labels through ChgLan, activates the object and restarts the DoUpdateMe coroutine,
 * while HideMe stops that coroutine and deactivates. The 80% mark appears both in the tip text and
 * as the point where the marker starts turning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class AccuracyProgress : MonoBehaviour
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
        private Image imgRingProgress;
        [SerializeField]
        private Image imgRingMarkProgress;
        [SerializeField]
        private Image imgUpperProgress;

        private float progress;
        private TPLanguage tpLan;

        //*** public methods.
        public void ResetMe(float acc, float sz, float yoffset, TPLanguage tpl)
        {
            progress = 0f;
            imgRingProgress.fillAmount = progress;
            imgRingMarkProgress.fillAmount = progress;
            imgUpperProgress.fillAmount = progress;
            rectEndLine.rotation = Quaternion.identity;

            ChgLan(tpl);

            textVal.text = ((int)(progress*100f)).ToString() + "%";

            // Unity cannot start a coroutine on an inactive object, so the object is activated
            // before StartCoroutine.
            gameObject.SetActive(true);

            // Cancels any animation still running from an earlier ResetMe so two coroutines never
            // write the same fills.
            StopAllCoroutines();
            StartCoroutine(DoUpdateMe(acc, 2f));
        }

        public void ChgLan(TPLanguage tpl)
        {
            tpLan = tpl;
            textTitle.text = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.accuracy, tpl);
            textMinTips.text = "80%\n" + SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.accuracy_min_tips, tpl);
        }

        /// <summary>
        /// Each frame sets progress to Lerp(0, acc, dt/time). The loop ends once dt reaches time,
        /// when the last frame's ratio is still below 1, so the code after the loop snaps every
        /// visual to exactly acc.
        /// </summary>
        private IEnumerator DoUpdateMe(float acc, float time)
        {
            float dt = 0;

            while (dt < time)
            {
                progress = Mathf.Lerp(0, acc, dt / time);
                imgRingProgress.fillAmount = progress;
                imgRingMarkProgress.fillAmount = progress;
                imgUpperProgress.fillAmount = progress;

                // The cast truncates, so 0.956 shows as 95%.
                textVal.text = ((int)(progress * 100f)).ToString() + "%";

                // The marker turns only above 0.8, by the excess times 360 degrees, negated; for
                // example progress 0.95 gives -(0.15 × 360) = -54 degrees.
                if (progress > 0.8f)
                {
                    rectEndLine.localRotation = Quaternion.Euler(0f, 0f, -(progress - 0.8f) * 360f);
                }

                dt += Time.deltaTime;
                yield return null;
            }

            progress = acc;
            imgRingProgress.fillAmount = progress;
            imgRingMarkProgress.fillAmount = progress;
            imgUpperProgress.fillAmount = progress;
            textVal.text = ((int)(progress * 100f)).ToString() + "%";

            if (progress > 0.8f)
            {
                rectEndLine.localRotation = Quaternion.Euler(0f, 0f, -(progress - 0.8f) * 360f);
            }
        }

        public void HideMe()
        {
            StopAllCoroutines();
            this.gameObject.SetActive(false);
        }
    }
}
