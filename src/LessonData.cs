namespace TypingPro
{
    public class LessonData
    {
        public int id;                  //课程id, 标题为0或负数
        public string title_en;         //英文标题
        public string title_cn;         //中文标题
        public string key1;             //新学的按键1
        public string key2;             //新学的按键2
        public string icon;             //图标
        public LessonType gtype;        //课程类型
        public string gparam;           //课程参数
        public bool unlocked;           //是否解锁
        /// <summary>
        /// Used directly as an index into the row cell's star sprites, so it must stay within that
        /// list.
        /// </summary>
        public int stars;               //星星数 0~3
        public bool perfect;            //100%正确率通过
        public int points;              //最高得分
    }
}
