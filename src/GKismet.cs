/*
 * Awake publishes this scene-wide instance through Singleton and derives the standard key size
 * from uiRoot's width, which the home-grid sizing then reuses. The static helpers do Base64 text
 * encoding, lesson progress, mm:ss formatting and key-id mapping. Progress and key-id mapping read
 * lesson and key data through SystemMgr.Singleton.jsonReader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace TypingPro
{
    /**
     *  场景中的全局工具: 画布, UI根节点, 标准按键尺寸和一些静态方法
     */
    public class GKismet : MonoBehaviour
    {
        public static GKismet Singleton;

        public const int rowCharCntInLearn = 8;     //learn 课程每行字符数
        public const float textHeightRate = 0.5f;   //文字区高度比例
        public const float handLeftHWRate = 0.6f;   //手型图 高/宽
        private const int homeGridCnt = 6;          //首页每行格子数

        public Canvas canvas;
        public RectTransform uiRoot;

        [HideInInspector]
        public float stdKeySz;                      //标准按键尺寸

        void Awake()
        {
            // Before this Awake runs, Singleton and stdKeySz are unset. A later instance's Awake
            // would replace the reference.
            Singleton = this;
            //半个屏幕宽度放 14.5 个按键宽的键盘
            stdKeySz = uiRoot.rect.width / 2f / 14.5f;
        }

        public float getStdKeySize()
        {
            return stdKeySz;
        }

        //首页每行格子数和格子尺寸 (左右各留 stdKeySz)
        public void getHomeGridSize(out int cnt, out float size)
        {
            cnt = homeGridCnt;
            // Example: a uiRoot 1920 wide gives stdKeySz 960 / 14.5 ≈ 66.2, so each of the 6 cells
            // is (1920 - 132.4) / 6 ≈ 297.9.
            size = (uiRoot.rect.width - 2f * stdKeySz) / cnt;
        }

        public static string encodingStr(string str)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        public static string decodingStr(string str)
        {
            // Trim drops surrounding whitespace, such as a trailing newline, before decoding.
            // Input that is not valid Base64 throws FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(str.Trim()));
        }

        //已学字母占全部 keys 课程字母的比例 (0~1)
        public static float GetLetterFinishedRate(int lessonId)
        {
            // The sets deduplicate keys shared between keys lessons, and keys from lessons with a
            // smaller id count as learned. Example: lessons 1 (f, j) and 2 (d, k) with lessonId 2
            // give 2 / 4 = 0.5.
            HashSet<string> allKeys = new HashSet<string>();
            HashSet<string> learnedKeys = new HashSet<string>();
            foreach (LessonData ld in SystemMgr.Singleton.jsonReader.leftLessonDatas)
            {
                if (ld.gtype != LessonType.keys)
                    continue;
                foreach (string k in new string[] { ld.key1, ld.key2 })
                {
                    if (string.IsNullOrEmpty(k))
                        continue;
                    allKeys.Add(k);
                    if (ld.id < lessonId)
                        learnedKeys.Add(k);
                }
            }
            return allKeys.Count == 0 ? 0f : (float)learnedKeys.Count / allKeys.Count;
        }

        //秒 -> "mm:ss"
        public static string GetTimeStr(float seconds)
        {
            // The cast truncates and negatives clamp to 0, so 125.7 gives 02:05. Minutes above 99
            // print with more digits.
            int sec = Math.Max(0, (int)seconds);
            return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
        }

        //"shift-f" -> "f"; shift-left / shift-right 等不变
        public static string ShiftKeyIdToCommonKeyId(string kId)
        {
            const string prefix = "shift-";
            if (kId != null && kId.StartsWith(prefix))
            {
                string id = kId.Substring(prefix.Length);
                // The prefix is stripped only when the remainder is itself a known key id.
                if (SystemMgr.Singleton.jsonReader.GetKKeyData(id) != null)
                    return id;
            }
            return kId;
        }
    }
}
