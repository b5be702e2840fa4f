/*
 * Runs the zombie in the shooting mini-game: its walk toward the player, hit reactions, health bar
 * and body parts that break off. ResetMe puts it at its spawn point, fills its HP and lose
 * callback, and resets each BodyParts group. Each OnBeHit lowers HP, updates the bar, knocks the
 * zombie back with iTween and sprays blood. Every fireCntPerPart hits it also breaks one random
 * part. When the knock-back ends, MoveTo walks the zombie on to the end point after a delay.
 * iTween calls the start and end handlers by method name, so renaming them breaks the callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    //殭屍掉落部位
    [System.Serializable]
    public class BodyParts
    {
        /// <summary>
        /// Only one entry is active at a time: breaking hides the current one and shows the next.
        /// </summary>
        public List<GameObject> lstParts = new List<GameObject>();  //掉落部位，0=原始,1,2,3...(漸掉落)

        private int damageIdx;  //被傷害部位index(第一個部位為原始部位) 0->1->2->..所以index=0為原始身體, index=1為第一次受傷後..依此類推
        private int canDamageCnt;   //可被打到次數

        //復位
        public void ResetMe()
        {
            for(int i = 0; i < lstParts.Count; i++)
            {
                lstParts[i].SetActive(i == 0);  //只有原始部位開
            }

            damageIdx = 0;  //第一個部位 = 原始部位
            // A group of n objects can be broken n-1 times; an empty list gives 0, not -1.
            this.canDamageCnt = lstParts.Count-1;
            if (canDamageCnt < 0)
            {
                canDamageCnt = 0;
            }
        }

        //取得部位可被傷害次數
        public int GetCanDamagePartCnt()
        {
            return this.canDamageCnt;
        }

        //還可傷害？
        public bool CanDamage()
        {
            // With 4 objects, damageIdx runs from 0 to 3, and the group can break while it is
            // below 3.
            return this.damageIdx < this.canDamageCnt;
        }

        //部位被打到
        public void DamageMe()
        {
            if (CanDamage())
            {
                lstParts[damageIdx].SetActive(false);
                damageIdx++;
                // CanDamage keeps damageIdx within the list after the increment.
                lstParts[damageIdx].SetActive(true);
            }
        }
    }
    public class Sergeant : MonoBehaviour
    {
        [SerializeField]
        private HPBar hPBar;    //血條

        [SerializeField]
        private Animator ani;   //控制殭屍動作

        [SerializeField]
        private float moveSpeed=0.5f;   //行走速度

        [SerializeField]
        private List<ParticleSystem> particleBloods=new List<ParticleSystem>(); //噴血三選一
        [SerializeField]
        private List<BodyParts> bodyParts = new List<BodyParts>();  //殭屍內3個部位(由上而下)

        [SerializeField]
        private ParticleSystem bodySmashFront;  //噴碎片

        [SerializeField]
        private ParticleSystem bodySmashBack;   //噴碎片

        /// <summary>
        /// Stored as a float so the division in ResetBodyParts is not integer division.
        /// </summary>
        private float allCanDamageBodyPartsCnt; //全部可被打到次數
        /// <summary>
        /// Hits needed per broken part; may be fractional.
        /// </summary>
        private float fireCntPerPart = 1f;  //打幾次掉落 
        private float fireCntForDamagePart; //目前打了幾次 打到一定次數就掉落

        private Vector3 srcPos;  //復位座標
        private Quaternion srcRot;   //復位座標

        private Vector3 endPos; //終點座標
        private Quaternion endRot;  //終點座標

        private Action onGameLose;  //主角被殺死時的觸發

        private int monsterHP; //怪物血量
        private int monsterHPMax;  //怪物最大血量

        //復位
        //填入
        public void ResetMe(int monsterhp, Vector3 pos, Quaternion rot, 
                                Vector3 endpos,Quaternion endrot,Action ongamelose)
        {
            this.monsterHP = monsterhp;
            this.monsterHPMax = monsterhp;
            this.hPBar.SetVal(1f);  //設定HP 100%

            this.srcPos = pos;
            this.srcRot = rot;
            this.transform.position = pos;
            this.transform.rotation = rot;

            this.endPos = endpos;   //怪物移動到目標點
            this.endRot = endrot;   //怪物移動到目標點

            this.onGameLose = ongamelose;

            ResetBodyParts();   //復位怪物身體
            this.ani.SetTrigger("Emerge");  //出來
            // iTween.Stop with no arguments stops every running iTween, so a knock-back or walk
            // from the previous round can't move the zombie after the reset.
            iTween.Stop();  //全部動畫都停止(怪物)
        }

        //移動到
        private void MoveTo(float delay,Vector3 endpos,Quaternion endrot)
        {
            // Uses speed rather than a fixed time, so the walk's duration depends on the distance
            // left.
            Hashtable args = new Hashtable();
            args.Add("position", endpos); //目標座標
            args.Add("delay",delay); //延遲時間
            args.Add("speed", moveSpeed); //速度
            args.Add("easetype", iTween.EaseType.linear);   //等速移動

            // iTween finds these handlers by name on the target object, so OnMoveStart and
            // OnMoveEnd must keep these names.
            args.Add("onstart", "OnMoveStart");  //開始時觸發
            args.Add("onstarttarget", this.gameObject); //開始時觸發
            args.Add("oncomplete", "OnMoveEnd");  //結束時觸發
            args.Add("oncompletetarget", this.gameObject); //結束時觸發

            iTween.MoveTo(gameObject, args);  //開始動畫
        }

        //怪物開始移動
        private void OnMoveStart()
        {
            this.ani.SetTrigger("Walk");
        }

        //怪物結束移動
        private void OnMoveEnd()
        {
            this.ani.SetTrigger("Attack");
        }

        //攻擊結束後觸發
        //終結/輸掉遊戲
        public void OnAttackPlayer()
        {
            // Calls the callback stored by ResetMe, which GMonster sets to its own lose handler.
            this.onGameLose?.Invoke();
        }

        //怪物被打中
        public void OnBeHit()
        {
            this.ani.SetTrigger("BeHit");   //被攻擊播放動畫

            this.monsterHP--;   //扣除怪物血量

            // A float copy keeps the ratio from being integer division: 7 HP out of 10 gives 0.7.
            float val = this.monsterHP;
            this.hPBar.SetVal(val / this.monsterHPMax);  //更新血條

            // The knock-back is 0.2 along +x, capped at the spawn x. From x 1.9 with spawn x 2,
            // the target 2.1 is cut to 2.
            Vector3 newPos = this.transform.position;
            newPos.x += 0.2f;   //往後退
            if (newPos.x > srcPos.x)
            {
                newPos.x = srcPos.x;
            }
            BeHitBack(newPos);  //往後滑(水平)
            ShowRandomBloodVFx();   //隨機噴發血之一

            // With HP 12 and three groups of four objects (9 breaks), fireCntPerPart is 1.33. The
            // counter resets to 0 rather than subtracting, so a part breaks on every second hit.
            fireCntForDamagePart++;
            if (this.fireCntForDamagePart >= this.fireCntPerPart)
            {
                this.fireCntForDamagePart = 0f;
                RandomDamagePart(); //執行掉落
            }
        }

        //水平移動
        private void BeHitBack(Vector3 newpos)
        {
            Hashtable args = new Hashtable();
            args.Add("position", newpos); //目標座標
            args.Add("time", 0.3f); //時間
            args.Add("easetype", iTween.EaseType.easeOutExpo);   //緩出
            args.Add("oncomplete", "OnBeHitBackEnd");  //結束時觸發
            args.Add("oncompletetarget", this.gameObject); //結束時觸發

            iTween.MoveTo(gameObject, args);  //開始動畫
        }

        //廻到原樣
        private void OnBeHitBackEnd()
        {
            // After each knock-back the zombie resumes walking to the end point after 1.2 s. This
            // is the only call to MoveTo in the class.
            MoveTo(1.2f,endPos,endRot);
        }

        //死了
        public void OnDie()
        {
            // Stops all iTweens so a pending walk or knock-back doesn't move the dead zombie.
            iTween.Stop();  //停止移動
            this.ani.SetTrigger("Die");
        }

        //噴血
        private void ShowRandomBloodVFx()
        {
            //隨機噴發血之一
            ParticleSystem ps = particleBloods[UnityEngine.Random.Range(0, particleBloods.Count)];
            // The index above comes from Random.Range with int bounds, which excludes the upper
            // bound, so any entry can be picked. The list needs at least one entry.
            ps.transform.rotation = Quaternion.Euler(0, 90f, 0f);  //轉90度
            ps.Emit(1); //發射
        }

        //復位怪物身體
        private void ResetBodyParts()
        {
            allCanDamageBodyPartsCnt = 0f;
            fireCntForDamagePart = 0f;

            for (int i = 0; i < bodyParts.Count; i++)
            {
                bodyParts[i].ResetMe(); //復位
                allCanDamageBodyPartsCnt += bodyParts[i].GetCanDamagePartCnt(); //有幾個部位可被打到次數?
            }
            // Relies on monsterHPMax, which ResetMe sets before calling this.
            fireCntPerPart = monsterHPMax / allCanDamageBodyPartsCnt;   //每打幾次掉落一個部位
        }

        //讓怪物某部位掉落
        private void RandomDamagePart()
        {
            //找出全部可以傷害的part 可被傷害次數
            List<BodyParts> lstCanDamageParts = new List<BodyParts>();
            // Only groups with a break left are candidates, so parts stop breaking once every
            // group is fully broken.
            for(int i = 0; i < bodyParts.Count; i++)
            {
                if (bodyParts[i].CanDamage())     //可被打掉
                {
                    lstCanDamageParts.Add(bodyParts[i]);    //放到可被打到的part list中
                }
            }

            if (lstCanDamageParts.Count > 0)    //可被掉落
            {
                // Each candidate group is equally likely, whatever number of breaks it has left.
                int idx = UnityEngine.Random.Range(0, lstCanDamageParts.Count); //可被掉落的part中 隨機打到一個
                lstCanDamageParts[idx].DamageMe();  //執行該部位的破掉

                //噴破碎屑,掉落聲
                this.bodySmashFront.transform.rotation = Quaternion.Euler(0f, -90, 0f); //角度設定
                this.bodySmashFront.Emit(15);
                this.bodySmashBack.transform.rotation = Quaternion.Euler(0f, 90, 0f); //角度設定
                this.bodySmashBack.Emit(15);
                SystemMgr.Singleton.PlaySndFx(18);  //掉落聲
            }
        }
    }
}
