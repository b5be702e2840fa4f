/*
 * Places the jump buttons one standard key width in from the right screen edge, at height 200 plus
 * that width.
 */
using UnityEngine;

namespace TypingPro
{
    public class ScrollerJumpBtns :MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectMe;

        //init設定位置
        public void InitMe()
        {
            float offX = GKismet.Singleton.getStdKeySize();   //向左方平移量
            rectMe.position = new Vector3(Screen.width - offX, 200f+offX, 0f);  //設定按鈕位置
        }
    }
}
