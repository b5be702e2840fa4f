/*
 * Runs the zombie-shooting mini-game by coordinating the camera, the player and the zombie
 * (Sergeant). ResetMe turns the scene on, restarts the music from the beginning, puts the player
 * and camera at their anchor transforms, arms the player and resets the zombie with an HP value
 * and a lose callback. GunFire makes the player shoot and the zombie take one hit. The zombie
 * reports a loss through the private OnGameLose, which plays the player's death and then calls the
 * caller's action. Winning is not detected here; OnGameWin only plays the end animations. Restart
 * reuses the HP and callback stored by ResetMe, so ResetMe must run first.
 */
using System.Collections.Generic;
using UnityEngine;

//打喪屍主控
namespace TypingPro
{
    public class GMonster : MonoBehaviour
    {
        [SerializeField]
        private Transform cameraPos;     //鏡頭復位點

        [SerializeField]
        private Transform playerPos;    //主角復位點

        [SerializeField]
        private Transform monsterPos;   //殭屍復位點

        [SerializeField]
        private Transform monsterEndPos;   //殭屍攻擊點

        [SerializeField]
        private GCamera gCamera;                //鏡頭控制

        [SerializeField]
        private GPlayer gPlayer;      //主角

        [SerializeField]
        private Sergeant gSergeant;      //殭屍

        [SerializeField]
        private AudioSource audioBGM;

        /// <summary>
        /// Stored by ResetMe and called only after the player's Lose animation has been triggered.
        /// </summary>
        private System.Action onGameLose;   //輸了結果

        /// <summary>
        /// Starting HP kept from ResetMe. It is never lowered here, because Sergeant keeps its own
        /// count, so Restart brings the zombie back at the same HP.
        /// </summary>
        private int monsterHP;  //怪物血量

        //開始遊戲
        public void ResetMe(List<List<string>> ckeys,int monsterhp,System.Action gamelose)
        {
            this.gameObject.SetActive(true);

            audioBGM.Stop();
            audioBGM.Play();

            this.onGameLose = gamelose;
            this.monsterHP = monsterhp;
            gPlayer.ResetMe(playerPos.position, playerPos.rotation);    //復位
            gCamera.ResetMe(cameraPos.position, cameraPos.rotation);    //復位

            gPlayer.StrafingReady();       //設定持槍
            // Passes the private OnGameLose rather than the caller's action, so the player reacts
            // before the caller is told.
            gSergeant.ResetMe(monsterHP, monsterPos.position, monsterPos.rotation,
                                monsterEndPos.position, monsterEndPos.rotation, OnGameLose);  //復位+設定動作    
        }

        //隱藏
        public void HideMe()
        {
            this.audioBGM.Stop();
            this.gameObject.SetActive(false);
        }

        //重玩
        public void Restart()
        {
            this.audioBGM.Stop();
            this.audioBGM.Play();

            // Unlike ResetMe, this does not reset the camera.
            gPlayer.ResetMe(playerPos.position, playerPos.rotation);    //復位
            gSergeant.ResetMe(monsterHP, monsterPos.position, monsterPos.rotation,
                                monsterEndPos.position, monsterEndPos.rotation, OnGameLose);  //復位+設定動作
            gPlayer.StrafingReady();       //設定持槍
        }

        //開槍
        public void GunFire()
        {
            gPlayer.GunFire();   //開槍  
            gSergeant.OnBeHit();    //怪物被打
        }

        //輸了
        private void OnGameLose()
        {
            gPlayer.OnDie();
            this.onGameLose?.Invoke();
        }

        //贏了
        public void OnGameWin()
        {
            gPlayer.OnWin();
            gSergeant.OnDie();
        }
    }
}
