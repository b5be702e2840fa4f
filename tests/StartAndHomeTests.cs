/*
 * Checks the start of the program and the home page: the splash, loading and saving lesson data,
 * the lesson grid and its scrolling, the click sound, the GKismet helpers and the settings file.
 * Several tests build Game with start: false, so they can write a save file first or test helpers
 * without running the program.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using TypingPro.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TypingPro.Tests
{
    public class StartAndHomeTests
    {
        [Fact]
        public void StartShowsTheSplashAndSpaceEntersHomeOnceDataIsReady()
        {
            using var game = new Game(start: false);
            // Builds the scene without calling Start, and this first space does not open home.
            game.Host.Build();
            game.Host.Key("space");
            Assert.Null(Game.Find<PageHome>());

            Assert.Equal("Press space to enter", game.Text("Splash/txtEnterTips"));
            Assert.Equal("Version 1.0(Android)", game.Text("Splash/txtEnterVersion"));
            Assert.NotNull(Game.Find<SSImage>());

            // The next space removes the SSImage and opens home. Its printed lines include a star
            // count of 0.
            var lines = game.Do("space");
            Assert.Null(Game.Find<SSImage>());
            Assert.NotNull(Game.Find<PageHome>());
            Assert.Contains(lines, l => l.EndsWith("homePageBottomBar/txtStars: Stars:0"));
        }

        [Fact]
        public void LessonsMissingFromTheSaveAreStillKeptAndSaved()
        {
            using var game = new Game(start: false);
            // Before the program starts, writes an encoded save that holds lesson 1 only.
            File.WriteAllText(Path.Combine(game.Dir, "userleft.dat"),
                GKismet.encodingStr("[{\"id\":1,\"unlocked\":true,\"stars\":3,\"perfect\":false,\"points\":500}]"));
            game.Host.Start();
            game.Do("space");
            Assert.Equal(3, game.Mgr.getLessonData(0, 1).stars);
            // Lesson 2 is missing from the save yet still exists, and setUnlock returns true for
            // it.
            Assert.True(game.Mgr.userData.setUnlock(0, 2));
            game.Mgr.SaveUserData();

            game.Restart();
            // Lesson 2 is unlocked after Restart, so the save written before it must now hold
            // lesson 2.
            Assert.True(game.Mgr.getLessonData(0, 2).unlocked);
        }

        [Fact]
        public void HomeGridShowsLessonsAndOpensOnlyUnlockedOnes()
        {
            using var game = new Game();
            var lines = game.Do("space");
            Assert.Contains(lines, l => l.EndsWith("/txtId: 1"));
            Assert.Contains(lines, l => l.EndsWith("/txtLabel: Meet your left hand"));
            Assert.Equal("Course progress:3%", game.Text("txtTotalRate"));
            Assert.Equal("Letters learned:0%", game.Text("txtLetterRate"));
            Assert.Equal("Points:0", game.Text("txtPts"));

            // Only the first cell shows the unlock icon. Every later cell shows the lock.
            var cells = Engine.ActiveComponents().OfType<SHRowCellView>().ToList();
            Assert.Equal("iconUnlock", SceneBuilder.Get<Image>(cells[0], "TopRightIcon").sprite.name);
            Assert.All(cells.Skip(1), c => Assert.Equal("iconLock", SceneBuilder.Get<Image>(c, "TopRightIcon").sprite.name));

            // Clicking the second, locked cell stays on home. Clicking the first opens its video
            // page.
            game.Host.Click("SHRowCellView#1.onClickMe");
            Assert.NotNull(Game.Find<PageHome>());
            game.Host.Click("SHRowCellView#0.onClickMe");
            Assert.Null(Game.Find<PageHome>());
            Assert.NotNull(Game.Find<PageVideo>());
        }

        [Fact]
        public void SpaceJumpsToTheCurrentRowThenOpensItAndFGoesToTheTop()
        {
            using var game = new Game();
            game.Do("space");
            var scroller = Game.Find<EnhancedScroller>();
            // Home opens scrolled away from the top, at the current row.
            Assert.True(scroller.ScrollPosition > 0f);

            game.Do("f");
            Assert.Equal(0f, scroller.ScrollPosition);
            // After f has scrolled to the top, space goes back to the current row without opening
            // a lesson.
            game.Do("space");
            Assert.True(scroller.ScrollPosition > 0f);
            Assert.NotNull(Game.Find<PageHome>());

            // A second space opens the lesson. Its lesson label shows, and no module label does.
            game.Do("space");
            Assert.NotNull(Game.Find<PageVideo>());
            Assert.Null(Game.Find<PageHome>());
            Assert.True(game.Text("lessonLabel") != null && game.Text("moduleLabel") == null);

            // Escape goes back home, where the module label reads Left hand.
            game.Do("escape");
            Assert.True(game.Text("moduleLabel") == "Left hand" && game.Text("lessonLabel") == null);
        }

        [Fact]
        public void AClickPlaysItsClipThroughASoundPlayerThatRemovesItself()
        {
            using var game = new Game();
            game.Do("space");
            // Counts the sound players that exist before the click, since others may already be
            // active.
            int before = Engine.ActiveComponents().OfType<SoundPlayer>().Count();
            game.Host.Click("TopBar.onBackToHomePage");
            // The newest SoundPlayer plays clip4 for the top bar's home button.
            var player = Engine.ActiveComponents().OfType<SoundPlayer>().Last();
            var source = SceneBuilder.Get<AudioSource>(player, "sndPlayer");
            Assert.Equal("clip4", source.clip.name);
            Assert.True(source.isPlaying);

            // Assert.True and Assert.False on a Unity object test whether it still exists. The
            // player is alive at 1.9 seconds and destroyed by 2.1.
            game.Do("wait 1.9");
            Assert.True(player);
            game.Do("wait 0.2");
            Assert.False(player);
            Assert.True(Engine.ActiveComponents().OfType<SoundPlayer>().Count() <= before);
        }

        [Fact]
        public void KismetEncodesRoundTripAndFormatsTimeAndLetterRates()
        {
            using var game = new Game();
            string text = "[{\"en\":\"Left hand\",\"cn\":\"左手\"}]";
            Assert.Equal(text, GKismet.decodingStr(GKismet.encodingStr(text)));
            // 75.4 seconds gives 01:15: two-digit minutes, then two-digit whole seconds.
            Assert.Equal("01:15", GKismet.GetTimeStr(75.4f));
            Assert.Equal("00:00", GKismet.GetTimeStr(0f));

            // the course's keys lessons teach 20 keys; lessons 2 and 3 teach f, d, s, a
            Assert.Equal(0f, GKismet.GetLetterFinishedRate(2));
            // 0.1 of 20 keys is 2 and 0.2 is 4, and lesson numbers past the course give 1.
            Assert.Equal(0.1f, GKismet.GetLetterFinishedRate(3), 3);
            Assert.Equal(0.2f, GKismet.GetLetterFinishedRate(4), 3);
            Assert.Equal(1f, GKismet.GetLetterFinishedRate(100), 3);
            // A shift id with a letter loses its shift- prefix, while shift-left stays as it is.
            Assert.Equal("d", GKismet.ShiftKeyIdToCommonKeyId("shift-d"));
            Assert.Equal("shift-left", GKismet.ShiftKeyIdToCommonKeyId("shift-left"));
        }

        [Fact]
        public void SettingsFileKeepsEachValuesType()
        {
            using var game = new Game(start: false);
            // A file that doesn't exist yet loads as null.
            Assert.Null(CfgReadWrite.LoadFromPersistentPath("x.cfg"));
            var cfg = new CfgReadWrite();
            cfg["vol"] = 0.7f;
            cfg["lesson"] = 12;
            cfg["name"] = "左手 left";
            cfg.SavePersistenPath("x.cfg");

            var back = CfgReadWrite.LoadFromPersistentPath("x.cfg");
            // The casts check that each value comes back with the type it was stored as.
            Assert.Equal(0.7f, (float)back["vol"]);
            Assert.Equal(12, (int)back["lesson"]);
            Assert.Equal("左手 left", back["name"]);
            Assert.True(back.HasKey("lesson"));
            Assert.False(back.HasKey("missing"));
        }

        [Fact]
        public void GridRowsKeepHeadingsAloneAndAtMostACellCountPerRow()
        {
            using var game = new Game();
            game.Do("space");
            var ctrl = Game.Find<SHScrollerCtrlr>();
            // Rows are looked up by key from 0 to Count - 1, so the keys must run from 0 without
            // gaps.
            var rows = SceneBuilder.Get<Dictionary<int, CellRowData>>(ctrl, "_cellRows");
            GKismet.Singleton.getHomeGridSize(out int perRow, out _);
            var lessons = game.Mgr.userData.leftLessonDatas;
            int covered = 0;
            // A heading row holds exactly one heading lesson. Other rows hold at most perRow
            // lessons and no heading. Each row starts where the last one ended, and together they
            // cover every lesson.
            for (int i = 0; i < rows.Count; i++)
            {
                var r = rows[i];
                var items = lessons.GetRange(r.dataIdx, r.dataCnt);
                if (r.isHeading) Assert.True(r.dataCnt == 1 && items[0].gtype == LessonType.heading);
                else Assert.True(r.dataCnt <= perRow && items.All(l => l.gtype != LessonType.heading));
                Assert.Equal(covered, r.dataIdx);
                covered += r.dataCnt;
            }
            Assert.Equal(lessons.Count, covered);
        }
    }
}
