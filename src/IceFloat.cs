/*
 * One floating ice block showing a key character. While idle it bobs in a coroutine around its
 * stored position; it sinks by iTween when the player lands, rises when the player leaves, and
 * breaks apart in stages on wrong inputs. ResetMe assigns position, text and sink callback, while
 * RestoreMe reuses the stored position. The bob coroutine and the iTween tweens both move the
 * transform, so each path stops the other before starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace TypingPro
{
    public class IceFloat : MonoBehaviour
    {
        /// <summary>
        /// Number of wrong inputs at which the block breaks for good instead of shaking.
        /// </summary>
        [SerializeField]
        private int wrongCntMax = 3;

        [SerializeField]
        private TextMeshPro txtChar;
        [SerializeField]
        private Transform playerPos;

        [SerializeField]
        private CliffFragment cliffFragmentPrefab;
        [SerializeField]
        private GameObject iceFloat;
        [SerializeField, ReadOnly]
        private CliffFragment cliffFragment;
        [SerializeField]
        [Tooltip("sink deep distance")]
        private float sinkDis = 2f;
        [SerializeField]
        [Tooltip("sink deep time")]
        private float sinkTime = 3f;

        private bool doFloating = false;
        private Vector3 posSrc;
        private bool playerOnMe = false;
        private int wrongCnt = 0;       //错误次数

        /// <summary>
        /// Each frame sets y to posy plus a sine offset scaled by amplitude; dt restarts after each
        /// period, so the wave repeats while doFloating stays true. randomStart picks a random
        /// phase, so blocks reset together start out of step.
        /// </summary>
        IEnumerator DoFloating(float posy, float amplitude, float period, bool randomStart = false)
        {
            float dt = 0f, offsetY = 0.0f;
            if (randomStart)
                dt = Random.Range(0f, period);

            while (doFloating)
            {
                if (dt < period)
                {
                    offsetY = Mathf.Sin(Mathf.Lerp(0f, 360f, dt / period)) * amplitude;
                    dt += Time.deltaTime;
                }
                else
                {
                    dt = 0f;
                    offsetY = 0.0f;
                }
                this.transform.position = new Vector3(posSrc.x, posy + offsetY, posSrc.z);
                yield return null;
            }
        }

        public void ResetMe(Vector3 pos, string kchar, System.Action cb)
        {
            this.posSrc = pos;
            this.txtChar.text = kchar;
            this.onSinkEnd = cb;
            this.gameObject.SetActive(true);
            iceFloat.SetActive(true);
            this.playerOnMe = false;
            // A fragment effect left from the last use is destroyed and the counter cleared, so a
            // recycled block starts whole.
            if (cliffFragment)
            {
                Destroy(cliffFragment.gameObject);
            }
            wrongCnt = 0;
            this.transform.position = pos;
            // Both the bob coroutine and any sink or rise tween are stopped before a new bob
            // begins, so they cannot fight over the position.
            StopAllCoroutines();
            iTween.Stop(gameObject);
            doFloating = true;
            StartCoroutine(DoFloating(posSrc.y, -0.05f, 240f, true));
        }

        public void RestoreMe()
        {
            this.gameObject.SetActive(true);
            iceFloat.SetActive(true);
            this.playerOnMe = false;
            if (cliffFragment)
            {
                Destroy(cliffFragment.gameObject);
            }
            wrongCnt = 0;
            this.transform.position = posSrc;
            StopAllCoroutines();
            iTween.Stop(gameObject);
            doFloating = true;
            StartCoroutine(DoFloating(posSrc.y, -0.05f, 240f, false));
        }

        public void HideMe()
        {
            StopAllCoroutines();
            iTween.Stop(gameObject);
            this.gameObject.SetActive(false);
        }

        public Vector3 GetPos()
        {
            return playerPos.position;
        }

        public Quaternion GetRotate()
        {
            return playerPos.rotation;
        }

        /// <summary>
        /// The first wrong input hides the solid block and spawns a fragment copy at its pose, and
        /// any later one below wrongCntMax shakes that copy again. At wrongCntMax the copy falls
        /// apart and onFailedFxEnd fires when it is destroyed. With the default max of 3, counts 1
        /// and 2 shake and 3 collapses.
        /// </summary>
        public int ShowWrongFx(System.Action onFailedFxEnd)
        {
            wrongCnt++;
            if (wrongCnt < wrongCntMax)
            {
                if (wrongCnt == 1)
                {
                    iceFloat.SetActive(false);
                    cliffFragment = Instantiate(cliffFragmentPrefab, this.transform);
                    cliffFragment.transform.position = iceFloat.transform.position;
                    cliffFragment.transform.rotation = iceFloat.transform.rotation;
                }
                cliffFragment.FragmentMe();
            }
            else
            {
                cliffFragment.FragmentMeEnd(onFailedFxEnd);
            }
            return wrongCnt;
        }

        public int GetWrongCnt()
        {
            return wrongCnt;
        }

        public void PlayerOnMe()
        {
            // The playerOnMe flag stops repeated landings from restarting the sink; bobbing stops
            // and the block moves down sinkDis over sinkTime, then iTween calls OnSinkEnd by name.
            if (!playerOnMe)
            {
                playerOnMe = true;
                StopAllCoroutines();
                Hashtable ht = new Hashtable();
                ht.Add("y", this.transform.position.y - sinkDis);
                ht.Add("time", sinkTime);
                ht.Add("easetype", iTween.EaseType.linear);
                ht.Add("oncomplete", "OnSinkEnd");
                ht.Add("oncompletetarget", this.gameObject);
                iTween.MoveTo(this.gameObject, ht);
            }
        }

        private System.Action onSinkEnd;
        /// <summary>
        /// After sinking, the owner's callback runs and bobbing resumes around the sunken height.
        /// </summary>
        void OnSinkEnd()
        {
            onSinkEnd?.Invoke();
            StartCoroutine(DoFloating(this.transform.position.y, -0.05f, 240f, false));
        }

        public void PlayerLeaveMe()
        {
            if (playerOnMe)
            {
                // Rise time scales with how far the block has sunk; e.g. sunk 1 of a sinkDis of 2
                // with sinkTime 3 gives a 1.5 s rise.
                float dis = Vector3.Distance(this.transform.position, posSrc);
                float time = dis / sinkDis * sinkTime;
                playerOnMe = false;
                StopAllCoroutines();
                Hashtable ht = new Hashtable();
                ht.Add("y", this.posSrc.y);
                ht.Add("time", time);
                ht.Add("easetype", iTween.EaseType.easeOutQuad);
                ht.Add("oncomplete", "FloatUpEnd");
                ht.Add("oncompletetarget", this.gameObject);
                iTween.MoveTo(this.gameObject, ht);
            }
        }

        /// <summary>
        /// Bobbing resumes around wherever the rise ended.
        /// </summary>
        void FloatUpEnd()
        {
            StartCoroutine(DoFloating(this.transform.position.y, -0.05f, 240f, false));
        }
    }
}
