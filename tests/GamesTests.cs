/*
 * Plays the float and monster game lessons end to end through Game, using only key and wait
 * commands. Results are read from on-screen texts, animator triggers and private fields fetched
 * with SceneBuilder.Get. A Restart then checks what was saved. Each test owns its Game in a using
 * block, and Dispose resets the engine and deletes the save folder, so no state carries from one
 * test to the next.
 */
using System.Collections.Generic;
using System.Linq;
using TypingPro.Example;
using UnityEngine;
using Xunit;

namespace TypingPro.Tests
{
    public class GamesTests
    {
        /// <summary>
        /// Reads the float widget's private key list. The tests type it in order, so index 0 is the
        /// first key wanted.
        /// </summary>
        static List<string> FloatKeys() => SceneBuilder.Get<List<string>>(Game.Find<WidgetGFloat>(), "keys");

        /// <summary>
        /// Turns words into one key command per letter and drops the spaces, so "s q" gives "s",
        /// "q".
        /// </summary>
        static string[] Letters(string words) => words.Replace(" ", "").Select(c => c.ToString()).ToArray();

        /// <summary>
        /// Counts the summary stars whose animator last got ShowStar, which is how the tests read
        /// the star score shown on screen.
        /// </summary>
        static int ShownStars() => Engine.ActiveComponents().OfType<SumStar>()
            .Count(s => SceneBuilder.Get<Animator>(s, "ani").lastTrigger == "ShowStar");

        [Fact]
        public void IceFloatGameIsWonByTypingEveryKey()
        {
            using var game = Game.AtLesson(6);
            Assert.Equal("lives 3", game.Text("widgetGFloat/lifeCount"));
            Assert.Equal(50, Engine.ActiveComponents().OfType<IceFloat>().Count());
            // Typing every key in order crosses all floats. The later wait lets the summary come
            // up, and Do returns the printed lines that the next assertion searches.
            game.Do(FloatKeys().ToArray());
            var lines = game.Do("wait 5");
            // A win with no wrong key gives 1000 points and five stars.
            Assert.Contains(lines, l => l.EndsWith("summary/sumPts/txtPts: 1000"));
            Assert.Equal(5, ShownStars());
            Assert.Equal("lives 3", game.Text("widgetGFloat/lifeCount"));   // the last float does not sink under him

            // A new Host on the same folder reloads the save, so these values must come from the
            // saved data.
            game.Restart();
            Assert.Equal(5, game.Mgr.getLessonData(0, 6).stars);
            Assert.Equal(1000, game.Mgr.getLessonData(0, 6).points);
            Assert.True(game.Mgr.getLessonData(0, 7).unlocked);
        }

        [Fact]
        public void IceFloatGameIsLostByWaitingOnSinkingFloatsAndFRestarts()
        {
            using var game = Game.AtLesson(14);
            var keys = FloatKeys();
            // Each round types one right key and then idles 5 seconds on the next float until it
            // sinks, so lives go 2, 1, 0.
            for (int i = 0; i < 3; i++)
            {
                game.Do(keys[i], "wait 5");
                Assert.Equal("lives " + (2 - i), game.Text("widgetGFloat/lifeCount"));
            }
            var lines = game.Do("wait 3");
            Assert.Contains(lines, l => l.EndsWith("summary/sumDur/txtDur: 00:11"));    // the timer runs again after each sinking
            // A loss gives 0 points and no stars, and the next lesson stays locked.
            Assert.Contains(lines, l => l.EndsWith("summary/sumPts/txtPts: 0"));
            Assert.Equal(0, ShownStars());
            Assert.False(game.Mgr.getLessonData(0, 15).unlocked);

            // f on the summary replays the lesson, which brings back three lives and removes the
            // summary.
            game.Do("f");
            Assert.Equal("lives 3", game.Text("widgetGFloat/lifeCount"));
            Assert.Null(game.Text("summary/sumPts/txtPts"));
        }

        [Fact]
        public void ThreeWrongKeysOnOneFloatCostExactlyOneLife()
        {
            using var game = Game.AtLesson(6);
            var keys = FloatKeys();
            // Picks a key that can't be the next right one: "a", or "s" when the next key is "a".
            string wrong = keys[1] == "a" ? "s" : "a";
            game.Do(keys[0], wrong);
            // After one wrong key, the float to keep is the first one with a CliffFragment child.
            // It is checked again later.
            var ice = Engine.ActiveComponents().OfType<IceFloat>().First(f => f.GetComponentInChildren<CliffFragment>());
            // Together with the earlier one, these make three wrong keys on the same float. Two
            // seconds later no life has been taken yet.
            game.Do(wrong, wrong, "wait 2");
            Assert.Equal("lives 3", game.Text("widgetGFloat/lifeCount"));
            game.Do(keys[1]);                                                // no input while he falls in
            Assert.Equal(1, SceneBuilder.Get<int>(Game.Find<WidgetGFloat>(), "step"));

            // Two more seconds end the fall, which takes the one life.
            game.Do("wait 2");
            Assert.Equal("lives 2", game.Text("widgetGFloat/lifeCount"));
            Assert.False(ice.GetComponentInChildren<CliffFragment>());       // the float is whole again
            game.Do("wait 5");
            Assert.Equal("lives 2", game.Text("widgetGFloat/lifeCount"));   // and the sinking it replaced costs nothing
            // 25% is one right key out of four counted presses. The right key typed during the
            // fall is not counted.
            Assert.StartsWith("Accuracy:25% Time:00:06", game.Text("topTips/txtTips"));   // the timer runs again after the fall
            // Once the fall is over, the right key is taken again.
            game.Do(keys[1]);
            Assert.Equal(2, SceneBuilder.Get<int>(Game.Find<WidgetGFloat>(), "step"));
        }

        [Fact]
        public void AFloatComingBackStopsOnlyItsOwnMove()
        {
            using var game = Game.AtLesson(6);
            // Types the first key, then waits until the float he left sinks and comes back. Tilda
            // opens the panel during that return.
            game.Do(FloatKeys()[0], "wait 3.8", "tilda", "wait 1");   // the me panel slides in as his sunk float comes back
            var me = Game.Find<MePanel>();
            // The panel reaches its shown position, so the float's return did not stop the panel's
            // slide.
            Assert.Equal(SceneBuilder.Get<Vector3>(me, "posShow"), me.transform.position);
        }

        [Fact]
        public void MonsterGameIsWonByTypingEveryKey()
        {
            using var game = Game.AtLesson(7);
            Assert.Equal("HP 100%", game.Text("widgetGMonster/hPBar"));
            // charBox0 shows the key wanted next. Four right keys take 33% of HP, so the twelve
            // keys of this lesson take it all.
            Assert.Equal("s", game.Text("charBox0/txtChar"));
            game.Do("s", "a", "d", "d");
            Assert.Equal("d", game.Text("charBox0/txtChar"));
            Assert.Equal("HP 67%", game.Text("widgetGMonster/hPBar"));
            game.Do("a", "d", "f", "a", "d", "a", "d", "d");
            Assert.Equal("HP 0%", game.Text("widgetGMonster/hPBar"));
            var parts = SceneBuilder.Get<List<BodyParts>>(Game.Find<Sergeant>(), "bodyParts");
            // In each part list, the index of the first active object is the number of objects
            // already gone. The sum over all lists is the number of fallen parts.
            Assert.Equal(6, parts.Sum(p => p.lstParts.FindIndex(o => o.activeSelf)));   // a part falls every second hit, the last with the last hit

            var lines = game.Do("wait 5");
            Assert.Contains(lines, l => l.EndsWith("summary/sumPts/txtPts: 1000"));
            Assert.Equal(5, ShownStars());
            Assert.Equal("Die", SceneBuilder.Get<Animator>(Game.Find<Sergeant>(), "ani").lastTrigger);
            // Space on the summary moves on to the next lesson, which opens on a video page.
            game.Do("space");
            Assert.NotNull(Game.Find<PageVideo>());                          // lesson 8, unlocked and saved
            game.Restart();
            Assert.True(game.Mgr.getLessonData(0, 8).unlocked);
            Assert.Equal(1000, game.Mgr.getLessonData(0, 7).points);
        }

        [Fact]
        public void MonsterWalksUpOnceTypingStopsAndItsAttackLosesTheGame()
        {
            using var game = Game.AtLesson(15);
            var sergeant = Game.Find<Sergeant>();
            // One key, then 8 idle seconds. The sergeant has walked in to x = 3, and the game is
            // not over yet.
            game.Do("s", "wait 8");
            Assert.Equal(3f, sergeant.transform.localPosition.x, 3);
            Assert.Null(game.Text("summary/sumPts/txtPts"));
            game.Do("e");
            Assert.Equal(3.2f, sergeant.transform.localPosition.x, 1);     // a hit pushes it back
            // Ten more idle seconds lose the game: 0 points, speed 0, no stars, and lesson 16
            // stays locked.
            var lines = game.Do("wait 10");
            Assert.Contains(lines, l => l.EndsWith("summary/sumPts/txtPts: 0"));
            Assert.Contains(lines, l => l.EndsWith("summary/spdProgress/textVal: 0"));
            Assert.Equal(0, ShownStars());
            Assert.False(game.Mgr.getLessonData(0, 16).unlocked);
        }

        [Fact]
        public void AccuracyUnderFourFifthsGivesNoStarsAndSpeedAddsToAccuracy()
        {
            using var game = Game.AtLesson(15);
            game.Do("s", "q", "q", "q", "q", "e", "e", "d", "w", "e", "a", "r", "r", "e", "e", "d", "wait 3");
            Assert.Equal(0, ShownStars());                                   // 12 right of 16: won, but no stars
            // A win without stars still saves 0 stars and unlocks the next lesson.
            Assert.Equal(0, game.Mgr.getLessonData(0, 15).stars);
            Assert.True(game.Mgr.getLessonData(0, 16).unlocked);

            // f on the summary replays the lesson from its start.
            game.Do("f");
            game.Do(Letters("s q eed wear reed"));
            game.Do("wait 5");
            Assert.Equal(5, ShownStars());                                   // 12 of 13 right, > 20 wpm: 2 + 3
            // Five stars with one key wrong give 800 points, not 1000.
            Assert.Equal(800, game.Mgr.getLessonData(0, 15).points);
        }
    }
}
