/*
 * Holds one keyboard key's layout, labels and bilingual tip text, plus running counts of right and
 * wrong presses that JsonReader loads from tables and saves.
 */
using UnityEngine;

namespace TypingPro
{
    public class CharKeyboardData
    {
        public string id;				//按键id
        public string name;				//按键名称
        public int kidx;				//按键编号
        public string kchar;			//按键输入字母
        public string label1;			//按键上[1]标记
        public string label2;			//按键上[2]标记
        public float width;             //按键宽度
        public KeyType ktype;			//按键类型
        public string tips_en;          //英文提示词
        public string tips_cn;          //中文提示词

        public int right_cnt;           //正确输入次数
        public int wrong_cnt;           //错误输入次数

        /// <summary>
        /// Returns the Chinese tip only for TPLanguage.cn; any other language value falls back to
        /// the English tip.
        /// </summary>
        public string GetTips(TPLanguage tpl)
        {
            return tpl == TPLanguage.cn ? tips_cn : tips_en;
        }
    }
}
