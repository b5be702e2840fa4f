/*
 * Stores timed caption text for seven tutorial videos in two languages and returns the caption for
 * a given time. The constructor fills fourteen lists, one per video and language, each a run of
 * VSData entries built from a sequence number, two ascending float times and the caption text.
 * GetSubtitleStr maps a video key string and a TPLanguage to one of those lists, then returns the
 * text of the first entry whose window strictly contains the time. After construction the lists
 * are only read, so one instance can answer any number of lookups. An unknown key, a time outside
 * every window, or a time exactly on a window edge all yield an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    /// <summary>
    /// All caption tables are private instance lists, so each new instance builds its own full set
    /// of fourteen lists in its constructor. The only member that reads them from outside is
    /// GetSubtitleStr, and it never modifies them.
    /// </summary>
    public class VideoSubtitle
    {
        /// <summary>
        /// Chinese caption tables, one per video key, chosen by GetSubtitleStr only when the
        /// language argument equals TPLanguage.cn. Each is assigned once in the constructor and
        /// then only read. To add a video, add a field here and in the English group, a table in
        /// the constructor, and a case in the switch of GetSubtitleStr.
        /// </summary>
        List<VSData> intro_lefthand_cn;
        /// <summary>
        /// 45 entries, with the last window ending at 119.655, later than the English table's
        /// 118.845.
        /// </summary>
        List<VSData> sit_straight_cn;
        /// <summary>
        /// 34 entries, one fewer than the English table for the same video, ending at 82.472 as the
        /// English one does.
        /// </summary>
        List<VSData> think_ideas_cn;
        /// <summary>
        /// 39 entries against 40 in English; the last Chinese window ends at 103.741, the English
        /// one at 102.791.
        /// </summary>
        List<VSData> history_of_qwerty_cn;
        /// <summary>
        /// 51 entries, the same count as English, but many windows start or end at different times.
        /// </summary>
        List<VSData> take_break_cn;
        /// <summary>
        /// 46 entries against 47 in English, ending at 113.06 versus 112.01.
        /// </summary>
        List<VSData> one_small_space_cn;
        /// <summary>
        /// 55 entries in each language, both ending at 127.987, with small differences in the inner
        /// windows.
        /// </summary>
        List<VSData> fastest_typist_cn;

        /// <summary>
        /// English caption tables, returned for every language value other than TPLanguage.cn,
        /// because the selection in GetSubtitleStr tests for cn alone. Apart from intro_lefthand,
        /// counts and timings are not kept in step with the Chinese lists. The same time can
        /// therefore land on differently numbered entries, or on text in one language and nothing
        /// in the other.
        /// </summary>
        List<VSData> intro_lefthand_en;
        List<VSData> sit_straight_en;
        List<VSData> think_ideas_en;
        List<VSData> history_of_qwerty_en;
        List<VSData> take_break_en;
        List<VSData> one_small_space_en;
        List<VSData> fastest_typist_en;


        /// <summary>
        /// Builds every table by appending entries in ascending time order. The order matters:
        /// GetSubtitleStr uses List.Find, which returns the first matching entry in insertion
        /// order, so if two windows ever overlapped, the one added earlier would win. The lookup
        /// compares the time with each entry's start and end fields; the worked examples below take
        /// the first float as start and the second as end. Sequence numbers restart at 1 in each
        /// list and are never read by the lookup.
        /// </summary>
        public VideoSubtitle()
        {
            // intro_lefthand video subtitle data
            intro_lefthand_cn = new List<VSData>();
            // Time 0 is not covered, because the lookup needs time strictly greater than start. At
            // exactly 0 this entry fails, no other window contains 0, and an empty string comes
            // back; at 0.01 this text is returned.
            intro_lefthand_cn.Add(new VSData(1, 0, 1.5f, "如此"));
            // This window ends at 3.5 but the next opens at 3.8. Any time from 3.5 through 3.8
            // inclusive, say 3.6, matches no entry and yields an empty caption.
            intro_lefthand_cn.Add(new VSData(2, 1.5f, 3.5f, "我听说你想像专业人士一样打字"));
            intro_lefthand_cn.Add(new VSData(3, 3.8f, 6.64f, "让我们从如何摆放你的手指位置开始"));
            // This entry starts at 6.64, the value the previous one ends at. Both bounds are
            // exclusive, so a time of exactly 6.64 matches neither and returns an empty string,
            // while 6.65 returns this text.
            intro_lefthand_cn.Add(new VSData(4, 6.64f, 10.54f, "看看键盘上的F、G、H和J键"));
            intro_lefthand_cn.Add(new VSData(5, 10.54f, 13.54f, "你看到F键和J键上的凸起了吗？"));
            intro_lefthand_cn.Add(new VSData(6, 13.54f, 17.78f, "闭上眼睛，用食指和小指感觉那个凸起"));
            intro_lefthand_cn.Add(new VSData(7, 17.78f, 20.52f, "慢慢来，但不要睁眼"));
            intro_lefthand_cn.Add(new VSData(8, 20.52f, 22.52f, "你明白了吗"));
            intro_lefthand_cn.Add(new VSData(9, 22.52f, 26.96f, "你的食指和小指应该总是回到J键和F键"));
            intro_lefthand_cn.Add(new VSData(10, 26.96f, 28.2f, "通过感觉凸起"));
            intro_lefthand_cn.Add(new VSData(11, 28.2f, 33.2f, "现在弯曲你的手指，你的其它手指放在F和J两键之间"));
            // This window ends at 36.24 and the next starts at 36.78, so times between them show
            // no caption.
            intro_lefthand_cn.Add(new VSData(12, 33.2f, 36.24f, "这被称为首排位置"));
            intro_lefthand_cn.Add(new VSData(13, 36.78f, 38.02f, "例如"));
            intro_lefthand_cn.Add(new VSData(14, 38.02f, 39.2f, "键入字母U"));
            intro_lefthand_cn.Add(new VSData(15, 39.2f, 43.76f, "你的食指向上移动一个键位，然后迅速回到有凸起的J键上"));
            intro_lefthand_cn.Add(new VSData(16, 43.76f, 45.5f, "为了更轻松些"));
            // Starts at 45.58, just after the previous end of 45.5; a lookup at 45.55 falls in
            // that sliver and returns an empty string.
            intro_lefthand_cn.Add(new VSData(17, 45.58f, 47.76f, "把键盘移到你身体的左边"));
            intro_lefthand_cn.Add(new VSData(18, 47.76f, 49.84f, "这样你的手臂就不必弯曲太多"));
            intro_lefthand_cn.Add(new VSData(19, 49.84f, 52.56f, "如果可以的话，试着换一个更小的键盘"));
            intro_lefthand_cn.Add(new VSData(20, 52.56f, 54.2f, "键位会靠得更近些"));
            intro_lefthand_cn.Add(new VSData(21, 54.2f, 55.32f, "好吧"));
            // The previous entry ends at 55.32 and this one starts at 55.33, so there is a 0.01
            // gap with no caption.
            intro_lefthand_cn.Add(new VSData(22, 55.33f, 56.44f, "在我们开始之前"));
            intro_lefthand_cn.Add(new VSData(23, 56.44f, 59.56f, "只有一条规则你必须遵守"));
            // Worked lookup at 60.0: entries 1 to 23 all end at or before 59.56, so 60.0 < end
            // fails for each. Entry 24 passes with 59.56 < 60.0 < 62.98, so its text is returned,
            // and Find stops without looking at later entries.
            intro_lefthand_cn.Add(new VSData(24, 59.56f, 62.98f, "打字时永远不要看键盘"));
            intro_lefthand_cn.Add(new VSData(25, 62.98f, 64.42f, "如果你遵守这个规则"));
            intro_lefthand_cn.Add(new VSData(26, 64.42f, 67.42f, "你的手指会很快学会找到回家的路"));
            intro_lefthand_cn.Add(new VSData(27, 67.42f, 69.28f, "通过感觉按键上的凸起"));
            intro_lefthand_cn.Add(new VSData(28, 69.28f, 71.8f, "打字速度快的人会忘记键盘的存在"));
            intro_lefthand_cn.Add(new VSData(29, 71.8f, 73.92f, "甚至没有意识到他们的手指在工作"));
            intro_lefthand_cn.Add(new VSData(30, 73.92f, 76.22f, "他们感觉自己和电脑融为一体"));
            intro_lefthand_cn.Add(new VSData(31, 76.22f, 77.32f, "经过一段时间的练习"));
            // 81.10f and 81.1f are the same float value, so the trailing zero does not change the
            // window or the shared edge with the next entry.
            intro_lefthand_cn.Add(new VSData(32, 77.32f, 81.10f, "你会开始感觉到电脑变成了你身体的一部分"));
            intro_lefthand_cn.Add(new VSData(33, 81.10f, 83.10f, "大脑完全可以控制一切"));
            // The last window ends at 85.10. A later time such as 90 fails every entry and returns
            // an empty string, just like a time before the first window.
            intro_lefthand_cn.Add(new VSData(34, 83.10f, 85.10f, "让我们开始吧"));

            // Same 34 windows as the Chinese list above, entry for entry. For this video alone, a
            // given time lands on the same sequence number in either language, so switching
            // language mid-playback swaps one text for its counterpart.
            intro_lefthand_en = new List<VSData>();
            intro_lefthand_en.Add(new VSData(1, 0, 1.5f, "so"));
            intro_lefthand_en.Add(new VSData(2, 1.5f, 3.5f, "I hear you want to type like a pro"));
            intro_lefthand_en.Add(new VSData(3, 3.8f, 6.64f, "let's start by setting up your finger position"));
            intro_lefthand_en.Add(new VSData(4, 6.64f, 10.54f, "look at the F G H and J keys on your keyboard"));
            intro_lefthand_en.Add(new VSData(5, 10.54f, 13.54f, "do you see the bumps on the F and J keys"));
            intro_lefthand_en.Add(new VSData(6, 13.54f, 17.78f, "close your eyes and feel for the bumps use your index and pinky fingers"));
            intro_lefthand_en.Add(new VSData(7, 17.78f, 20.52f, "take your time, but don't look"));
            intro_lefthand_en.Add(new VSData(8, 20.52f, 22.52f, "did you get it"));
            intro_lefthand_en.Add(new VSData(9, 22.52f, 26.96f, "your index and pinky finger should always find way back to the J and F keys"));
            intro_lefthand_en.Add(new VSData(10, 26.96f, 28.2f, "by feeling for the bumps"));
            intro_lefthand_en.Add(new VSData(11, 28.2f, 33.2f, "now curl your fingers and bring your other fingers on the two keys in between F and J"));
            intro_lefthand_en.Add(new VSData(12, 33.2f, 36.24f, "this is called the home row position"));
            intro_lefthand_en.Add(new VSData(13, 36.78f, 38.02f, "for example"));
            intro_lefthand_en.Add(new VSData(14, 38.02f, 39.2f, "to type the letter U"));
            intro_lefthand_en.Add(new VSData(15, 39.2f, 43.76f, "your index finger were travel up one key and quickly return to the bump on the J key"));
            intro_lefthand_en.Add(new VSData(16, 43.76f, 45.5f, "to  make it easier"));
            intro_lefthand_en.Add(new VSData(17, 45.58f, 47.76f, "shift the keyboard to left of your body"));
            intro_lefthand_en.Add(new VSData(18, 47.76f, 49.84f, "so your arm doesn't have to bends much"));
            intro_lefthand_en.Add(new VSData(19, 49.84f, 52.56f, "if you can, try to use a smaller keyboard"));
            intro_lefthand_en.Add(new VSData(20, 52.56f, 54.2f, "the keys are close together"));
            intro_lefthand_en.Add(new VSData(21, 54.2f, 55.32f, "ok"));
            intro_lefthand_en.Add(new VSData(22, 55.33f, 56.44f, "before we start"));
            intro_lefthand_en.Add(new VSData(23, 56.44f, 59.56f, "there is only one rule you must follow"));
            intro_lefthand_en.Add(new VSData(24, 59.56f, 62.98f, "never ever look at keyboard when typing"));
            intro_lefthand_en.Add(new VSData(25, 62.98f, 64.42f, "if you follow this rule"));
            intro_lefthand_en.Add(new VSData(26, 64.42f, 67.42f, "your fingers will quickly learned find the way home"));
            intro_lefthand_en.Add(new VSData(27, 67.42f, 69.28f, "by feeling to the bumps"));
            intro_lefthand_en.Add(new VSData(28, 69.28f, 71.8f, "fast typists forget the keyboard"));
            intro_lefthand_en.Add(new VSData(29, 71.8f, 73.92f, "and don't even realize their fingers are at work"));
            intro_lefthand_en.Add(new VSData(30, 73.92f, 76.22f, "they feel one with the computer"));
            intro_lefthand_en.Add(new VSData(31, 76.22f, 77.32f, "after some practice"));
            intro_lefthand_en.Add(new VSData(32, 77.32f, 81.10f, "you'll start feeling it to the computer become a part of your body"));
            intro_lefthand_en.Add(new VSData(33, 81.10f, 83.10f, "and your mind is in full control"));
            // Ends at 85.10, as the Chinese table does, so neither language shows a caption past
            // that point.
            intro_lefthand_en.Add(new VSData(34, 83.10f, 85.10f, "lets get started"));



            // sit_straight video subtitle data
            sit_straight_cn = new List<VSData>();
            // The Chinese table starts at 0 but the English one at 0.536. At 0.3 the Chinese list
            // returns this entry and the English list returns an empty string.
            sit_straight_cn.Add(new VSData(1, 0f, 3.256f, "你是否注意到打字与坐姿是息息相关的呢"));
            sit_straight_cn.Add(new VSData(2, 3.256f, 5.503f, "我们，很多人，或者说大多数人，"));
            sit_straight_cn.Add(new VSData(3, 5.503f, 8.153f, "每天会在电脑前花费几分钟到几小时的时间"));
            sit_straight_cn.Add(new VSData(4, 8.153f, 11.031f, "事实上，很多人平均每天"));
            sit_straight_cn.Add(new VSData(5, 11.031f, 13.261f, "在电脑前花费的时间"));
            // Entry 6 ends at 16.261 and entry 7 starts at 16.431, leaving about 0.17 with no
            // caption. In the English table the matching gap runs from 16.231 to 16.461.
            sit_straight_cn.Add(new VSData(6, 13.261f, 16.261f, "为八个半小时"));
            sit_straight_cn.Add(new VSData(7, 16.431f, 19.211f, "正因为我们每天坐在电脑前的时间很长"));
            sit_straight_cn.Add(new VSData(8, 19.211f, 21.191f, "我们更需要保持良好的坐姿"));
            sit_straight_cn.Add(new VSData(9, 21.262f, 24.175f, "姿势是我们进行活动时保持平衡的身体状态"));
            sit_straight_cn.Add(new VSData(10, 24.175f, 27.775f, "当我们提到活动时，我们通常会想到跑步或游泳等项目"));
            sit_straight_cn.Add(new VSData(11, 27.775f, 29.775f, "其实坐着也是一项身体活动"));
            sit_straight_cn.Add(new VSData(12, 30.021f, 32.262f, "坏的坐姿有损健康"));
            sit_straight_cn.Add(new VSData(13, 32.262f, 34.832f, "它可能引起头痛、腰酸和背痛"));
            sit_straight_cn.Add(new VSData(14, 34.832f, 35.932f, "即使你离开电脑"));
            sit_straight_cn.Add(new VSData(15, 35.932f, 37.622f, "这些疼痛也会持续"));
            sit_straight_cn.Add(new VSData(16, 37.650f, 39.470f, "这些症状在一天内就可能产生"));
            sit_straight_cn.Add(new VSData(17, 39.504f, 43.504f, "如果你长期保持不良坐姿，你的身体会受到严重的损伤"));
            sit_straight_cn.Add(new VSData(18, 43.524f, 45.507f, "甚至需要进行手术治疗"));
            sit_straight_cn.Add(new VSData(19, 45.564f, 48.954f, "而好的坐姿，在保证健康的同时，还能帮助我们提高注意力"));
            sit_straight_cn.Add(new VSData(20, 48.954f, 50.760f, "从而提高学习和工作的质量"));
            sit_straight_cn.Add(new VSData(21, 50.760f, 52.773f, "好的姿势还可以预防肌肉酸痛"));
            // Worked comparison at 54.7: here entry 22 (52.773 to 56.843) matches. The English
            // list finds nothing, since its entry 21 ends at 54.544 and its entry 22 starts at
            // 54.843.
            sit_straight_cn.Add(new VSData(22, 52.773f, 56.843f, "让我们的身体感到轻松愉快"));
            sit_straight_cn.Add(new VSData(23, 56.935f, 60.825f, "现在让我们一起练习好坐姿吧"));
            sit_straight_cn.Add(new VSData(24, 60.834f, 61.984f, "你准备好了吗？"));
            sit_straight_cn.Add(new VSData(25, 61.984f, 63.024f, "开始啦！"));
            sit_straight_cn.Add(new VSData(26, 63.043f, 65.163f, "假装你坐在一家高档的餐厅里"));
            sit_straight_cn.Add(new VSData(27, 65.331f, 68.576f, "坐直，不要驼背，也不要耸肩"));
            sit_straight_cn.Add(new VSData(28, 68.576f, 72.036f, "直视前方，确保你的眼睛正视显示屏"));
            sit_straight_cn.Add(new VSData(29, 72.036f, 74.726f, "就好像看着桌子对面坐着的人一样"));
            sit_straight_cn.Add(new VSData(30, 74.930f, 77.860f, "你不需要抬头或低头"));
            sit_straight_cn.Add(new VSData(31, 78.036f, 81.016f, "你可以调整椅子的高度或是显示屏的倾斜度"));
            sit_straight_cn.Add(new VSData(32, 81.214f, 84.874f, "如果你的脚不能触地，请将脚放置在小板凳或小踏板上"));
            sit_straight_cn.Add(new VSData(33, 85.052f, 87.862f, "不要将前臂放在桌子或扶手上"));
            sit_straight_cn.Add(new VSData(34, 87.982f, 90.162f, "你的手腕应该正好悬在键盘之上"));
            sit_straight_cn.Add(new VSData(35, 90.162f, 91.282f, "而不会接触到键盘"));
            sit_straight_cn.Add(new VSData(36, 91.282f, 94.292f, "请将你的胳膊保持成L形"));
            sit_straight_cn.Add(new VSData(37, 94.342f, 95.942f, "现在让我们开始工作吧！"));
            // At 100.0 this entry 38 (96.031 to 101.711) matches in Chinese, while English returns
            // its entry 39 (98.881 to 101.481). The sequence numbers of the two languages drift
            // apart from here on.
            sit_straight_cn.Add(new VSData(38, 96.031f, 101.711f, "无论你是使用台式电脑、笔记本电脑或是平板电脑"));
            sit_straight_cn.Add(new VSData(39, 101.711f, 105.291f, "都请记得：每十五分钟检查一次你的姿势"));
            sit_straight_cn.Add(new VSData(40, 105.369f, 107.669f, "一旦发现不良坐姿"));
            sit_straight_cn.Add(new VSData(41, 107.669f, 109.499f, "请及时进行调整"));
            sit_straight_cn.Add(new VSData(42, 109.539f, 111.009f, "你的身体将会感谢你"));
            sit_straight_cn.Add(new VSData(43, 111.258f, 113.878f, "每小时进行一些短暂的休息也很重要"));
            sit_straight_cn.Add(new VSData(44, 114.076f, 116.396f, "请不要忘记"));
            // The final Chinese window ends at 119.655. Between 118.845 and 119.655 only the
            // Chinese language gets text; after that, both return an empty string.
            sit_straight_cn.Add(new VSData(45, 116.595f, 119.655f, "抬头挺胸，保持良好的坐姿"));

            // 46 entries against 45 in Chinese, with different windows. At 7.0 both languages
            // return entry 3. At 7.83 Chinese still returns entry 3 (5.503 to 8.153), but this
            // list returns nothing, because its entry 3 ends at 7.813 and entry 4 starts at 7.849.
            sit_straight_en = new List<VSData>();
            // Opens at 0.536, not 0, so the first half-unit of playback has no English caption.
            sit_straight_en.Add(new VSData(1, 0.536f, 3.286f, "Ever notice how typing and sitting go hand-in-hand?"));
            sit_straight_en.Add(new VSData(2, 3.463f, 6.673f, "Most of us spend a few minutes to a few hours each day"));
            sit_straight_en.Add(new VSData(3, 6.673f, 7.813f, "in front of the computer"));
            sit_straight_en.Add(new VSData(4, 7.849f, 10.359f, "Some of us, well, quite a bit more"));
            // At 10.5 this list falls in the gap between entry 4's end at 10.359 and this start at
            // 10.791, so it returns an empty string. The Chinese list returns its entry 4 (8.153
            // to 11.031) there.
            sit_straight_en.Add(new VSData(5, 10.791f, 14.231f, "In fact, the average American spends 8 1/2 hours"));
            sit_straight_en.Add(new VSData(6, 14.231f, 16.231f, "in front of the computer every day"));
            sit_straight_en.Add(new VSData(7, 16.461f, 19.211f, "Because we spend so much time sitting behind a computer"));
            sit_straight_en.Add(new VSData(8, 19.211f, 20.941f, "we need to keep our posture in mind"));
            sit_straight_en.Add(new VSData(9, 21.292f, 24.142f, "Posture is the way we hold our body when performing an activity"));
            sit_straight_en.Add(new VSData(10, 24.495f, 26.385f, "While activities like running or swimming"));
            sit_straight_en.Add(new VSData(11, 26.385f, 29.645f, "might be the first to come to mind, sitting is also an activity"));
            sit_straight_en.Add(new VSData(12, 30.131f, 32.271f, "Bad posture when sitting can be harmful"));
            sit_straight_en.Add(new VSData(13, 32.362f, 34.672f, "It leads to headaches, sore backs and muscles"));
            sit_straight_en.Add(new VSData(14, 34.672f, 36.502f, "and even pain after you stand up"));
            sit_straight_en.Add(new VSData(15, 36.502f, 37.562f, "and leave your computer"));
            sit_straight_en.Add(new VSData(16, 37.700f, 39.470f, "And that's just after one day"));
            sit_straight_en.Add(new VSData(17, 39.614f, 43.384f, "If you keep the same bad posture for years, you can get seriously hurt"));
            sit_straight_en.Add(new VSData(18, 43.717f, 45.357f, "and might even need surgery"));
            sit_straight_en.Add(new VSData(19, 45.754f, 48.744f, "Good posture, on the other hand, helps improve our concentration"));
            sit_straight_en.Add(new VSData(20, 48.950f, 50.640f, "letting us work longer and harder"));
            sit_straight_en.Add(new VSData(21, 50.724f, 54.544f, "It also prevents sore muscles, leading us to feel happier and healthier"));
            sit_straight_en.Add(new VSData(22, 54.843f, 56.843f, "both at and away from the computer"));
            sit_straight_en.Add(new VSData(23, 57.305f, 60.825f, "Now that we're all sitting, let's practice good posture together"));
            sit_straight_en.Add(new VSData(24, 60.994f, 61.994f, "Are you ready?"));
            sit_straight_en.Add(new VSData(25, 62.004f, 63.014f, "OK"));
            sit_straight_en.Add(new VSData(26, 63.093f, 65.163f, "Pretend you're at a fancy restaurant"));
            sit_straight_en.Add(new VSData(27, 65.442f, 69.552f, "Sit straight, don't slouch or slump, look straight ahead"));
            sit_straight_en.Add(new VSData(28, 69.816f, 72.116f, "make sure your eyes look directly into your monitor"));
            sit_straight_en.Add(new VSData(29, 72.116f, 74.726f, "the same way you would look at someone across the table from you"));
            sit_straight_en.Add(new VSData(30, 75.090f, 77.800f, "You don't want to have to point your head up or down"));
            sit_straight_en.Add(new VSData(31, 78.206f, 80.706f, "Adjust the height of your seat or your screen if you need to"));
            sit_straight_en.Add(new VSData(32, 81.214f, 84.434f, "If your feet don't reach the ground, make sure to use a foot rest"));
            sit_straight_en.Add(new VSData(33, 85.052f, 87.862f, "Don't rest your forearms on the desk or armrests"));
            sit_straight_en.Add(new VSData(34, 87.982f, 90.162f, "Your wrists should hover just above the keyboard"));
            sit_straight_en.Add(new VSData(35, 90.162f, 91.282f, "without touching it"));
            sit_straight_en.Add(new VSData(36, 91.282f, 94.102f, "Keep those elbows at right angles in the shape of an L"));
            sit_straight_en.Add(new VSData(37, 94.542f, 95.942f, "Now you're ready to work"));
            sit_straight_en.Add(new VSData(38, 96.031f, 98.881f, "These tips are good to keep in mind, whether you use a desktop"));
            sit_straight_en.Add(new VSData(39, 98.881f, 101.481f, "laptop, or even a tablet"));
            sit_straight_en.Add(new VSData(40, 102.176f, 105.156f, "Remember to check your posture every 15 minutes"));
            sit_straight_en.Add(new VSData(41, 105.459f, 108.399f, "If you notice you are slouching or slumping, take a moment"));
            sit_straight_en.Add(new VSData(42, 108.399f, 109.539f, "to fix your posture"));
            sit_straight_en.Add(new VSData(43, 109.539f, 111.009f, "Your body will thank you."));
            sit_straight_en.Add(new VSData(44, 111.258f, 113.718f, "Taking a short break every hour also helps"));
            sit_straight_en.Add(new VSData(45, 114.076f, 116.706f, "In case you ever forget, try to remember this"));
            // The last English window ends at 118.845, earlier than the Chinese table's end.
            sit_straight_en.Add(new VSData(46, 116.925f, 118.845f, "sit straight, be healthy"));


            // Think Ideas video subtitle data
            think_ideas_cn = new List<VSData>();
            // Starts at 0.493 while the English table starts at 0.653. At 0.6 the Chinese lookup
            // passes here (0.493 < 0.6 < 3.063), and the English lookup fails every entry and
            // returns an empty string.
            think_ideas_cn.Add(new VSData(1, 0.493f, 3.063f, "你知道我们每个人都有超能力吗？"));
            think_ideas_cn.Add(new VSData(2, 3.063f, 4.826f, "它被称为肌肉记忆。"));
            think_ideas_cn.Add(new VSData(3, 4.826f, 7.681f, "听起来可能不那么神奇，不是像超人那样可以飞翔，"));
            think_ideas_cn.Add(new VSData(4, 7.681f, 11.425f, "或者拥有X射线般的视力，但它依然是一种超能力。"));
            think_ideas_cn.Add(new VSData(5, 11.425f, 14.044f, "你看，我们的肌肉可以通过惊人的方式"));
            think_ideas_cn.Add(new VSData(6, 14.044f, 16.158f, "来协助我们的各种身体活动。"));
            think_ideas_cn.Add(new VSData(7, 16.158f, 18.441f, "例如，当你走路时，你不必考虑"));
            // Chinese entry 7 ends at 18.441 and entry 8 takes over, but English entry 7 runs on
            // to 19.241. At 19.0, Chinese returns entry 8 and English returns entry 7, so the
            // texts split the narration differently.
            think_ideas_cn.Add(new VSData(8, 18.441f, 21.698f, "如何抬起双腿，也不必考虑如何把它们放回去。"));
            think_ideas_cn.Add(new VSData(9, 21.698f, 22.849f, "你的身体就可以完成这些活动。"));
            think_ideas_cn.Add(new VSData(10, 22.849f, 25.703f, "那是因为我们的肌肉记忆在处理这些细节，"));
            think_ideas_cn.Add(new VSData(11, 25.703f, 28.211f, "让我们的头脑能更好地思考"));
            think_ideas_cn.Add(new VSData(12, 28.211f, 29.407f, "如何到达我们想去的地方。"));
            think_ideas_cn.Add(new VSData(13, 29.407f, 30.683f, "吃东西的时候也一样，"));
            think_ideas_cn.Add(new VSData(14, 30.683f, 34.613f, "你不必考虑如何把食物放进嘴巴，也不必考虑如何咀嚼和吞咽。"));
            // At 34.7 Chinese matches this entry 15 (34.613 to 38.028), while English matches its
            // entry 15 (32.543 to 34.819). The sequence numbers agree here, but they cover
            // different stretches of time.
            think_ideas_cn.Add(new VSData(15, 34.613f, 38.028f, "想象一下，如果你可以用肌肉记忆来进行打字的话"));
            think_ideas_cn.Add(new VSData(16, 38.028f, 39.323f, "那多酷呀！"));
            think_ideas_cn.Add(new VSData(17, 39.323f, 42.242f, "让我告诉你一个秘密，你可以！"));
            think_ideas_cn.Add(new VSData(18, 42.242f, 45.133f, "就像一个篮球运动员进行肌肉训练来帮助他在赛场上出色表现。"));
            think_ideas_cn.Add(new VSData(19, 45.133f, 48.495f, "你也可以通过肌肉训练来帮助你打字。"));
            think_ideas_cn.Add(new VSData(20, 48.495f, 51.097f, "这可以让你在有限的时间内完成更多的工作，"));
            think_ideas_cn.Add(new VSData(21, 51.097f, 53.238f, "比如按时完成作业。"));
            think_ideas_cn.Add(new VSData(22, 53.238f, 56.260f, "像处理所有新事物一样，你一开始会犯错误，"));
            think_ideas_cn.Add(new VSData(23, 56.260f, 57.376f, "但通过练习你会变得更好。"));
            think_ideas_cn.Add(new VSData(24, 57.376f, 59.261f, "当你开始形成肌肉记忆，"));
            think_ideas_cn.Add(new VSData(25, 59.261f, 61.818f, "你的打字速度可能会飞起来。"));
            think_ideas_cn.Add(new VSData(26, 61.818f, 63.345f, "如果你看着键盘打字，"));
            think_ideas_cn.Add(new VSData(27, 63.345f, 64.515f, "用眼睛搜索每个字母，"));
            think_ideas_cn.Add(new VSData(28, 64.515f, 66.490f, "你会建立错误的肌肉记忆，"));
            think_ideas_cn.Add(new VSData(29, 66.490f, 69.764f, "然后你的打字速度会变得很慢。"));
            think_ideas_cn.Add(new VSData(30, 69.764f, 72.072f, "所以请使用你的双手进行盲打，"));
            think_ideas_cn.Add(new VSData(31, 72.072f, 75.454f, "让你的大脑专注于怎样使用正确的指法。"));
            think_ideas_cn.Add(new VSData(32, 75.454f, 78.032f, "通过练习，你会拥有不错的超能力，难道不是吗？"));
            // The previous window ends at 79.379 and this one starts at 79.429, a 0.05 gap with no
            // Chinese caption. The English table has no gap at this point.
            think_ideas_cn.Add(new VSData(33, 78.032f, 79.379f, "最好的消息是，"));
            think_ideas_cn.Add(new VSData(34, 79.429f, 82.472f, "通过练习你会变得越来越好！"));

            // 35 entries against 34 in Chinese; both tables end at 82.472.
            think_ideas_en = new List<VSData>();
            think_ideas_en.Add(new VSData(1, 0.653f, 3.063f, "Did you know each of us has a super power?"));
            think_ideas_en.Add(new VSData(2, 3.063f, 4.826f, "It's called muscle memory."));
            // The lookup returns each string exactly as written here, with no trimming or
            // reformatting, so the spacing inside these literals is what reaches the caller.
            think_ideas_en.Add(new VSData(3, 4.826f, 7.681f, "It might not sound as coolas flying like Superman"));
            think_ideas_en.Add(new VSData(4, 7.681f, 11.425f, "or having x-ray vision,but it is a sort of super power."));
            think_ideas_en.Add(new VSData(5, 11.425f, 14.044f, "You see, our muscleshave an amazing way of letting our"));
            think_ideas_en.Add(new VSData(6, 14.044f, 16.158f, "bodies do difficult work."));
            think_ideas_en.Add(new VSData(7, 16.158f, 19.241f, "For example, when you walkyou don't think about raising"));
            think_ideas_en.Add(new VSData(8, 19.241f, 21.698f, "one leg after the otherand then putting them back down,"));
            think_ideas_en.Add(new VSData(9, 21.698f, 22.849f, "you just do it."));
            think_ideas_en.Add(new VSData(10, 22.849f, 25.703f, "That's because muscle memorytakes care of those details,"));
            think_ideas_en.Add(new VSData(11, 25.703f, 28.211f, "letting our minds focuson exactly how to get"));
            think_ideas_en.Add(new VSData(12, 28.211f, 29.407f, "where we are going."));
            think_ideas_en.Add(new VSData(13, 29.407f, 30.693f, "Same thing when you eat."));
            think_ideas_en.Add(new VSData(14, 30.693f, 32.543f, "You don't think aboutfeeding your face,"));
            think_ideas_en.Add(new VSData(15, 32.543f, 34.819f, "chewing and swallowing,you just do it."));
            think_ideas_en.Add(new VSData(16, 34.819f, 38.078f, "Imagine how cool it would beif you could use muscle memory"));
            think_ideas_en.Add(new VSData(17, 38.078f, 39.393f, "to help when typing."));
            think_ideas_en.Add(new VSData(18, 39.393f, 42.242f, "I'll let you in on a secret, you can!"));
            think_ideas_en.Add(new VSData(19, 42.242f, 45.133f, "Just like a basketball playertrains his muscles to focus on his game,"));
            think_ideas_en.Add(new VSData(20, 45.133f, 48.495f, "you can train your muscles to typewithout much thinking about it."));
            think_ideas_en.Add(new VSData(21, 48.495f, 51.097f, "This allows your mindto focus on other tasks,"));
            think_ideas_en.Add(new VSData(22, 51.097f, 53.238f, "such as completing your homework on time."));
            think_ideas_en.Add(new VSData(23, 53.238f, 56.260f, "Like all new thingsyou'll make mistakes at first,"));
            think_ideas_en.Add(new VSData(24, 56.260f, 57.376f, "but you'll get better."));
            think_ideas_en.Add(new VSData(25, 57.376f, 59.261f, "After a while muscle memory kicks in"));
            think_ideas_en.Add(new VSData(26, 59.261f, 61.818f, "and there's no tellinghow high you can fly."));
            think_ideas_en.Add(new VSData(27, 61.818f, 63.345f, "Because if you look at your keyboard"));
            think_ideas_en.Add(new VSData(28, 63.345f, 64.515f, "searching for each letter,"));
            think_ideas_en.Add(new VSData(29, 64.515f, 66.490f, "you'll build the wrong muscle memory"));
            think_ideas_en.Add(new VSData(30, 66.490f, 69.764f, "and your typing will be really,really slow."));
            think_ideas_en.Add(new VSData(31, 69.764f, 72.072f, "So just let your handsdo the typing and let your mind"));
            think_ideas_en.Add(new VSData(32, 72.072f, 75.454f, "focus on what it is supposedto be doing, thinking."));
            // English entry 33 ends at 77.852, while Chinese entry 32 runs to 78.032. At 77.9 the
            // Chinese list returns entry 32 and this list returns entry 34 (77.852 to 81.249).
            think_ideas_en.Add(new VSData(33, 75.454f, 77.852f, "Not a bad super power to have,wouldn't you say?"));
            think_ideas_en.Add(new VSData(34, 77.852f, 81.249f, "The best news is,the more you practice the easier"));
            // Ends at 82.472, the same value as the Chinese table's last window.
            think_ideas_en.Add(new VSData(35, 81.249f, 82.472f, "it will get."));


            // history_of_qwerty video subtitle data
            history_of_qwerty_cn = new List<VSData>();
            // Both languages start this video at 0.201, so any time up to and including 0.201
            // returns an empty string in either language.
            history_of_qwerty_cn.Add(new VSData(1, 0.201f, 2.468f, "猜猜看哪一个是先出现的？"));
            // Chinese entry 2 ends at 4.612 and English entry 2 ends at 4.672. At 4.65 Chinese
            // returns entry 3 and English returns entry 2.
            history_of_qwerty_cn.Add(new VSData(2, 2.468f, 4.612f, "键盘还是电脑？"));
            history_of_qwerty_cn.Add(new VSData(3, 4.612f, 6.332f, "这个答案可能会让你大吃一惊。"));
            history_of_qwerty_cn.Add(new VSData(4, 6.332f, 7.888f, "键盘比个人电脑早出现"));
            history_of_qwerty_cn.Add(new VSData(5, 7.888f, 10.093f, "整整一百年。"));
            history_of_qwerty_cn.Add(new VSData(6, 10.093f, 13.837f, "第一台个人电脑的出现大约在四十年前，"));
            // Chinese entry 7 ends at 17.968, English entry 7 at 17.768, and both entry 8s start
            // at 18.301. At 17.9 Chinese returns entry 7 and English returns nothing.
            history_of_qwerty_cn.Add(new VSData(7, 13.837f, 17.968f, "而在此之前键盘已经出现了一百年。"));
            history_of_qwerty_cn.Add(new VSData(8, 18.301f, 20.034f, "设计出QWERTY键盘的"));
            history_of_qwerty_cn.Add(new VSData(9, 20.034f, 22.741f, "是一位来自Wisconsin的报纸编辑。"));
            history_of_qwerty_cn.Add(new VSData(10, 22.741f, 24.507f, "名叫Christopher Latham Sholes。"));
            history_of_qwerty_cn.Add(new VSData(11, 24.507f, 27.985f, "这个键盘跟1867年第一台打字机一起出现。"));
            history_of_qwerty_cn.Add(new VSData(12, 27.985f, 31.471f, "那是在美国内战仅仅两年以后。"));
            history_of_qwerty_cn.Add(new VSData(13, 31.471f, 34.761f, "名为E. Remington的武器制造商和他的儿子们"));
            history_of_qwerty_cn.Add(new VSData(14, 34.761f, 37.294f, "开始寻找新的赚钱方式。"));
            history_of_qwerty_cn.Add(new VSData(15, 37.294f, 39.384f, "他们购买了第一台打字机，"));
            // Chinese entries 16 and 17 share the edge 41.357. In English, entry 16 ends at 41.297
            // and entry 17 starts at 41.387, so at 41.35 Chinese returns entry 16 and English
            // returns an empty string.
            history_of_qwerty_cn.Add(new VSData(16, 39.384f, 41.357f, "并在几年后开始销售它。"));
            history_of_qwerty_cn.Add(new VSData(17, 41.357f, 43.698f, "于是QWERTY键盘诞生了。"));
            history_of_qwerty_cn.Add(new VSData(18, 43.698f, 46.056f, "QWERTY这个名字来自"));
            history_of_qwerty_cn.Add(new VSData(19, 46.056f, 48.624f, "键盘上的最前面的六个键。"));
            history_of_qwerty_cn.Add(new VSData(20, 48.624f, 50.323f, "你有没有想过为什么这些按键"));
            history_of_qwerty_cn.Add(new VSData(21, 50.323f, 51.944f, "不是按照英文字母顺序排列的？"));
            history_of_qwerty_cn.Add(new VSData(22, 51.944f, 53.802f, "这个设计看起来很乱，"));
            history_of_qwerty_cn.Add(new VSData(23, 53.802f, 55.599f, "好像有人故意把字母混在一起，"));
            history_of_qwerty_cn.Add(new VSData(24, 55.599f, 57.871f, "只是为了让每个键更难找到。"));
            history_of_qwerty_cn.Add(new VSData(25, 57.871f, 61.324f, "实际上，QWERTY布局是经过精心设计，"));
            history_of_qwerty_cn.Add(new VSData(26, 61.324f, 64.224f, "用来防止机械部件之间的互相干扰。"));
            history_of_qwerty_cn.Add(new VSData(27, 64.224f, 67.100f, "你看，打字机，不像现代键盘，"));
            history_of_qwerty_cn.Add(new VSData(28, 67.100f, 70.698f, "使用分开的机械零件，分别对应每个按键。"));
            history_of_qwerty_cn.Add(new VSData(29, 70.698f, 72.194f, "在打字机上，"));
            history_of_qwerty_cn.Add(new VSData(30, 72.194f, 73.908f, "如果有人按下两个彼此相邻的按键，"));
            history_of_qwerty_cn.Add(new VSData(31, 73.908f, 76.134f, "这两个按键有时会卡住。"));
            history_of_qwerty_cn.Add(new VSData(32, 76.134f, 78.779f, "现代键盘的出现"));
            history_of_qwerty_cn.Add(new VSData(33, 78.779f, 81.983f, "使得按键之间的互相干扰不再是问题。"));
            history_of_qwerty_cn.Add(new VSData(34, 81.983f, 85.953f, "此后出现了一些新型的键盘布局，"));
            history_of_qwerty_cn.Add(new VSData(35, 85.953f, 88.299f, "比如DVORAK和Colemak等人体工学键盘。"));
            history_of_qwerty_cn.Add(new VSData(36, 88.299f, 90.420f, "据说这些键盘可以减少手指的工作量。"));
            // At 94.0 this Chinese entry 37 (90.420 to 94.672) matches, while English returns
            // entry 38 (93.612 to 95.345). The English table spreads this part of the narration
            // over one more entry.
            history_of_qwerty_cn.Add(new VSData(37, 90.420f, 94.672f, "然而QWERTY仍然是最受欢迎的键盘布局。"));
            history_of_qwerty_cn.Add(new VSData(38, 94.672f, 100.034f, "140年前因机械问题而导致的通用键盘布局，"));
            // The Chinese table ends at 103.741, later than the English 102.791, so only Chinese
            // has text between those two times.
            history_of_qwerty_cn.Add(new VSData(39, 100.034f, 103.741f, "却影响了现在人们使用科技的习惯，这是不是很有趣？"));

            // 40 entries against 39 in Chinese. Its tail differs most: entries 37 to 40 cover what
            // Chinese covers with 37 to 39.
            history_of_qwerty_en = new List<VSData>();
            history_of_qwerty_en.Add(new VSData(1, 0.201f, 2.468f, "Which one do you think came first?"));
            history_of_qwerty_en.Add(new VSData(2, 2.468f, 4.672f, "The keyboard or the computer?"));
            history_of_qwerty_en.Add(new VSData(3, 4.672f, 6.332f, "The answer may surprise you."));
            history_of_qwerty_en.Add(new VSData(4, 6.332f, 7.888f, "The keyboard beat personal computers"));
            history_of_qwerty_en.Add(new VSData(5, 7.888f, 10.603f, "by a whopping 100 years."));
            history_of_qwerty_en.Add(new VSData(6, 10.603f, 13.837f, "The first personal computer was createdabout forty years ago,"));
            history_of_qwerty_en.Add(new VSData(7, 13.837f, 17.768f, "but the keyboard has been aroundfor even one hundred years longer."));
            history_of_qwerty_en.Add(new VSData(8, 18.301f, 20.034f, "The first QWERTY keyboard was designed"));
            history_of_qwerty_en.Add(new VSData(9, 20.034f, 22.741f, "by a clever newspaper editorfrom Milwaukee,"));
            history_of_qwerty_en.Add(new VSData(10, 22.741f, 24.507f, "named Christopher Latham Sholes,"));
            history_of_qwerty_en.Add(new VSData(11, 24.507f, 27.985f, "as part of the first typewriter in 1867."));
            history_of_qwerty_en.Add(new VSData(12, 27.985f, 31.471f, "That is just two yearsafter the end of the civil war."));
            history_of_qwerty_en.Add(new VSData(13, 31.471f, 34.761f, "A weapons manufacturernamed E. Remington and Sons"));
            history_of_qwerty_en.Add(new VSData(14, 34.761f, 37.294f, "was looking for new waysto make money after the war."));
            history_of_qwerty_en.Add(new VSData(15, 37.294f, 39.384f, "They purchased the first typewriter"));
            history_of_qwerty_en.Add(new VSData(16, 39.384f, 41.297f, "and began selling it a few years later."));
            history_of_qwerty_en.Add(new VSData(17, 41.387f, 43.698f, "The QWERTY keyboard was born."));
            history_of_qwerty_en.Add(new VSData(18, 43.698f, 46.056f, "The name QWERTY comes from the placement"));
            history_of_qwerty_en.Add(new VSData(19, 46.056f, 48.624f, "of the first six keys on the keyboard."));
            history_of_qwerty_en.Add(new VSData(20, 48.624f, 50.603f, "Have you ever wonderedwhy the order of the keys"));
            history_of_qwerty_en.Add(new VSData(21, 50.603f, 51.944f, "is not alphabetical?"));
            history_of_qwerty_en.Add(new VSData(22, 51.944f, 53.802f, "It really looks like a mess,"));
            history_of_qwerty_en.Add(new VSData(23, 53.802f, 55.429f, "as if someone jumbled them together"));
            history_of_qwerty_en.Add(new VSData(24, 55.429f, 57.871f, "just to make it harder to find each key."));
            history_of_qwerty_en.Add(new VSData(25, 57.871f, 61.324f, "In fact, the QWERTY layoutwas very carefully designed"));
            history_of_qwerty_en.Add(new VSData(26, 61.324f, 64.224f, "to prevent the mechanical partsfrom jamming together."));
            history_of_qwerty_en.Add(new VSData(27, 64.224f, 67.100f, "You see, typewriters,unlike modern keyboards,"));
            history_of_qwerty_en.Add(new VSData(28, 67.100f, 70.698f, "use large mechanical partsto press ink down on paper."));
            history_of_qwerty_en.Add(new VSData(29, 70.698f, 72.194f, "If someone pressed down keys"));
            history_of_qwerty_en.Add(new VSData(30, 72.194f, 73.908f, "that were next to each otheron the typewriter,"));
            history_of_qwerty_en.Add(new VSData(31, 73.908f, 76.134f, "the parts would sometimes get jammed."));
            history_of_qwerty_en.Add(new VSData(32, 76.134f, 79.699f, "Jamming is no longer an issue todaybecause modern devices"));
            history_of_qwerty_en.Add(new VSData(33, 79.699f, 81.983f, "do not have the sameclunky mechanical parts."));
            history_of_qwerty_en.Add(new VSData(34, 81.983f, 85.953f, "More recently some inventorshave designed new clever layouts,"));
            history_of_qwerty_en.Add(new VSData(35, 85.953f, 88.299f, "such as DVORAK and Colemak"));
            history_of_qwerty_en.Add(new VSData(36, 88.299f, 90.420f, "that claim to make your handsdo less work."));
            history_of_qwerty_en.Add(new VSData(37, 90.420f, 93.612f, "Yet QWERTY remains the most popularkeyboard layout"));
            history_of_qwerty_en.Add(new VSData(38, 93.612f, 95.345f, "in English speaking countries."));
            history_of_qwerty_en.Add(new VSData(39, 95.345f, 98.264f, "Isn't it interesting how a solutionto a mechanical problem"));
            // The last English window ends at 102.791.
            history_of_qwerty_en.Add(new VSData(40, 98.264f, 102.791f, "from 140 years agodetermines how we use technology today?"));


            // Taking a break video subtitle data
            take_break_cn = new List<VSData>();
            // Starts at 0.509, while English starts at 1.159. At 1.0 Chinese returns this entry
            // and English returns an empty string.
            take_break_cn.Add(new VSData(1, 0.509f, 2.388f, "你听说过"));
            take_break_cn.Add(new VSData(2, 2.388f, 4.908f, "“物极必反”吗？"));
            take_break_cn.Add(new VSData(3, 4.908f, 8.177f, "好。让我们以冰淇淋为例。"));
            take_break_cn.Add(new VSData(4, 8.177f, 10.833f, "大家都觉得它好吃。"));
            take_break_cn.Add(new VSData(5, 10.833f, 15.510f, "但是如果你一日三餐都以冰淇淋为食，"));
            take_break_cn.Add(new VSData(6, 15.510f, 18.452f, "你的身体就会受不了。"));
            take_break_cn.Add(new VSData(7, 18.452f, 19.715f, "对于生活中的大多数事，"));
            take_break_cn.Add(new VSData(8, 19.715f, 22.627f, "适度才是最好的对待方式。"));
            take_break_cn.Add(new VSData(9, 22.627f, 25.169f, "做一个有节制的人更容易体会到快乐。"));
            take_break_cn.Add(new VSData(10, 25.169f, 27.151f, "对电脑的使用也是如此。"));
            take_break_cn.Add(new VSData(11, 27.151f, 29.531f, "因为我们每天在电脑前花费的时间很长，"));
            take_break_cn.Add(new VSData(12, 29.531f, 31.545f, "所以我们更应该学习如何"));
            take_break_cn.Add(new VSData(13, 31.545f, 33.405f, "合理地安排时间。"));
            // Chinese entry 13 ends at 33.405 and this one starts at 33.765; in English the gap
            // runs from 33.325 to 33.945. At 33.5 both languages return empty, and at 33.8 only
            // Chinese has text.
            take_break_cn.Add(new VSData(14, 33.765f, 35.272f, "你知道吗？"));
            take_break_cn.Add(new VSData(15, 35.272f, 38.424f, "眨眼是身体保护眼睛的自然反应。"));
            take_break_cn.Add(new VSData(16, 38.424f, 39.744f, "正常情况下，"));
            take_break_cn.Add(new VSData(17, 39.744f, 42.682f, "我们每分钟会无意识地眨眼15-20次。"));
            take_break_cn.Add(new VSData(18, 42.682f, 44.346f, "但当我们看着电脑屏幕时，"));
            take_break_cn.Add(new VSData(19, 44.346f, 47.236f, "我们每分钟眨眼的次数只有4-5次。"));
            take_break_cn.Add(new VSData(20, 47.236f, 50.291f, "而眨眼的次数减少会引起眼睛干涩。"));
            take_break_cn.Add(new VSData(21, 50.291f, 52.479f, "身体的其它部位"));
            take_break_cn.Add(new VSData(22, 52.479f, 55.165f, "也会因为久坐不动而感到不适。"));
            take_break_cn.Add(new VSData(23, 55.165f, 57.558f, "你的双手和手腕会因为长时间打字而感到疼痛，"));
            take_break_cn.Add(new VSData(24, 57.558f, 59.455f, "你的肩颈和脊背也会感到酸胀。"));
            take_break_cn.Add(new VSData(25, 59.455f, 61.232f, "就连你的臀部也会开始觉得疼。"));
            take_break_cn.Add(new VSData(26, 61.232f, 64.837f, "最坏的是，你的大脑就好像深陷泥潭，无法集中注意力。"));
            take_break_cn.Add(new VSData(27, 64.837f, 67.486f, "现在有一个好的解决方案！"));
            take_break_cn.Add(new VSData(28, 67.486f, 69.721f, "那就是：每隔15分钟"));
            take_break_cn.Add(new VSData(29, 69.721f, 71.921f, "让你的眼睛和身体休息一会。"));
            take_break_cn.Add(new VSData(30, 71.921f, 74.839f, "站起来活动一下，或者出去散个步。"));
            take_break_cn.Add(new VSData(31, 74.839f, 77.929f, "如果你在窗户旁，那就让眼睛向远处看看。"));
            take_break_cn.Add(new VSData(32, 77.929f, 80.321f, "现在，把你的脖子、背和手臂。"));
            take_break_cn.Add(new VSData(33, 80.321f, 81.984f, "向着天空伸展。"));
            take_break_cn.Add(new VSData(34, 81.984f, 83.641f, "不，再高一点。"));
            // The previous Chinese window ends at 83.641 and this one opens at 84.063. English
            // runs from 83.351 to 84.343. At 84.2 Chinese returns this entry while English returns
            // nothing.
            take_break_cn.Add(new VSData(35, 84.063f, 85.371f, "对，就是这样！"));
            take_break_cn.Add(new VSData(36, 85.801f, 89.057f, "久坐不动有害健康，"));
            take_break_cn.Add(new VSData(37, 89.057f, 92.625f, "使用电脑一小时后，你应该进行一些适当的运动。"));
            take_break_cn.Add(new VSData(38, 92.625f, 95.067f, "站起来活动几分钟。"));
            take_break_cn.Add(new VSData(39, 95.067f, 96.997f, "你可以绕着周围的建筑走一圈，"));
            take_break_cn.Add(new VSData(40, 96.997f, 98.883f, "和周围的人说说话，"));
            take_break_cn.Add(new VSData(41, 98.883f, 100.585f, "或者去倒一杯水来喝，"));
            take_break_cn.Add(new VSData(42, 100.585f, 102.398f, "又或者是做些跳跃运动。"));
            take_break_cn.Add(new VSData(43, 102.398f, 105.005f, "当你再次回到电脑前，"));
            take_break_cn.Add(new VSData(44, 105.005f, 108.773f, "你的身体会感到轻松，你的大脑也会更灵活。"));
            take_break_cn.Add(new VSData(45, 108.773f, 112.133f, "记住：所有的活动都会影响我们的身体"));
            take_break_cn.Add(new VSData(46, 112.133f, 113.883f, "不仅仅是运动"));
            take_break_cn.Add(new VSData(47, 113.883f, 115.363f, "也包括坐在屏幕前"));
            // This entry spans 115.363 to 120.273. English entry 47 ends at 118.263 and entry 48
            // starts at 118.723, so at 118.5 Chinese returns this text and English returns an
            // empty string.
            take_break_cn.Add(new VSData(48, 115.363f, 120.273f, "长时间地看电视、电脑或玩手机"));
            take_break_cn.Add(new VSData(49, 120.273f, 121.356f, "对！"));
            take_break_cn.Add(new VSData(50, 121.356f, 124.436f, "休息和运动才能让我们的身体更健康！"));
            // Ends at 127.978, slightly after the English table's 127.618.
            take_break_cn.Add(new VSData(51, 124.436f, 127.978f, "你的身体和意识都会感谢你，也会帮助你完成更多的事情。"));

            // 51 entries, the same count as Chinese. Because the windows differ, matching sequence
            // numbers do not imply matching times.
            take_break_en = new List<VSData>();
            take_break_en.Add(new VSData(1, 1.159f, 2.388f, "Have you ever heard the saying:"));
            take_break_en.Add(new VSData(2, 2.388f, 5.218f, "Too much of a good thing is a bad thing?"));
            take_break_en.Add(new VSData(3, 5.218f, 8.177f, "Okay. Let's take ice cream for example."));
            take_break_en.Add(new VSData(4, 8.177f, 10.833f, "We probably all agree, it's great!"));
            take_break_en.Add(new VSData(5, 10.833f, 15.510f, "But, if you only eat ice creamfor breakfast, lunch, and dinner,"));
            take_break_en.Add(new VSData(6, 15.510f, 18.452f, "you'll get sick, which is not so great."));
            take_break_en.Add(new VSData(7, 18.452f, 19.715f, "With most things in life,"));
            take_break_en.Add(new VSData(8, 19.715f, 22.627f, "the key to being healthyand happy is moderation."));
            take_break_en.Add(new VSData(9, 22.627f, 25.169f, "That is, enjoy a little bit at a time."));
            take_break_en.Add(new VSData(10, 25.169f, 27.151f, "The same holds true for computers."));
            take_break_en.Add(new VSData(11, 27.151f, 29.531f, "We spend so much time in front of screens,"));
            take_break_en.Add(new VSData(12, 29.531f, 31.935f, "that we need to learnto take care of ourselves,"));
            take_break_en.Add(new VSData(13, 31.935f, 33.325f, "or we could get sick."));
            take_break_en.Add(new VSData(14, 33.945f, 36.732f, "For example, did you knowthat blinking is a natural way"));
            take_break_en.Add(new VSData(15, 36.732f, 38.884f, "for our body to protect our eyes?"));
            take_break_en.Add(new VSData(16, 38.884f, 41.064f, "We do it 15 to 20 times per minute,"));
            take_break_en.Add(new VSData(17, 41.064f, 42.752f, "without even thinking about it."));
            take_break_en.Add(new VSData(18, 42.752f, 44.346f, "But, when we stare at a screen,"));
            take_break_en.Add(new VSData(19, 44.346f, 47.236f, "we tend to blink just fouror five times per minute."));
            take_break_en.Add(new VSData(20, 47.236f, 50.291f, "That's bad for the eyesbecause they can get dry."));
            take_break_en.Add(new VSData(21, 50.291f, 52.479f, "Other body parts can also suffer"));
            take_break_en.Add(new VSData(22, 52.479f, 55.165f, "from sitting in frontof a screen for too long."));
            take_break_en.Add(new VSData(23, 55.165f, 57.558f, "Your hands and wristswill ache from typing,"));
            take_break_en.Add(new VSData(24, 57.558f, 59.455f, "your back and neck will become sore."));
            take_break_en.Add(new VSData(25, 59.455f, 61.232f, "Even your butt will start to hurt."));
            take_break_en.Add(new VSData(26, 61.232f, 64.837f, "Worst of all, your mind will feellike it's stuck in the mud."));
            take_break_en.Add(new VSData(27, 64.837f, 67.486f, "Now, here's a quick recipefor staying healthy:"));
            take_break_en.Add(new VSData(28, 67.486f, 69.721f, "Take a break every 15 minutes"));
            take_break_en.Add(new VSData(29, 69.721f, 71.921f, "to give your eyes and body a rest."));
            take_break_en.Add(new VSData(30, 71.921f, 74.839f, "Get out of your chair.Maybe even take a short walk."));
            take_break_en.Add(new VSData(31, 74.839f, 77.929f, "If you have a window in the room,take a look outside."));
            take_break_en.Add(new VSData(32, 77.929f, 80.661f, "Now, stretch your back, neck, and arms,"));
            take_break_en.Add(new VSData(33, 80.661f, 82.364f, "and reach for the sky."));
            take_break_en.Add(new VSData(34, 82.364f, 83.351f, "No, higher!"));
            take_break_en.Add(new VSData(35, 84.343f, 85.371f, "That's better."));
            take_break_en.Add(new VSData(36, 85.801f, 89.367f, "Because sitting at a computeris the exact opposite of exercise,"));
            take_break_en.Add(new VSData(37, 89.367f, 92.625f, "you should take a more active break,every hour or so."));
            take_break_en.Add(new VSData(38, 92.625f, 95.067f, "Step away from the computerfor five minutes."));
            take_break_en.Add(new VSData(39, 95.067f, 96.997f, "Go for a brief walk around the house,"));
            take_break_en.Add(new VSData(40, 96.997f, 98.883f, "talk to your parents and siblings,"));
            take_break_en.Add(new VSData(41, 98.883f, 100.585f, "or just drink a glass of water."));
            take_break_en.Add(new VSData(42, 100.585f, 102.398f, "How about a few jumping jacks?"));
            take_break_en.Add(new VSData(43, 102.398f, 105.215f, "When you get back to your computerafter an active break,"));
            take_break_en.Add(new VSData(44, 105.215f, 108.773f, "you will be more focused,and your body will feel refreshed."));
            take_break_en.Add(new VSData(45, 108.773f, 112.133f, "Remember that all activitiesaffect our bodies."));
            take_break_en.Add(new VSData(46, 112.133f, 113.883f, "Not just sports,"));
            take_break_en.Add(new VSData(47, 113.883f, 118.263f, "but also sitting in front of a screen,be it TV, computer,"));
            take_break_en.Add(new VSData(48, 118.723f, 120.383f, "or your smartphone."));
            take_break_en.Add(new VSData(49, 120.383f, 121.356f, "That's right."));
            take_break_en.Add(new VSData(50, 121.356f, 124.436f, "Take a break, get active, stay healthy."));
            // The last English window ends at 127.618.
            take_break_en.Add(new VSData(51, 124.436f, 127.618f, "Your body and mind will thank you,and you'll get more done."));


            // one_small_space video subtitle data
            one_small_space_cn = new List<VSData>();
            // Starts at 0.92, while English starts at 0.97. At 0.95 only the Chinese lookup finds
            // an entry.
            one_small_space_cn.Add(new VSData(1, 0.92f, 2.98f, "在传达想法方面，"));
            one_small_space_cn.Add(new VSData(2, 2.98f, 4.97f, "空间非常重要。"));
            one_small_space_cn.Add(new VSData(3, 4.97f, 7.72f, "哈哈，我说的不是宇宙空间，"));
            one_small_space_cn.Add(new VSData(4, 7.72f, 10.02f, "我说的是大家熟知的一种“间隔”"));
            one_small_space_cn.Add(new VSData(5, 10.02f, 13.11f, "是我们在书里"));
            one_small_space_cn.Add(new VSData(6, 13.11f, 15.12f, "和电脑屏幕上经常见到的“间隔”。"));
            one_small_space_cn.Add(new VSData(7, 15.12f, 18.10f, "我们都对这些间隔习以为常。但是想象一下，"));
            one_small_space_cn.Add(new VSData(8, 18.10f, 20.46f, "1000年前的英语"));
            one_small_space_cn.Add(new VSData(9, 20.46f, 22.69f, "单词与单词之间是没有空格的。"));
            one_small_space_cn.Add(new VSData(10, 22.69f, 24.26f, "这样可能会让书写更快，"));
            one_small_space_cn.Add(new VSData(11, 24.26f, 27.09f, "但读者不得不猜测文字的内容。"));
            one_small_space_cn.Add(new VSData(12, 27.09f, 28.66f, "让人想起来就感到头疼。"));
            one_small_space_cn.Add(new VSData(13, 28.66f, 31.85f, "幸运的是，现代英语使用空格和更多标点符号，"));
            one_small_space_cn.Add(new VSData(14, 31.85f, 33.64f, "以便阅读。"));
            one_small_space_cn.Add(new VSData(15, 33.64f, 35.32f, "我们看到的单词之间的空格，"));
            one_small_space_cn.Add(new VSData(16, 35.32f, 37.513f, "不是阅读时出现的唯一的空间。"));
            one_small_space_cn.Add(new VSData(17, 37.513f, 41.36f, "你有没有注意到每个段落前都有一个很大的空间？"));
            one_small_space_cn.Add(new VSData(18, 41.36f, 43.94f, "我们把这个大空间称为首行缩进。"));
            one_small_space_cn.Add(new VSData(19, 43.94f, 47.30f, "正如单词间的间隔有助于理解文字的内容，"));
            one_small_space_cn.Add(new VSData(20, 47.30f, 50.393f, "首行缩进告诉读者，这是一个新的段落。"));
            one_small_space_cn.Add(new VSData(21, 50.403f, 53.780f, "在电脑输入时，我们可以通过敲击空格键"));
            one_small_space_cn.Add(new VSData(22, 53.780f, 54.88f, "来增加段落间的空间。"));
            one_small_space_cn.Add(new VSData(23, 54.88f, 59.46f, "而通过敲击空格键多次来输入首行缩进"));
            one_small_space_cn.Add(new VSData(24, 59.46f, 60.96f, "并不是一个好主意。"));
            one_small_space_cn.Add(new VSData(25, 60.96f, 62.03f, "在段落的开头，"));
            one_small_space_cn.Add(new VSData(26, 62.03f, 65.78f, "你可能有时输入3个空格，有时输入5个空格。"));
            one_small_space_cn.Add(new VSData(27, 65.78f, 67.8f, "这将使您的页面看起来扭曲。"));
            one_small_space_cn.Add(new VSData(28, 67.8f, 70.47f, "你的电脑软件可能会觉得这些空格只是你的一个输入错误。"));
            one_small_space_cn.Add(new VSData(29, 70.47f, 72.05f, "于是自动删除这些空格，"));
            // This window ends at 72.68 and the next starts at 73.85, a gap of 1.17. English entry
            // 31 covers 72.05 to 73.830, so at 73.0 Chinese returns an empty string while English
            // returns its entry 31.
            one_small_space_cn.Add(new VSData(30, 72.05f, 72.68f, "这意味着段首的间隔就没有了。"));
            one_small_space_cn.Add(new VSData(31, 73.85f, 77.02f, "而通过Tab键来输入首行缩进，"));
            // Starts at 77.04, just after the previous end at 77.02, leaving a 0.02 stretch with
            // no Chinese caption.
            one_small_space_cn.Add(new VSData(32, 77.04f, 80.15f, "你只需敲击一次就相当于"));
            one_small_space_cn.Add(new VSData(33, 80.15f, 81.56f, "4个空格键的空间。"));
            one_small_space_cn.Add(new VSData(34, 81.58f, 83.84f, "于是每个段首空格都保持一致，"));
            one_small_space_cn.Add(new VSData(35, 83.84f, 86.07f, "从而使你的页面整洁。"));
            one_small_space_cn.Add(new VSData(36, 86.07f, 88.47f, "Tab键不仅仅可以用于输入段首空格，它还有更多的功能。"));
            one_small_space_cn.Add(new VSData(37, 88.47f, 90.54f, "在网上填写表格时，"));
            one_small_space_cn.Add(new VSData(38, 90.54f, 93.216f, "你可以通过它从一个输入框移到另一个输入框"));
            // Previous end 93.216, this start 93.406. English has a gap from 92.886 to 93.426. At
            // 93.3 both return empty, and at 93.41 only Chinese has text.
            one_small_space_cn.Add(new VSData(39, 93.406f, 96.22f, "你可能已经注意到了，相较于空格键，"));
            one_small_space_cn.Add(new VSData(40, 96.22f, 97.16f, "Tab键很小。"));
            one_small_space_cn.Add(new VSData(41, 97.16f, 99.33f, "空格键很大，很容易找到。"));
            one_small_space_cn.Add(new VSData(42, 99.33f, 101.59f, "这是因为你使用它次数比Tab键多。"));
            one_small_space_cn.Add(new VSData(43, 101.59f, 104.427f, "而不是代表空格键所输入的间隔比Tab键大。"));
            one_small_space_cn.Add(new VSData(44, 104.427f, 105.49f, "所以请记住，"));
            one_small_space_cn.Add(new VSData(45, 105.49f, 108.35f, "我们频繁地在单词间使用空格键，"));
            // The Chinese table ends at 113.06, after the English 112.01.
            one_small_space_cn.Add(new VSData(46, 108.35f, 113.06f, "但有些时候我们也需要用到Tab键。"));

            // 47 entries against 46 in Chinese, and most inner windows differ.
            one_small_space_en = new List<VSData>();
            one_small_space_en.Add(new VSData(1, 0.97f, 3.03f, "When it comes to conveying ideas"));
            one_small_space_en.Add(new VSData(2, 3.03f, 4.97f, "space is pretty important."));
            one_small_space_en.Add(new VSData(3, 4.97f, 7.81f, "Um, no not that kind of space."));
            one_small_space_en.Add(new VSData(4, 7.81f, 10.06f, "I'm talking about somethingcloser to home."));
            one_small_space_en.Add(new VSData(5, 10.06f, 13.21f, "I'm talking about the spaceswe see in the pages of a book"));
            one_small_space_en.Add(new VSData(6, 13.21f, 15.12f, "and on the screens of our computers."));
            one_small_space_en.Add(new VSData(7, 15.12f, 18.10f, "We take them for grantedbut imagine this."));
            one_small_space_en.Add(new VSData(8, 18.10f, 20.39f, "1,000 years ago the English language"));
            one_small_space_en.Add(new VSData(9, 20.39f, 22.69f, "didn't put spaces between its words."));
            one_small_space_en.Add(new VSData(10, 22.69f, 25.55f, "It made writing fasterbut readers had to guess"));
            one_small_space_en.Add(new VSData(11, 25.55f, 27.39f, "where each word began on the page."));
            one_small_space_en.Add(new VSData(12, 27.39f, 28.66f, "Talk about a headache."));
            one_small_space_en.Add(new VSData(13, 28.66f, 32.04f, "Fortunately, modern Englishuses more punctuation"));
            one_small_space_en.Add(new VSData(14, 32.04f, 33.71f, "and is much easier to read."));
            one_small_space_en.Add(new VSData(15, 33.71f, 36.31f, "Spaces between wordsaren't the only spaces"));
            one_small_space_en.Add(new VSData(16, 36.31f, 37.553f, "we see when reading."));
            one_small_space_en.Add(new VSData(17, 37.553f, 40.316f, "Have you ever noticed a big spacebefore the first word"));
            one_small_space_en.Add(new VSData(18, 40.316f, 41.520f, "in a paragraph?"));
            one_small_space_en.Add(new VSData(19, 41.520f, 43.94f, "We call this big space an indent."));
            one_small_space_en.Add(new VSData(20, 43.94f, 47.36f, "Just as spaces help our eyes seewhere each word begins,"));
            one_small_space_en.Add(new VSData(21, 47.36f, 50.393f, "indents tell readerswhere each new paragraph begins."));
            one_small_space_en.Add(new VSData(22, 50.633f, 53.240f, "When writing, regular spacescan be added"));
            one_small_space_en.Add(new VSData(23, 53.240f, 54.86f, "by hitting the space bar."));
            one_small_space_en.Add(new VSData(24, 54.86f, 57.46f, "While it might seem like indentsare created by hitting"));
            one_small_space_en.Add(new VSData(25, 57.46f, 60.98f, "the space bar several times,it's not a good idea."));
            one_small_space_en.Add(new VSData(26, 60.98f, 63.81f, "You might put three spacesat the start of one paragraph"));
            one_small_space_en.Add(new VSData(27, 63.81f, 65.78f, "and five at the start of another."));
            one_small_space_en.Add(new VSData(28, 65.78f, 68.58f, "This will make your pagelook crooked or worse,"));
            one_small_space_en.Add(new VSData(29, 68.58f, 70.47f, "your computer might thinkyou made a mistake"));
            one_small_space_en.Add(new VSData(30, 70.47f, 72.05f, "and get rid of the spaces."));
            // 73.830f and 73.83f are the same float, so this entry and the next share an exact
            // edge. A time of exactly 73.83 matches neither.
            one_small_space_en.Add(new VSData(31, 72.05f, 73.830f, "That means no more indent."));
            one_small_space_en.Add(new VSData(32, 73.83f, 77.21f, "Instead indents are addedby hitting the tab key."));
            one_small_space_en.Add(new VSData(33, 77.21f, 80.17f, "One press and your cursorleaps way over there,"));
            one_small_space_en.Add(new VSData(34, 80.17f, 81.58f, "pushing the text with it."));
            one_small_space_en.Add(new VSData(35, 81.58f, 83.84f, "These spaces are always the same size"));
            one_small_space_en.Add(new VSData(36, 83.84f, 86.07f, "keeping your indents nice and even."));
            one_small_space_en.Add(new VSData(37, 86.07f, 88.43f, "But that's not the only thingthe tab key does."));
            one_small_space_en.Add(new VSData(38, 88.43f, 91.00f, "You can also press itto move one from box to another"));
            one_small_space_en.Add(new VSData(39, 91.00f, 92.886f, "when filling out forms on the internet."));
            one_small_space_en.Add(new VSData(40, 93.426f, 96.22f, "You might have noticedthat the tab key is a smaller key"));
            one_small_space_en.Add(new VSData(41, 96.22f, 97.16f, "than the space bar."));
            one_small_space_en.Add(new VSData(42, 97.16f, 99.33f, "The space bar is big and easy to reach"));
            one_small_space_en.Add(new VSData(43, 99.33f, 101.59f, "because you will use it morethan the tab key."));
            one_small_space_en.Add(new VSData(44, 101.59f, 104.337f, "Not because of the sizesof the spaces they each make."));
            one_small_space_en.Add(new VSData(45, 104.337f, 107.77f, "So remember even thoughwe'll often add one small space"));
            one_small_space_en.Add(new VSData(46, 107.77f, 110.10f, "when writing,we'll still sometimes find ourselves"));
            // The last English window ends at 112.01; later times return an empty string.
            one_small_space_en.Add(new VSData(47, 110.10f, 112.01f, "needing one giant tab."));


            // fastest_typist video subtitle data
            fastest_typist_cn = new List<VSData>();
            // Starts at 0.614, while English starts at 0.724. At 0.65 only Chinese returns text.
            fastest_typist_cn.Add(new VSData(1, 0.614f, 2.38f, "打字快是一件很棒的事。"));
            fastest_typist_cn.Add(new VSData(2, 2.642f, 4.966f, "它可以帮助你发送更多的消息给朋友，"));
            fastest_typist_cn.Add(new VSData(3, 4.966f, 7.356f, "也可以帮助你快点完成给奶奶写的电子邮件，"));
            fastest_typist_cn.Add(new VSData(4, 7.356f, 9.755f, "并且花更少的时间来完成作业。"));
            fastest_typist_cn.Add(new VSData(5, 9.775f, 12.915f, "你认识以打字为工作的人吗？"));
            fastest_typist_cn.Add(new VSData(6, 12.915f, 14.209f, "他们被称为打字员。"));
            fastest_typist_cn.Add(new VSData(7, 14.209f, 15.859f, "他们有可能在法庭工作，"));
            fastest_typist_cn.Add(new VSData(8, 15.859f, 17.980f, "在商务会议上做记录，"));
            // Chinese entry 8 ends at 17.980 and this entry starts at 17.99. English entry 9
            // starts at 18.160. At 18.0 Chinese returns this entry and English returns an empty
            // string.
            fastest_typist_cn.Add(new VSData(9, 17.99f, 21.211f, "甚至编辑电视字幕。"));
            fastest_typist_cn.Add(new VSData(10, 21.211f, 23.731f, "他们的打字速度可以与人们说话一样快，"));
            fastest_typist_cn.Add(new VSData(11, 23.731f, 26.178f, "大约每分钟110字。"));
            // Both languages have a gap here, from 26.178 to 26.628, so a time such as 26.4 shows
            // no caption in either.
            fastest_typist_cn.Add(new VSData(12, 26.628f, 28.538f, "世界上第一个打字员"));
            fastest_typist_cn.Add(new VSData(13, 28.538f, 30.453f, "是一个生活在19世纪70年代的女人，"));
            fastest_typist_cn.Add(new VSData(14, 30.633f, 32.122f, "名叫Lilian Sholes。"));
            fastest_typist_cn.Add(new VSData(15, 32.302f, 33.563f, "她恰好是"));
            fastest_typist_cn.Add(new VSData(16, 33.603f, 35.428f, "Christopher Sholes的女儿，"));
            fastest_typist_cn.Add(new VSData(17, 35.428f, 37.903f, "而Christopher Sholes就是QWERTY键盘的发明者。"));
            fastest_typist_cn.Add(new VSData(18, 37.903f, 39.301f, "她是第一个打字员，"));
            fastest_typist_cn.Add(new VSData(19, 39.301f, 41.283f, "却不是最快的打字员。"));
            fastest_typist_cn.Add(new VSData(20, 41.283f, 43.699f, "她常常会在键盘上寻找字母，"));
            fastest_typist_cn.Add(new VSData(21, 43.699f, 46.065f, "这意味着她会看着键盘"));
            fastest_typist_cn.Add(new VSData(22, 46.065f, 47.503f, "进行输入。"));
            fastest_typist_cn.Add(new VSData(23, 47.593f, 49.295f, "而有些打字员的速度很快。"));
            fastest_typist_cn.Add(new VSData(24, 49.295f, 51.486f, "1918年，Margaret Owen"));
            fastest_typist_cn.Add(new VSData(25, 51.486f, 54.166f, "达到了每分钟170字的速度，"));
            fastest_typist_cn.Add(new VSData(26, 54.166f, 56.711f, "意味着她可以在一分半内打出一整页文字。"));
            fastest_typist_cn.Add(new VSData(27, 57.067f, 59.912f, "1946年，Stella Pajunas"));
            fastest_typist_cn.Add(new VSData(28, 59.912f, 62.912f, "达到了每分钟216字的速度，"));
            fastest_typist_cn.Add(new VSData(29, 62.912f, 64.733f, "但他只能保持这个速度一分钟左右。"));
            // Chinese entries 29 and 30 share the edge 64.733, while English entry 29 ends at
            // 64.734. At exactly 64.733 Chinese returns empty and English returns its entry 29,
            // since 64.733 < 64.734.
            fastest_typist_cn.Add(new VSData(30, 64.733f, 68.030f, "世界上真正的纪录保持者是Barbara Blackburn。"));
            fastest_typist_cn.Add(new VSData(31, 68.030f, 71.210f, "虽然她只到达了每分钟212个字的速度，"));
            fastest_typist_cn.Add(new VSData(32, 71.210f, 72.868f, "但她可以保持"));
            fastest_typist_cn.Add(new VSData(33, 72.868f, 75.458f, "每分钟150字以上的打字速度"));
            fastest_typist_cn.Add(new VSData(34, 75.458f, 77.335f, "达50分钟。"));
            fastest_typist_cn.Add(new VSData(35, 77.335f, 78.698f, "哇！"));
            fastest_typist_cn.Add(new VSData(36, 78.698f, 83.631f, "这意味着她可以不间断的输入9000个，或36页文字。"));
            fastest_typist_cn.Add(new VSData(37, 83.631f, 86.768f, "按照这个速度，她一天就可以输入一本小说！"));
            fastest_typist_cn.Add(new VSData(38, 86.768f, 89.034f, "有些人可以打得更快，"));
            fastest_typist_cn.Add(new VSData(39, 89.034f, 92.528f, "达到每分钟360个单词的速度。"));
            fastest_typist_cn.Add(new VSData(40, 92.528f, 95.458f, "使用一种特殊的键盘叫做速记仪(stenotype)，"));
            fastest_typist_cn.Add(new VSData(41, 95.458f, 97.056f, "但这是个不同的领域。"));
            fastest_typist_cn.Add(new VSData(42, 97.056f, 99.313f, "要成为优秀的打字员可能需要多年的练习，"));
            fastest_typist_cn.Add(new VSData(43, 99.313f, 101.146f, "但有一些技巧可以帮助你"));
            fastest_typist_cn.Add(new VSData(44, 101.146f, 102.628f, "提高打字速度。"));
            fastest_typist_cn.Add(new VSData(45, 102.628f, 104.935f, "首先，不要看键盘。"));
            fastest_typist_cn.Add(new VSData(46, 104.935f, 106.819f, "如果你花时间在键盘上寻找字母，"));
            fastest_typist_cn.Add(new VSData(47, 106.819f, 108.407f, "真正的输入的时间就减少了。"));
            fastest_typist_cn.Add(new VSData(48, 108.407f, 110.997f, "第二，以稳定的速度打字，"));
            fastest_typist_cn.Add(new VSData(49, 110.997f, 113.415f, "也就是说，不要忽快忽慢。"));
            fastest_typist_cn.Add(new VSData(50, 113.415f, 115.169f, "找到适合您的速度。"));
            fastest_typist_cn.Add(new VSData(51, 115.169f, 117.700f, "最后，勤加练习！"));
            fastest_typist_cn.Add(new VSData(52, 117.730f, 120.510f, "如果你打字的速度还没那么快，"));
            fastest_typist_cn.Add(new VSData(53, 120.510f, 121.507f, "也不要感到气馁。"));
            fastest_typist_cn.Add(new VSData(54, 121.507f, 124.424f, "就连Barbara也是通过长期练习才成功的。"));
            // Both tables for this video end at 127.987.
            fastest_typist_cn.Add(new VSData(55, 124.424f, 127.987f, "你只需记住勤能补拙。"));

            // 55 entries, matching the Chinese count, but the window edges differ in many places.
            fastest_typist_en = new List<VSData>();
            fastest_typist_en.Add(new VSData(1, 0.724f, 2.42f, "(narrator) Typing fast is awesome."));
            fastest_typist_en.Add(new VSData(2, 2.692f, 4.966f, "It lets you send more messages to friends,"));
            fastest_typist_en.Add(new VSData(3, 4.966f, 7.356f, "complete that email to Grandma earlier,"));
            fastest_typist_en.Add(new VSData(4, 7.356f, 9.675f, "and take less time to finish homework."));
            fastest_typist_en.Add(new VSData(5, 9.675f, 12.915f, "Did you know some peopletype fast for a living?"));
            fastest_typist_en.Add(new VSData(6, 12.915f, 14.209f, "They're called typists."));
            // English entry 7 ends at 15.699 and entry 8 starts at 15.859. Chinese entry 7 runs to
            // 15.859, so at 15.8 Chinese has text and English does not.
            fastest_typist_en.Add(new VSData(7, 14.209f, 15.699f, "They work in courtrooms,"));
            fastest_typist_en.Add(new VSData(8, 15.859f, 17.980f, "take notes at business meetings,"));
            fastest_typist_en.Add(new VSData(9, 18.160f, 21.211f, "and even write closedcaptioning for television."));
            fastest_typist_en.Add(new VSData(10, 21.211f, 23.671f, "They type as fast as people talk,"));
            fastest_typist_en.Add(new VSData(11, 23.671f, 26.178f, "which is about 110 words per minute."));
            fastest_typist_en.Add(new VSData(12, 26.628f, 28.538f, "The world's very first typist"));
            fastest_typist_en.Add(new VSData(13, 28.538f, 30.453f, "was a woman in the 1870s"));
            fastest_typist_en.Add(new VSData(14, 30.633f, 32.123f, "named Lilian Sholes,"));
            fastest_typist_en.Add(new VSData(15, 32.303f, 33.563f, "who just so happened to be"));
            fastest_typist_en.Add(new VSData(16, 33.603f, 35.428f, "the daughter of Christopher Sholes,"));
            fastest_typist_en.Add(new VSData(17, 35.428f, 37.903f, "the man who invented the QWERTY keyboard."));
            fastest_typist_en.Add(new VSData(18, 37.903f, 39.301f, "Since she was the first,"));
            fastest_typist_en.Add(new VSData(19, 39.301f, 41.283f, "her typing speed wasn't the fastest."));
            fastest_typist_en.Add(new VSData(20, 41.283f, 43.669f, "She tended to seek-and-find,"));
            fastest_typist_en.Add(new VSData(21, 43.669f, 46.065f, "which probably meansshe looked at her keyboard"));
            fastest_typist_en.Add(new VSData(22, 46.065f, 47.503f, "and pecked the keys."));
            fastest_typist_en.Add(new VSData(23, 47.593f, 49.295f, "But some type faster."));
            fastest_typist_en.Add(new VSData(24, 49.295f, 51.486f, "In 1918, Margaret Owen"));
            fastest_typist_en.Add(new VSData(25, 51.486f, 54.166f, "reached 170 words per minute."));
            fastest_typist_en.Add(new VSData(26, 54.166f, 56.711f, "That's a page in a minute and a half."));
            fastest_typist_en.Add(new VSData(27, 57.067f, 59.912f, "Then in 1946, Stella Pajunas"));
            fastest_typist_en.Add(new VSData(28, 59.912f, 62.912f, "reached 216 words per minute,"));
            fastest_typist_en.Add(new VSData(29, 62.912f, 64.734f, "but only for a single minute."));
            fastest_typist_en.Add(new VSData(30, 64.734f, 68.010f, "The world's true record holderis Barbara Blackburn."));
            fastest_typist_en.Add(new VSData(31, 68.010f, 71.180f, "Though she only reached212 words per minute,"));
            fastest_typist_en.Add(new VSData(32, 71.180f, 72.868f, "she could keep typing at"));
            fastest_typist_en.Add(new VSData(33, 72.868f, 75.418f, "over 150 words per minute"));
            fastest_typist_en.Add(new VSData(34, 75.418f, 77.335f, "for 50 minutes straight."));
            fastest_typist_en.Add(new VSData(35, 77.335f, 78.698f, "Wow!"));
            fastest_typist_en.Add(new VSData(36, 78.698f, 83.631f, "That's 9000 words, or 36 pageswithout taking a break."));
            fastest_typist_en.Add(new VSData(37, 83.631f, 86.768f, "At that rate she could type a novel a day!"));
            fastest_typist_en.Add(new VSData(38, 86.768f, 89.034f, "There are people can type even faster"));
            fastest_typist_en.Add(new VSData(39, 89.034f, 92.528f, "hitting as much as 360 words per minute,"));
            fastest_typist_en.Add(new VSData(40, 92.528f, 95.458f, "using a special type of keyboardcalled stenotype,"));
            fastest_typist_en.Add(new VSData(41, 95.458f, 97.056f, "but that's a different story."));
            fastest_typist_en.Add(new VSData(42, 97.056f, 99.313f, "Typing fast can take years of practice,"));
            fastest_typist_en.Add(new VSData(43, 99.313f, 101.146f, "but there are tricks to type faster"));
            fastest_typist_en.Add(new VSData(44, 101.146f, 102.588f, "and improve your skills."));
            fastest_typist_en.Add(new VSData(45, 102.648f, 104.935f, "First, don't look at your keyboard."));
            fastest_typist_en.Add(new VSData(46, 104.935f, 106.819f, "If you spend time looking for letters,"));
            fastest_typist_en.Add(new VSData(47, 106.819f, 108.407f, "that's less time typing."));
            fastest_typist_en.Add(new VSData(48, 108.407f, 110.997f, "Second, type at a steady rate,"));
            fastest_typist_en.Add(new VSData(49, 110.997f, 113.415f, "that is, don't speed up or slow down."));
            fastest_typist_en.Add(new VSData(50, 113.415f, 115.169f, "Find a pace that works for you."));
            fastest_typist_en.Add(new VSData(51, 115.169f, 117.700f, "And lastly, type more often!"));
            fastest_typist_en.Add(new VSData(52, 117.730f, 120.540f, "Don't get discouraged,if you aren't typing as fast"));
            fastest_typist_en.Add(new VSData(53, 120.540f, 121.507f, "as you want yet."));
            fastest_typist_en.Add(new VSData(54, 121.507f, 124.424f, "Even Barbara nearly failedher first typing test."));
            // Last entry of the last table; the constructor adds nothing after this, so the
            // fourteen lists are complete once it returns.
            fastest_typist_en.Add(new VSData(55, 124.424f, 127.987f, "Just remember practice makes perfect."));
        }

        /// <summary>
        /// Returns the caption for a video key at a given time, or an empty string. It picks the
        /// list by an exact match of videoname against seven keys, then by language, and List.Find
        /// walks that list from the first entry for one with start &lt; time &lt; end. An empty
        /// string results from an unknown key, a time before the first or after the last window, a
        /// time in a gap, or a time exactly on an edge; the caller cannot tell these cases apart.
        /// Each call scans linearly, at most 55 entries for the tables shown.
        /// </summary>
        public string GetSubtitleStr(string videoname, float time, TPLanguage tpl)
        {
            // Assigned only inside the branch where a list was found, and read only there, so it
            // always holds the Find result before use.
            VSData vd;
            // Starts null; the default branch also sets null. Any key without a case therefore
            // reaches the empty-string return below.
            List<VSData> vsdata_list = null;
            // A C# switch on a string compares exactly and case-sensitively. A null videoname
            // matches no case and goes to default instead of throwing.
            switch (videoname)
            {
                case "intro_lefthand":
                    // Two-way choice: only TPLanguage.cn selects the Chinese list, and every other
                    // TPLanguage value gets the English one.
                    vsdata_list = (tpl == TPLanguage.cn ? intro_lefthand_cn : intro_lefthand_en);
                    break;

                case "sit_straight":
                    vsdata_list = (tpl == TPLanguage.cn ? sit_straight_cn : sit_straight_en);
                    break;

                case "think_ideas":
                    // The conditional yields the field's list reference itself, so Find searches
                    // the list built in the constructor, not a copy.
                    vsdata_list = (tpl == TPLanguage.cn ? think_ideas_cn : think_ideas_en);
                    break;

                case "history_of_qwerty":
                    vsdata_list = (tpl == TPLanguage.cn ? history_of_qwerty_cn : history_of_qwerty_en);
                    break;

                case "take_break":
                    vsdata_list = (tpl == TPLanguage.cn ? take_break_cn : take_break_en);
                    break;

                case "one_small_space":
                    vsdata_list = (tpl == TPLanguage.cn ? one_small_space_cn : one_small_space_en);
                    break;

                case "fastest_typist":
                    vsdata_list = (tpl == TPLanguage.cn ? fastest_typist_cn : fastest_typist_en);
                    break;

                // Any other key lands here, including a misspelling or different capitalisation
                // such as "Intro_Lefthand".
                default:
                    vsdata_list = null;
                    break;
            }

			// Without this check, an unknown key would call Find on a null reference and throw
			// NullReferenceException. With it, the caller gets an empty string.
			if(vsdata_list != null) {
				// List.Find tests entries in insertion order and returns the first match, or null
				// when none matches. The anonymous delegate captures the time parameter.
				vd = vsdata_list.Find(delegate (VSData item)
					{
						// Both bounds are exclusive. Trace intro_lefthand at 1.5: entry 1 (0 to
						// 1.5) fails because 1.5 < 1.5 is false, entry 2 (1.5 to 3.5) fails
						// because 1.5 > 1.5 is false, and no later entry contains 1.5. Find
						// returns null and the method returns an empty string; at 2.0, entry 2
						// passes. A NaN time fails every comparison and also returns an empty
						// string.
						return (time > item.start && time < item.end);
					}
				   );

				// Null means no window held the time: before the first entry, after the last, in a
				// gap, or exactly on an edge.
				if (vd != null)
				{
					// Returns the stored caption string unchanged; the entry stays in its list for
					// later lookups.
					return vd.subtitle;
				}
				else
				{
					// Known video, but no window contains the time. The result is the same empty
					// string as for an unknown key.
					return "";
				}
			} else {
				// Reached only when videoname matched no case, including when it is null.
				return "";
			}
        }
    }
}
