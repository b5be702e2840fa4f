/*
 * Building blocks of a results summary: a star row revealed one star at a time, a duration
 * readout, a points readout and an animated badge. SumStars hides all its stars, then a coroutine
 * reveals val stars at half-second steps with a sound for each. SumDuration and SumPoints store
 * their value and show it as text, and SumBadge moves to a given y and plays an animator trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro
{
    public class SumStars : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private List<SumStar> sumStars = new List<SumStar>();

        //*** public methods.
        public void ShowStars(float ypos, int val)
        {
            // Stops any reveal already in progress before hiding the stars, so two sequences never
            // mix.
            StopAllCoroutines();

            sumStars.ForEach(item => {
                item.ShowStar(false);
            });

            StartCoroutine(DoShowStars(val, 0.5f));
        }

        //*** private methods.
        private IEnumerator DoShowStars(int val, float interval)
        {
            // dt starts at the interval, so the first star appears on the first frame; with val 3,
            // stars appear at about 0, 0.5 and 1.0 seconds.
            float dt = interval;
            int idx = 0;
            while(idx < val)
            {
                if(dt < interval)
                {
                    dt += Time.deltaTime;
                }
                else
                {
                    // Each star plays the SfxId that is idx steps after miss_star_1. val must not
                    // exceed the number of stars in sumStars.
                    SystemMgr.Singleton.PlaySndFx((int)SfxId.miss_star_1 + idx, 0);
                    sumStars[idx].ShowStar(true);
                    dt = 0f;
                    ++idx;
                }

                yield return null;
            }
        }
    }

    public class SumStar : MonoBehaviour
    {
        [SerializeField]
        private Animator ani;

        //*** public methods.
        public void ShowStar(bool val)
        {
            if(val) ani.SetTrigger("ShowStar");
            else ani.SetTrigger("HideStar");
        }
    }

    public class SumDuration : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private Text txtDur;
        [SerializeField]
        private Text txtTips;

        private float dur;

        //*** public methods.
        public void SetVal(float yoffset, float duration, TPLanguage tpl)
        {
            dur = duration;
            // The stored seconds are formatted by GKismet.GetTimeStr.
            txtDur.text = GKismet.GetTimeStr(dur);
            ChgLan(tpl);
        }

        public void ChgLan(TPLanguage tpl)
        {
            txtTips.text = SystemMgr.Singleton.jsonReader.GetStr((int)JsonStrId.total_time, tpl);
        }
    }

    public class SumPoints : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private Text txtPts;

        private int pts;

        //*** public methods.
        public void SetVal(float yoffset, int points, TPLanguage tpl)
        {
            pts = points;
            txtPts.text = pts.ToString();
            ChgLan(tpl);
        }

        public void ChgLan(TPLanguage tpl)
        {
        }
    }

    public class SumBadge : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;
        [SerializeField]
        private Animator ani;

        //*** public methods.
        public void ShowMe(float oy)
        {
            // Only y changes; x is kept and z is set to 0.
            rectMe.position = new Vector3(rectMe.position.x, oy, 0f);
            ani.SetTrigger("ShowMe");
        }

        public void HideMe()
        {
            // The trigger is sent only while the badge is active in the hierarchy.
            if(gameObject.activeInHierarchy) ani.SetTrigger("HideMe");
        }
    }
}
