/*
 * Displays one lesson tile: its number, localized title, icon, star or check badge, lock-state
 * icon and the keys it teaches. Tapping the tile opens the lesson if it is unlocked. InitMe first
 * lays out the child rects and fonts from the single cell size, then fills the content from the
 * LessonData and the progress reported by SystemMgr. Sizing runs only on the first InitMe of an
 * instance, so a later call with a different size keeps the old layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO;

namespace TypingPro
{
    public class SHRowCellView : MonoBehaviour
    {
        private LessonData lessonData;

        [SerializeField]
        private TextMeshProUGUI txtId;  //第G關
        [SerializeField]
        private Text txtLabel;  //標題

        [SerializeField]
        private RectTransform rectTransform;    //cell本體
        [SerializeField]
        private RectTransform rectTransformBackground;  //cell背景
        [SerializeField]
        private RectTransform rectTransformBottomBar;   //cell 底部bar

        [SerializeField]
        private RectTransform rectTransformTopBox;  //粉紅色背景
        [SerializeField]
        private RectTransform rectTransformIcon;    //圖片

        [SerializeField]
        private RectTransform txtIdRect;
        [SerializeField]
        private RectTransform trIconRect;
        [SerializeField]
        private RectTransform starsRect;
        [SerializeField]
        private RectTransform keysRect; //按鍵範圍

        [SerializeField]
        private Image lessonIcon;   //圖片（根據不同編號來）

        [SerializeField]
        private Image TopRightIcon; //右上角icon
        [SerializeField]
        private List<Sprite> spriteStars = new List<Sprite>();  //低星等級 0~n 因為會有0星的圖示 
        [SerializeField]
        private Image imageStars;  //星星數量

        [SerializeField]
        private Sprite spriteGreenCheck;    //綠色勾勾 當該章節id < 目前完成章節id
        [SerializeField]
        private Sprite iconUnlock;  //已解鎖
        [SerializeField]
        private Sprite iconLock;    //鑰匙
        [SerializeField]
        private Sprite iconPerfect; //百分之百

        [SerializeField]
        private Text txtKeys;   //該課上的按鍵
        //--------
        private Vector2 cSize=Vector2.zero;   //cell大小
        private bool isSizeReady;   //資料都ready?

        private TPLanguage tpLanguage;  //language

        //初始填寫
        public void InitMe(LessonData data, float size,TPLanguage tpl)
        {
            this.lessonData = data;
            this.tpLanguage = tpl;

            //size
            if (isSizeReady == false)
            {
                rectTransform.sizeDelta = new Vector2(size, size);  //總大小(Cell大小)

                // Only the height is set; the current width is kept.
                txtIdRect.sizeDelta = new Vector2(txtIdRect.rect.width,size / 3f);  //數字大小 寬隨意

                cSize = new Vector2(size - 20f, size - 20f);    //ui大小
                rectTransformBackground.sizeDelta = cSize;
                rectTransformBottomBar.sizeDelta = new Vector2(cSize.x, cSize.y * 0.2f);    //size的1/5

                float topBoxH = cSize.y * 0.8f;   //ui大小 == 4/5size
                rectTransformTopBox.sizeDelta = new Vector2(cSize.x, topBoxH);    //ui大小 == 4/5size

                rectTransformIcon.sizeDelta = new Vector2(topBoxH * 0.8f, topBoxH * 0.8f); //圖大小 topBox的4/5

                trIconRect.sizeDelta = new Vector2(size / 6f, size / 6f);  //右上角icon 1/6size
                starsRect.sizeDelta = new Vector2(cSize.x, cSize.x / 3f); //星星 
                keysRect.sizeDelta = new Vector2(cSize.x, topBoxH / 2f);  //按鍵
                //text
                txtId.fontSize = size / 6f;    //字體大小
                // The int cast truncates, so 16.8 becomes 16.
                txtLabel.fontSize = (int)(cSize.y * 0.06f); //遊戲text大小 cellSize的6/100
                txtKeys.fontSize = (int)(cSize.y * 0.22f); //遊戲key大小 cellSize的22/100

                isSizeReady = true;
            }

            txtId.text = lessonData.id.ToString();  //G號碼
            txtLabel.text = this.tpLanguage == TPLanguage.en ? lessonData.title_en : lessonData.title_cn;   //遊戲名稱
            // The icon path is cut to its file name without extension and loaded from
            // Resources/Icons, so art/foo.png loads Icons/foo.
            lessonIcon.sprite = Resources.Load<Sprite>("Icons/" + Path.GetFileNameWithoutExtension(lessonData.icon));  //遊戲圖示

            // For key, learn and review lessons, a lesson numbered below the finished lesson id
            // shows the green check instead of stars. Other lesson types show stars.
            // lessonData.stars indexes spriteStars directly, so the list needs an entry for every
            // star count, including zero.
            switch (lessonData.gtype)
            {
                case LessonType.keys:
                case LessonType.learn:
                case LessonType.review:
                    if (lessonData.id < SystemMgr.Singleton.GetFinishedLessonId()) //完成章節
                    {
                        this.imageStars.sprite = this.spriteGreenCheck; //星星變勾勾
                    }
                    else
                    {
                        this.imageStars.sprite = this.spriteStars[lessonData.stars];    //章節星星
                    }
                    break;
                default:
                    this.imageStars.sprite = this.spriteStars[lessonData.stars];
                    break;
            }

            // Only the perfect and locked branches set the icon color. The plain unlocked branch
            // keeps whatever color the image already has.
            if (lessonData.unlocked)    //現在章節enable
            {
                if (lessonData.perfect) //打字為100% Perfect
                {
                    this.TopRightIcon.sprite = this.iconPerfect;
                    this.TopRightIcon.color = Color.white;  //正常顯示
                }
                else
                {
                    this.TopRightIcon.sprite = this.iconUnlock;
                }
            }
            else
            {
                this.TopRightIcon.sprite = this.iconLock;
                this.TopRightIcon.color = new Color32(107, 107, 107, 255); //變深色
            }

            //keys
            if (lessonData.gtype == LessonType.keys ||
                lessonData.gtype == LessonType.learn ||
                lessonData.gtype == LessonType.review)
            {
                // The two key strings are joined with no separator.
                txtKeys.text = lessonData.key1 + lessonData.key2;
            }
            else
            {
                txtKeys.text = "";
            }
        }

        //Button func  開啟章節
        public void onClickMe()
        {
            // Taps on locked tiles do nothing and play no sound.
            if (lessonData.unlocked)
            {
                SystemMgr.Singleton.PlaySndFx((int)SfxId.click_out);   //點開
                SystemMgr.Singleton.OpenLesson(lessonData.id);
            }
        }
    }
}
