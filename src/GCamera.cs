/*
 * Camera rig that remembers its reset position and then slides only along x to follow the player,
 * keeping the stored y and z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    public class GCamera : MonoBehaviour
    {
        private Vector3 srcPos;

        /// <summary>
        /// Storing srcPos here fixes the y and z that every later focus move keeps; stopping
        /// coroutines cancels any slide in progress.
        /// </summary>
        public void ResetMe(Vector3 pos, Quaternion rot)
        {
            this.transform.position = pos;
            this.transform.rotation = rot;
            this.srcPos = pos;
            StopAllCoroutines();
        }

        //相机焦点聚焦到第几个冰块
        public void FocusMoveTo(Vector3 pos)
        {
            StopAllCoroutines();
            StartCoroutine(MoveTo(pos, 0.2f));
        }

        /// <summary>
        /// Linear slide over time seconds; e.g. moving from x 0 to 6 in 0.2 s, a frame at 0.1 s
        /// elapsed sets x to 3. The final assignment snaps to the target because the loop can exit
        /// before dt/time reaches 1.
        /// </summary>
        IEnumerator MoveTo(Vector3 pos, float time)
        {
            float dt = 0.0f;
            Vector3 from = this.transform.position;
            Vector3 desirePos = this.srcPos;
            desirePos.x = pos.x;
            while (dt < time)
            {
                transform.position = Vector3.Lerp(from, desirePos, dt / time);
                dt += Time.deltaTime;
                yield return null;
            }
            transform.position = desirePos;
        }

        /// <summary>
        /// 停止移动
        /// </summary>
        public void StopMove()
        {
            StopAllCoroutines();
        }
    }
}
