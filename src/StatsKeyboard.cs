/*
 * Statistics keyboard that colours each key by accuracy or by press count. InitMe derives a unit
 * width from the available width and sets the panel height. Keys are built only on the first call;
 * later calls resize the panel and change the mode but keep the existing keys. Accuracy is right
 * presses over all presses. Count is presses over the highest per-key count, damped while that
 * maximum is small. UpdateKeyRate recomputes the same value from fresh key data for the keys
 * already built.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    public class StatsKeyboard : MonoBehaviour
    {
        [SerializeField] RectTransform rectMe;
        [SerializeField] RectTransform rectStatistics;
        [SerializeField] List<KKeyRow> kKeyRows = new List<KKeyRow>();
        [SerializeField] StatsKeyItem keyItemPrefab;
        [SerializeField] RectTransform rectKeyboard;
        [SerializeField] Color colorKeyFrame;
        [SerializeField] Color colorKeyLabel;

        List<StatsKeyItem> keyItems = new List<StatsKeyItem>();

        bool isReady = false;

        StatsKeyboardType statsKeyboardType;
        public void InitMe(float w, StatsKeyboardType skt)
        {
            statsKeyboardType = skt;
            float padding = 10f;
            // 14.5 unit widths fill a row after 10 units of padding on each side. For example, w
            // 400 gives 380 / 14.5, about 26.2.
            float unitWidth = (w-padding*2f) / 14.5f ;//单位宽度
            // The height is five key rows plus 120 plus one padding.
            rectStatistics.sizeDelta = new Vector2(rectStatistics.sizeDelta.x, unitWidth * 5 + 120f+ padding);

            // Guard so keys are created only once per object. The mode passed on the first call
            // sets their initial colours.
            if (!isReady)
            {
                isReady = true;
                //布局键盘
               
                Vector3 kbPos = rectKeyboard.position;
                // Keys start one padding in from the keyboard rect.
                kbPos.x += padding;
                keyItems.Clear();
                for (int r = 0; r < kKeyRows.Count; r++)
                {
                    for (int i = 0; i < kKeyRows[r].keyId.Count; i++)
                    {
                        string kId = kKeyRows[r].keyId[i];
                        CharKeyboardData ckd = SystemMgr.Singleton.jsonReader.GetKKeyData(kId);
                        if (ckd != null)
                        {
                            StatsKeyItem ki = Instantiate(keyItemPrefab, rectKeyboard.transform);
                            float nor = 0;
                            // In accuracy mode, a key with no presses gets 0 instead of a division
                            // by zero.
                            int totCnt = ckd.right_cnt + ckd.wrong_cnt;
                            if (statsKeyboardType == StatsKeyboardType.acc)
                            {
                                if(totCnt==0){
                                    nor = 0;
                                }
                                else
                                {
                                    // For example, 45 right and 5 wrong give 0.9.
                                    nor = (float)ckd.right_cnt / (float)totCnt;
                                }
                            }
                            else
                            {
                                // Count mode divides by the highest per-key count, and a maximum
                                // of 0 gives 0.
                                if (SystemMgr.Singleton.keyClickCntMax == 0)
                                {
                                    nor = 0;
                                }
                                else
                                {
                                    nor = (float)totCnt / (float)SystemMgr.Singleton.keyClickCntMax;
                                }
                                // Damping by the maximum: under 100 multiplies by 0.1, under 1000
                                // by 0.5, under 5000 by 0.75, and 5000 or more leaves the value
                                // unchanged. For example, 30 presses with a maximum of 60 give 0.5
                                // × 0.1 = 0.05.
                                if (SystemMgr.Singleton.keyClickCntMax < 100)
                                {
                                    nor *= 0.1f;
                                }
                                else if (SystemMgr.Singleton.keyClickCntMax < 1000)
                                {
                                    nor *= 0.5f;
                                }
                                else if (SystemMgr.Singleton.keyClickCntMax < 5000)
                                {
                                    nor *= 0.75f;
                                }

                            }

                            ki.InitMe("Default", ckd.ktype, ckd.label1, ckd.label2, kId, ckd.width, ckd.kchar, kbPos.x, kbPos.y, unitWidth, colorKeyFrame, colorKeyLabel
                                , nor);
                            // The step is scaled to screen pixels by the canvas factor, as on the
                            // typing keyboard.
                            kbPos.x += unitWidth * ckd.width * GKismet.Singleton.canvas.scaleFactor;
                            keyItems.Add(ki);
                        }
                    }
                    //换行
                    kbPos.y -= unitWidth * GKismet.Singleton.canvas.scaleFactor;
                    //锚点复位
                    kbPos.x = rectKeyboard.position.x + padding;
                }
            }
            
        }
        public void UpdateKeyRate()
        {
            for (int i = 0; i < keyItems.Count; i++)
            {
                // Same formula as InitMe, with the data read again so counts changed since the
                // build are shown. A key whose data is now missing keeps its old colour.
                CharKeyboardData ckd= SystemMgr.Singleton.jsonReader.GetKKeyData(keyItems[i].keyId);
                if (ckd != null)
                {
                    float nor = 0;
                    int totCnt = ckd.right_cnt + ckd.wrong_cnt;
                    if (statsKeyboardType == StatsKeyboardType.acc)
                    {
                        if (totCnt == 0)
                        {
                            nor = 0;
                        }
                        else
                        {
                            nor = (float)ckd.right_cnt / (float)totCnt;
                        }
                    }
                    else
                    {
                        if (SystemMgr.Singleton.keyClickCntMax == 0)
                        {
                            nor = 0;
                        }
                        else
                        {
                            nor = (float)totCnt / (float)SystemMgr.Singleton.keyClickCntMax;
                        }
                        if (SystemMgr.Singleton.keyClickCntMax < 100)
                        {
                            nor *= 0.1f;
                        }
                        else if (SystemMgr.Singleton.keyClickCntMax < 1000)
                        {
                            nor *= 0.5f;
                        }
                        else if (SystemMgr.Singleton.keyClickCntMax < 5000)
                        {
                            nor *= 0.75f;
                        }

                    }
                    // Only the background colour changes; the layout is kept.
                    keyItems[i].UpdateRate(nor);
                }
            }
        }
    }
}
