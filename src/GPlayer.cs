/*
 * Drives the player character's animation, physics and effects. Scripted moves from JumpTo and
 * FallInWater run in the DoJumpTo coroutine. That coroutine moves the transform while the
 * Rigidbody is kinematic and has no gravity, then restores physics at the end. JumpTo and
 * FallInWater stop running coroutines first, so only one scripted move is active at a time. The
 * other methods only fire Animator triggers, toggle the gun and emit particles or sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    public class GPlayer : MonoBehaviour
    {
        [SerializeField]
        private Animator ani;   //控制人物動作

        [SerializeField]
        private Rigidbody rig;  //控制開關

        [SerializeField]
        private ParticleSystem particle;  //濺起水花

        [SerializeField]
        private ParticleSystem particleGun;     //開槍粒子

        [SerializeField]
        private GameObject gun; //槍

        //復位
        public void ResetMe(Vector3 pos,Quaternion rot)
        {
            this.transform.position = pos;
            this.transform.rotation = rot;
            this.rig.useGravity = true;
            this.rig.isKinematic = false;
            this.gun.SetActive(false);
            this.ani.SetTrigger("Default"); //起始動作 跑動為default
            // Stopping coroutines here keeps an unfinished jump from later snapping the player to
            // its target and turning physics back on after the reset.
            StopAllCoroutines();
        }

        //跳到指定角色目標
        public void JumpTo(Vector3 pos, Quaternion rot,Transform trans, System.Action jumpend = null)
        {
            StopAllCoroutines();
            // Kinematic and without gravity, so the physics body does not fight the position the
            // coroutine writes each frame.
            this.rig.useGravity = false;
            this.rig.isKinematic = true;
            this.ani.SetTrigger("Jump");
            SystemMgr.Singleton.PlaySndFx(2);

            // The splash and the caller's callback run only after the 0.2 s move has landed.
            StartCoroutine(DoJumpTo(pos, rot, 0.2f, () =>
            {
                this.particle.Emit(10);    //噴水花
                jumpend?.Invoke();
            }));
        }

        //主角跳到某定點
        private IEnumerator DoJumpTo(Vector3 pos,Quaternion rot, float time,System.Action cb = null)
        {
            float dt = 0f;

            Vector3 sPos = this.transform.position;
            Quaternion sRot = transform.rotation;

            // For the first 20% of the time the player stays put. After that the lerp fraction is
            // dt/time: with time 0.2 the move begins after 0.04 s, and at dt 0.1 the player is
            // half way. The fraction never reaches 1 inside the loop, which is why the target is
            // set exactly afterwards.
            while (dt <time)
            {
                if (dt > time * 0.2f)  //有開始移動
                {
                    float val = dt / time;
                    this.transform.position = Vector3.Lerp(sPos, pos, val);
                    this.transform.rotation = Quaternion.Lerp(sRot, rot, val);
                }

                dt += Time.deltaTime;

                yield return null;
            }
            this.transform.position = pos;
            this.transform.rotation = rot;

            this.rig.useGravity = true;
            this.rig.isKinematic = false;

            cb?.Invoke();
        }

        //跳到水裡 >> 游泳
        public void FallInWater()
        {
            this.rig.useGravity = false;
            this.rig.isKinematic = true;
            this.ani.SetTrigger("JumpWater");   //落水
            StopAllCoroutines();

            // Moves 1.3 units along world +x over 0.2 s and keeps the current rotation.
            StartCoroutine(DoJumpTo(this.transform.position + Vector3.right * 1.3f, transform.rotation, 0.2f,()=> 
            {
                this.rig.useGravity = true;
                this.rig.isKinematic = false;
            }));
        }

        //游泳
        public void Swim()
        {
            this.ani.SetTrigger("Swim");    //游泳
            // Stops any fall still running, which also skips that coroutine's final snap and
            // physics restore.
            StopAllCoroutines();
        }

        //持槍移動
        public void StrafingReady()
        {
            this.gun.SetActive(true);   //槍枝顯示
            this.ani.SetTrigger("StrafingReady");
        }

        //開槍
        public void GunFire()
        {
            this.ani.SetTrigger("GunFire"); //開槍
            SystemMgr.Singleton.PlaySndFx(3);   //開槍聲
            particleGun?.Emit(1);   //槍枝火花
        }

        //怪物攻擊 主角死了 
        public void OnDie()
        {
            this.gun.SetActive(false);  //槍枝消失
            this.ani.SetTrigger("Lose");    //輸掉
        }

        //怪物死了 你贏了
        public void OnWin()
        {
            this.gun.SetActive(false);  //槍枝消失
            this.ani.SetTrigger("Win");    //贏了
            SystemMgr.Singleton.PlaySndFx(19);  //勝利聲
        }
    }
}
