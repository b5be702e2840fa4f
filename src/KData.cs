/*
 * Plain counters of right and wrong presses for the key at kidx.
 */
namespace TypingPro
{
    //按键统计纯数据
    public class KData
    {
        public int kidx;
        public int right_cnt;
        public int wrong_cnt;
    }
}
