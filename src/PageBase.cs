/*
 * Base page class. ShowMe stores the lesson, type and language and activates the page. ChgLan only
 * updates the stored language, so subclasses must call the base versions.
 */
using UnityEngine;
namespace TypingPro
{
    public class PageBase : MonoBehaviour
    {
        protected LessonData lessonData;
        protected LessonType lessonType;
        protected TPLanguage tpLanguage;
        public virtual void ShowMe(LessonData ldt, LessonType lt, TPLanguage tpl)
        {
            lessonData = ldt;
            lessonType = lt;
            tpLanguage = tpl;
            gameObject.SetActive(true);
        }
        public virtual void HideMe()
        {
            gameObject.SetActive(false);
        }
        public virtual void ChgLan(TPLanguage tpl)
        {
            //更换语言自身持有数据
            tpLanguage = tpl;
        }

    }
}
