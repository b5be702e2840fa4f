/*
 * Enumerations shared across the game for language, lesson kind, key shape, hand image, stats
 * keyboard and numeric lookup ids.
 */
namespace TypingPro
{
    public enum TPLanguage
    {
        en,
        cn
    }

    //课程类型
    public enum LessonType
    {
        /// <summary>
        /// Unnumbered members take values 0 to 9 in declaration order, so inserting a member shifts
        /// every later value.
        /// </summary>
        heading,
        video,
        keys,
        learn,
        review,
        practice,
        balloon,
        aardvark,
        monster,
        bubble
    }

    //按键外形
    public enum KeyType
    {
        two,
        center,
        leftdown,
        rightdown,
        centerdown
    }

    //手型
    public enum HandType
    {
        left,
        right,
        both,
        none,
        nothing
    }

    //按键统计键盘
    public enum StatsKeyboardType
    {
        acc,
        ttl
    }

    //音效编号
    public enum SfxId
    {
        /// <summary>
        /// The explicit values are the ids themselves, so casting to int gives the lookup id, and
        /// renumbering changes which entry is used.
        /// </summary>
        click_out = 4,
        miss_star_1 = 5
    }

    //“我的”面板音效编号
    public enum SndFxCId
    {
        Submit = 4,
        MePage = 13,
        MePage2 = 14
    }

    //string_language 的 id
    public enum JsonStrId
    {
        /// <summary>
        /// The values match StrLanguageData.id. JsonStrId.version and TxtId.Version both use 38.
        /// </summary>
        speed = 3,
        module = 4,
        wpm = 21,
        accuracy = 22,
        total_time = 25,
        speed_min_tips = 26,
        accuracy_min_tips = 27,
        version = 38
    }

    //“我的”面板文字 (string_language 的 id)
    public enum TxtId
    {
        BGM = 30,
        SFX = 31,
        ClearLeftData = 32,
        AccuracyOfKeys = 33,
        TimesOfPressKeys = 34,
        Version = 38
    }
}
