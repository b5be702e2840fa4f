/*
 * Builds and runs one level of the ice-float game: from a list of key strings it lays IceFloat
 * objects in a row xDis apart between a start and an end cliff, then moves the player and camera
 * as steps are typed. ResetMe must run first to fill iceFloats, since OnStepIn, OnStepWrong,
 * CameraFocusMoveTo and RestartFromStep all index into it by step. Floats are recycled through
 * iceFloatCaches instead of being destroyed. A sink callback from any float makes the player swim
 * and is forwarded to the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    public class GFloat : MonoBehaviour
    {
        [SerializeField]
        private IceFloat iceFloatPrefab;
        [SerializeField]
        private Transform CameraPos;
        [SerializeField]
        private GCamera gCamera;
        [SerializeField]
        private GPlayer gPlayer;
        [SerializeField]
        private AudioSource audioBGM;

        [SerializeField, ReadOnly]
        private List<IceFloat> iceFloats = new List<IceFloat>();
        [SerializeField]
        private Transform allCliffs;
        [SerializeField]
        private StartCliff startCliff;
        [SerializeField]
        private EndCliff endCliff;
        [SerializeField]
        private float xDis = 3f;

        [SerializeField, ReadOnly]
        private List<IceFloat> iceFloatCaches = new List<IceFloat>();

        private System.Action onSinkEnd;

        //展现
        public void ResetMe(List<string> ckeys, System.Action sinkEnd)
        {
            this.gameObject.SetActive(true);
            audioBGM.Stop();
            audioBGM.Play();
            this.onSinkEnd = sinkEnd;
            gPlayer.ResetMe(startCliff.GetPos(), startCliff.GetRotate());
            gCamera.ResetMe(CameraPos.position, CameraPos.rotation);
            // Returning the previous level's floats to the cache first lets the loop below reuse
            // them before instantiating new ones.
            CacheAllIceFloat();

            Vector3 pos = startCliff.transform.position;
            for (int i = 0; i < ckeys.Count; i++)
            {
                IceFloat item = GetIceFloatFromCaches();
                if (item == null)
                {
                    item = Instantiate(iceFloatPrefab, allCliffs);
                }

                // Each float sits xDis further along x; e.g. with three keys and xDis 3, floats
                // land at start x+3, +6, +9 and the end cliff at +12.
                pos.x += xDis;
                item.ResetMe(pos, ckeys[i], OnSinkEnd);
                iceFloats.Add(item);
            }
            pos.x += xDis;
            endCliff.SetPos(pos);
        }

        /// <summary>
        /// Floats go back to the cache before the object is hidden, so the next ResetMe can reuse
        /// them.
        /// </summary>
        public void HideMe()
        {
            audioBGM.Stop();
            CacheAllIceFloat();
            gCamera.StopMove();
            this.gameObject.SetActive(false);
        }

        void OnSinkEnd()
        {
            gPlayer.Swim();
            onSinkEnd?.Invoke();
        }

        void CacheAllIceFloat()
        {
            for (int i = 0; i < iceFloats.Count; i++)
            {
                AddIceFloatToCaches(iceFloats[i]);
            }
            iceFloats.Clear();
        }

        IceFloat GetIceFloatFromCaches()
        {
            IceFloat item = null;
            if (iceFloatCaches.Count > 0)
            {
                // A random cached float is taken, so which pooled object carries which key varies
                // between levels.
                int ridx = Random.Range(0, iceFloatCaches.Count);
                item = iceFloatCaches[ridx];
                iceFloatCaches.RemoveAt(ridx);
            }
            return item;
        }

        void AddIceFloatToCaches(IceFloat item)
        {
            item.HideMe();
            iceFloatCaches.Add(item);
        }

        /// <summary>
        /// Keeps the same floats and keys, restoring each in place instead of rebuilding the row.
        /// </summary>
        public void Restart()
        {
            audioBGM.Stop();
            audioBGM.Play();
            gPlayer.ResetMe(startCliff.GetPos(), startCliff.GetRotate());
            gCamera.ResetMe(CameraPos.position, CameraPos.rotation);
            for (int i = 0; i < iceFloats.Count; i++)
            {
                iceFloats[i].RestoreMe();
            }
        }

        //玩家输入正确一步之后设置玩家在冰块上位置
        public void OnStepIn(int step)
        {
            // Steps past the last float are ignored; the previous float is told the player left,
            // so it rises back up.
            if (step < iceFloats.Count)
            {
                if (step - 1 >= 0) iceFloats[step - 1].PlayerLeaveMe();
                IceFloat itemNow = iceFloats[step];

                gPlayer.JumpTo(itemNow.GetPos(), itemNow.GetRotate(), itemNow.transform, () =>
                {
                    itemNow.PlayerOnMe();
                });
                // Reaching the final float schedules OnEnd half a second later, which jumps the
                // player onto the end cliff.
                if (step == iceFloats.Count - 1)
                {
                    //game end
                    Invoke("OnEnd", 0.5f);
                }
            }
        }

        //相机聚焦切换
        public void CameraFocusMoveTo(int step)
        {
            // Only steps above 1 move the camera, so the first floats stay in view from the reset
            // position.
            if (step > 1)
            {
                gCamera.FocusMoveTo(iceFloats[step].GetPos());
            }
        }

        //返回错误累计次数
        public int OnStepWrong(int step, System.Action onFailedFxEnd)
        {
            int wrongcnt = 0;
            if (step >= 0)
            {
                // Wrong inputs are charged to the float at index step-1, whose own counter decides
                // between a shake and a collapse.
                int thisstep = step - 1;
                wrongcnt = iceFloats[thisstep].ShowWrongFx(onFailedFxEnd);

                // The third wrong input on a float makes it release the player, who falls into the
                // water.
                if(wrongcnt == 3)
                {
                    iceFloats[thisstep].PlayerLeaveMe();
                    gPlayer.FallInWater();
                }
            }
            return wrongcnt;
        }

        public void OnLookAtNextStep(int step)
        {
        }

        void OnEnd()
        {
            iceFloats[iceFloats.Count - 1].PlayerLeaveMe();
            gPlayer.JumpTo(endCliff.GetPos(), endCliff.GetRotate(), endCliff.transform, () =>
            {
                gPlayer.OnWin();
            });
            audioBGM.Stop();
        }

        public void RestartFromStep(int step)
        {
            // Restores the float at step and puts the player back on it; out-of-range steps do
            // nothing.
            if (step >= 0 && step < iceFloats.Count)
            {
                IceFloat item = iceFloats[step];
                item.RestoreMe();
                gPlayer.ResetMe(item.GetPos(), item.GetRotate());
            }
        }
    }
}
