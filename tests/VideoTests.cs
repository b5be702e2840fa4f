/*
 * Tests drive a real game instance through scripted input strings and check the video lesson page
 * end to end: bilingual subtitles, the progress fill, pause and resume, restarting the clip with a
 * key, and moving to the next lesson when the clip ends, with the unlock surviving a restart. A
 * second test checks that every left-hand video lesson has a clip under Resources and that the
 * Next control depends on the following lesson being unlocked. A third test calls the subtitle
 * lookup directly. Each game is disposed through using.
 */
using System.IO;
using System.Linq;
using TypingPro.Example;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace TypingPro.Tests
{
    public class VideoTests
    {
        [Fact]
        public void VideoLessonShowsSubtitlesPausesRestartsAndAtItsEndOpensTheNextLessonSaved()
        {
            using var game = new Game();
            // After the two space presses the video page is expected to be open, and the
            // 1.5-second wait puts playback inside the first English subtitle.
            game.Do("space", "space", "wait 1.5");
            var page = Game.Find<PageVideo>();
            var player = SceneBuilder.Get<VideoPlayer>(page, "videoPlayer");
            Assert.Equal("I hear you want to type like a pro", game.Text("PageVideo/txtSubtitle"));
            // The float cast keeps frame over frameCount from being integer division; the fill
            // must match that ratio to two decimal places.
            Assert.Equal((float)player.frame / player.frameCount, SceneBuilder.Get<Image>(page, "imgProgress").fillAmount, 2);
            game.Do("click TopBar.onChgLan");
            Assert.Equal("我听说你想像专业人士一样打字", game.Text("PageVideo/txtSubtitle"));

            game.Do("click PageVideo.onPauseVideo");
            var icon = SceneBuilder.Get<RectTransform>(page, "rectPlayIcon").gameObject;
            double at = player.time;
            game.Do("wait 1");
            Assert.True(icon.activeSelf);
            // While paused, a one-second wait must leave the playback time unchanged.
            Assert.Equal(at, player.time);
            game.Do("click PageVideo.onPauseVideo", "wait 1");
            Assert.False(icon.activeSelf);
            // After resuming, the same wait must move time more than one second past the paused
            // point.
            Assert.True(player.time > at + 1);

            // The "f" key sends the clip back near its start, and the subtitle stays in Chinese
            // after the earlier language switch.
            game.Do("f");
            Assert.True(player.time < 0.5);
            Assert.Equal("如此", game.Text("PageVideo/txtSubtitle"));
            game.Do("space");
            Assert.True(page.isActiveAndEnabled);

            // Ten seconds lets the clip reach its end; the returned log lines must contain the
            // next lesson's label as the typing page opens.
            var lines = game.Do("wait 10");
            Assert.Contains(lines, l => l.EndsWith("lessonLabel: <size=50><color=#ffd8c4b6>左手</color></size>\\n2.F键和D键"));
            Assert.NotNull(Game.Find<PageTyping>());
            Assert.Null(Game.Find<PageVideo>());
            // Restart reloads saved user data, so lesson 2 still being unlocked shows the unlock
            // was persisted.
            game.Restart();
            Assert.True(game.Mgr.userData.getLessonData(0, 2).unlocked);
        }

        [Fact]
        public void SpaceGoesNextOnlyWhenUnlockedAndEveryCourseVideoHasItsClip()
        {
            using var game = new Game();
            game.Do("space");
            // Each clip is looked up under Video/ by the lesson's gparam file name without its
            // extension.
            foreach (var l in game.Mgr.userData.leftLessonDatas.Where(l => l.gtype == LessonType.video))
                Assert.NotNull(Resources.Load<VideoClip>("Video/" + Path.GetFileNameWithoutExtension(l.gparam)));

            // Lesson 9 is still locked here, so the Next button stays hidden and space must not
            // leave the page.
            game.Mgr.userData.setUnlock(0, 8);
            game.Mgr.OpenLesson(8);
            var page = Game.Find<PageVideo>();
            var firstTexture = SceneBuilder.Get<VideoPlayer>(page, "videoPlayer").targetTexture;
            Assert.False(SceneBuilder.Get<GameObject>(page, "btnNext").activeSelf);
            game.Do("wait 0.5", "space");
            Assert.Equal("Ever notice how typing and sitting go hand-in-hand?", game.Text("PageVideo/txtSubtitle"));
            Assert.True(page.isActiveAndEnabled);

            // Once lesson 9 is unlocked, reopening lesson 8 shows Next, and space moves lessonId
            // to 9.
            game.Mgr.userData.setUnlock(0, 9);
            game.Mgr.OpenLesson(8);
            Assert.True(SceneBuilder.Get<GameObject>(page, "btnNext").activeSelf);
            game.Do("space");
            Assert.False(page.isActiveAndEnabled);
            Assert.Equal(9, game.Mgr.lessonId);
            Assert.False(firstTexture);                                      // shown again, the page let its first texture go
        }

        [Fact]
        public void SubtitleLookupIsStrictlyBetweenStartAndEndAndEmptyOtherwise()
        {
            var vs = new VideoSubtitle();
            Assert.Equal("so", vs.GetSubtitleStr("intro_lefthand", 1f, TPLanguage.en));
            Assert.Equal("如此", vs.GetSubtitleStr("intro_lefthand", 1f, TPLanguage.cn));
            // Times outside every span, including 0 and 90, and an unknown video name all give an
            // empty string rather than null.
            Assert.Equal("", vs.GetSubtitleStr("intro_lefthand", 1.5f, TPLanguage.en));
            Assert.Equal("", vs.GetSubtitleStr("intro_lefthand", 3.6f, TPLanguage.en));
            Assert.Equal("", vs.GetSubtitleStr("intro_lefthand", 0f, TPLanguage.en));
            Assert.Equal("", vs.GetSubtitleStr("intro_lefthand", 90f, TPLanguage.en));
            Assert.Equal("", vs.GetSubtitleStr("no_such_video", 1f, TPLanguage.en));
        }
    }
}
