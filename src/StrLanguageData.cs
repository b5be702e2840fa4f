/*
 * One localized string row; GetStr returns cn only for TPLanguage.cn and en for anything else.
 */
namespace TypingPro
{
    public class StrLanguageData
    {
        public int id;                  //字符串id
        public string skey;             //字符串key
        public string en;               //英文
        public string cn;               //中文

        public string GetStr(TPLanguage tpl)
        {
            return tpl == TPLanguage.cn ? cn : en;
        }
    }
}
