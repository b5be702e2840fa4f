/*
 * Plays the typing lessons: the keys part with its on-screen keyboard, the learn part with its
 * focus line, and the review with its scoring, scrolling and saved results. The helpers turn text
 * into key commands and read a key's last trigger, the hand sprite and the manager's per-key
 * counts.
 */
using System.Linq;
using TypingPro.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TypingPro.Tests
{
    public class TypingLessonsTests
    {
        /// <summary>
        /// Builds one command string with one key per word and a space typed as "space", so "sa d"
        /// gives "s a space d".
        /// </summary>
        static string Keys(string text) => string.Join(" ", text.Select(c => c == ' ' ? "space" : c.ToString()));

        /// <summary>
        /// Returns the last trigger of the first active KeyItem with that id. First fails the test
        /// if there is none.
        /// </summary>
        static string Trigger(string keyId) =>
            SceneBuilder.Get<Animator>(KeyItems().First(k => k.keyId == keyId), "ani").lastTrigger;

        static System.Collections.Generic.List<KeyItem> KeyItems() => Engine.ActiveComponents().OfType<KeyItem>().ToList();

        /// <summary>
        /// Returns the hand image's sprite name, or null when it has no sprite.
        /// </summary>
        static string Hand() => SceneBuilder.Get<Image>(Game.Find<KeyboardKeys>(), "imgHand").sprite?.name;

        /// <summary>
        /// Returns the manager's right and wrong counts for one key.
        /// </summary>
        static CharKeyboardData Stats(Game game, string id) => game.Mgr.jsonReader.GetKKeyData(id);

        [Fact]
        public void KeysLessonCountsEachKeyAndGoesOnToItsLearnPart()
        {
            using var game = Game.AtLesson(2);
            Assert.Equal("Press <sprite=32>", game.Text("widgetKeys/txtTips"));
            Assert.Equal("f", Hand());

            // j while f is wanted: j plays wrong, f is pointed at again, and the miss counts
            // against f, not j.
            game.Do("j");
            Assert.Equal("ClickWrong", Trigger("j"));
            Assert.Equal("FocusMeEx", Trigger("f"));
            Assert.Equal((0, 1, 0), (Stats(game, "f").right_cnt, Stats(game, "f").wrong_cnt, Stats(game, "j").wrong_cnt));

            // A right f moves both the tip and the hand on to d.
            game.Do("f");
            Assert.Equal("ClickRight", Trigger("f"));
            Assert.Equal("Press <sprite=31>", game.Text("widgetKeys/txtTips"));
            Assert.Equal("d", Hand());
            game.Do("d", "space");
            Assert.Equal("Well done!", game.Text("widgetKeys/txtTips"));

            // Half a second after the part ends, the bottom tips are shown. f there starts the
            // keys part again from its first key.
            game.Do("wait 0.5");
            Assert.True(Game.Find<TypingBottomTips>().isShowed);
            game.Do("f");
            Assert.Equal("Press <sprite=32>", game.Text("widgetKeys/txtTips"));
            // Finishing the part again and pressing space replaces the keys widget with the learn
            // widget, whose boxes show this sequence.
            game.Do("f", "d", "wait 0.5", "space");
            Assert.Null(Game.Find<WidgetKeys>());
            Assert.NotNull(Game.Find<WidgetLearn>());
            Assert.Equal(new[] { "f", "d", "f", "f", "d", "d", "f", "d" }, Engine.ActiveComponents().OfType<KeyChar>()
                .Select(k => SceneBuilder.Get<TMPro.TextMeshProUGUI>(k, "txtChar").text));
        }

        [Fact]
        public void KeysTipsLeftWhileSlidingInStayHidden()
        {
            using var game = Game.AtLesson(2);
            // Finishes the keys part, goes home at once and opens a lesson from the grid while the
            // tips would still be sliding in.
            game.Do("f", "d", "escape", "wait 0.5", "click SHRowCellView#1.onClickMe", "wait 0.5");
            Assert.Equal("Press <sprite=32>", game.Text("widgetKeys/txtTips"));
            Assert.False(Game.Find<TypingBottomTips>().isShowed);
        }

        [Fact]
        public void LearnLessonMovesTheFocusLineAndOnCompletingUnlocksAndSavesTheNext()
        {
            using var game = Game.AtLesson(4);
            var learn = Game.Find<WidgetLearn>();
            var boxes = Engine.ActiveComponents().OfType<KeyChar>().ToArray();
            var line = SceneBuilder.Get<TKCFocusLine>(learn, "focusLine").transform;
            // The learn row has GKismet.rowCharCntInLearn boxes laid out left to right, and the
            // focus line starts on the first.
            Assert.Equal(GKismet.rowCharCntInLearn, boxes.Length);
            Assert.True(boxes[1].transform.position.x > boxes[0].transform.position.x);
            Assert.Equal(boxes[0].transform.position.x, line.position.x, 2);

            // One key and a short wait move the line onto the second box.
            game.Do("f", "wait 0.2");
            Assert.Equal(boxes[1].transform.position.x, line.position.x, 2);
            game.Do(Keys("dsa asd"));
            Assert.Equal(6, Engine.ActiveComponents().OfType<KeyChar>().Count());
            // Finishing the text shows Good job and unlocks lesson 5.
            game.Do(Keys("f dfas"), "wait 0.5");
            Assert.Equal("Good job!", game.Text("goodJob/txtChar"));
            Assert.True(game.Mgr.getLessonData(0, 5).unlocked);

            // f on Good job replays the text from the first box. Finishing it and pressing space
            // goes on to the review.
            game.Do("f");
            Assert.Null(Game.Find<WidgeGoodJob>());
            Assert.Equal(boxes[0].transform.position.x, line.position.x, 2);
            game.Do(Keys("fdsa asdf dfas"), "wait 0.5", "space");
            Assert.NotNull(Game.Find<WidgetReview>());
            game.Restart();
            Assert.True(game.Mgr.getLessonData(0, 5).unlocked);
        }

        [Fact]
        public void ReviewWithEveryKeyRightGetsFiveStarsAThousandPointsAndPerfect()
        {
            using var game = Game.AtLesson(5);
            // 17 presses, all right.
            game.Do(Keys("sad dad adds fads"), "wait 1");
            // Reads the speed while its ring is still counting, then reads it again 1.5 seconds
            // later.
            string speedOnTheWay = game.Text("spdProgress/textVal");
            game.Do("wait 1.5");
            Assert.True(int.Parse(speedOnTheWay) < int.Parse(game.Text("spdProgress/textVal")));   // it counts up with its ring
            Assert.Equal("100%", game.Text("accProgress/textVal"));
            Assert.Equal("1000", game.Text("sumPts/txtPts"));
            Assert.StartsWith("Accuracy:100% Time:00:03 Speed:", game.Text("topTips/txtTips"));
            Assert.EndsWith("wpm", game.Text("TKCWordRange(Clone)/txtTips"));
            Assert.Equal("ShowMe", SceneBuilder.Get<Animator>(Game.Find<SumBadge>(), "ani").lastTrigger);
            Assert.All(Engine.ActiveComponents().OfType<SumStar>(), s => Assert.Equal("ShowStar", SceneBuilder.Get<Animator>(s, "ani").lastTrigger));
            var l5 = game.Mgr.getLessonData(0, 5);
            Assert.Equal((5, 1000, true), (l5.stars, l5.points, l5.perfect));
            Assert.True(game.Mgr.getLessonData(0, 6).unlocked);
        }

        [Fact]
        public void ReviewStarsFollowSpeedAndAccuracyAndNoneBelowEightyPercent()
        {
            using var game = Game.AtLesson(5);
            // "sad dad a" is 9 right keys, then one more at the space. That is 10 of 17, under
            // 80%.
            game.Do(Keys("sad dad aqqq qqqq"), "wait 2");
            Assert.Equal("0", game.Text("sumPts/txtPts"));
            Assert.Equal((0, 0), (game.Mgr.getLessonData(0, 5).stars, game.Mgr.getLessonData(0, 5).points));
            Assert.False(game.Mgr.getLessonData(0, 6).unlocked);

            // 16 of 17 right at 60 wpm: 3 stars for speed and 2 for accuracy over 0.9
            game.Do("f", Keys("sad dad adds fadq"), "wait 2");
            var l5 = game.Mgr.getLessonData(0, 5);
            Assert.Equal((5, 800, false), (l5.stars, l5.points, l5.perfect));
            Assert.True(game.Mgr.getLessonData(0, 6).unlocked);
        }

        [Fact]
        public void ReviewScrollsAsTheTextGoesOn()
        {
            using var game = new Game();
            game.Do("space");
            // Four copies joined by spaces make 71 characters, set as lesson 5's text before it
            // opens.
            string text = string.Join(" ", Enumerable.Repeat("sad dad adds fads", 4));
            game.Mgr.getLessonData(0, 5).gparam = text;
            game.Mgr.userData.setUnlock(0, 5);
            game.Mgr.OpenLesson(5);
            game.Do("wait 0.1");
            var review = Game.Find<WidgetReview>();
            var scroll = review.GetComponent<ScrollRect>();
            Assert.Equal(1f, scroll.verticalNormalizedPosition);
            // After 60 keys the view has scrolled down, and the focus line sits where character 60
            // places it.
            game.Do(Keys(text.Substring(0, 60)), "wait 1");
            Assert.True(scroll.verticalNormalizedPosition < 1f);
            Assert.True(scroll.content.localPosition.y > 0f);
            var chars = Engine.ActiveComponents().OfType<TextKeyChar>().ToList();
            var line = SceneBuilder.Get<TKCFocusLine>(review, "focusLine").transform.position;
            var want = chars[60].GetFocusLinePos(SceneBuilder.Get<float>(review, "focusLineSpaceValue"));
            Assert.Equal((want.x, want.y), (line.x, line.y));

            // a word longer than a row: the layout ends, the word starts a row and what follows it the next
            game.Mgr.getLessonData(0, 5).gparam = "sad " + new string('d', 40) + " fads";
            game.Mgr.OpenLesson(5);
            // The layout runs on a background thread. Join with a 10-second limit turns a layout
            // that never finishes into a failed test instead of a hung run.
            var layout = new System.Threading.Thread(() => game.Do("wait 0.1")) { IsBackground = true };
            layout.Start();
            Assert.True(layout.Join(10000));
            var rows = Engine.ActiveComponents().OfType<TextKeyChar>().Select(c => c.transform.position.y).ToList();
            // Index 0 is in "sad", 4 starts the long word and 45 starts "fads", and each is on a
            // lower row than the one before.
            Assert.True(rows[0] > rows[4] && rows[4] > rows[45]);
        }

        [Fact]
        public void PracticeGoesThroughTheReviewWidget()
        {
            using var game = Game.AtLesson(13);
            // Lesson 13 opens in WidgetReview, not WidgetPractice.
            Assert.NotNull(Game.Find<WidgetReview>());
            Assert.Null(Game.Find<WidgetPractice>());
            game.Do(Keys("dear draw safe wares"), "wait 2");
            Assert.Equal("1000", game.Text("sumPts/txtPts"));
            Assert.True(game.Mgr.getLessonData(0, 14).unlocked);
        }

        [Fact]
        public void OnScreenKeyTypesItsKeyAndEscapeReturnsHome()
        {
            using var game = Game.AtLesson(2);
            // The index among active KeyItems names the f key in the click command as
            // KeyItem#index.
            var keyF = KeyItems().FindIndex(k => k.keyId == "f");
            game.Host.Click("KeyItem#" + keyF + ".OnVKeyboardTouch");
            Assert.Equal("Press <sprite=31>", game.Text("widgetKeys/txtTips"));

            game.Do("escape");
            Assert.NotNull(Game.Find<PageHome>());
            Assert.Null(Game.Find<PageTyping>());
        }

        [Fact]
        public void ARestartKeepsProgressAndKeyStatistics()
        {
            using var game = Game.AtLesson(5);
            // Types the same text as the 5-star, 800-point run, with the last key wrong, and waits
            // before Restart.
            game.Do(Keys("sad dad adds fadq"), "wait 2.5");

            game.Restart();
            game.Do("space");
            var l5 = game.Mgr.getLessonData(0, 5);
            Assert.Equal((5, 800), (l5.stars, l5.points));
            Assert.True(game.Mgr.getLessonData(0, 6).unlocked);
            // s is wanted three times: it is typed right twice, and q comes in its place the third
            // time.
            Assert.Equal((2, 1), (Stats(game, "s").right_cnt, Stats(game, "s").wrong_cnt));
            Assert.Equal("Stars:5", game.Text("txtStars"));
            Assert.Equal("Points:800", game.Text("txtPts"));
            var cells = Engine.ActiveComponents().OfType<SHRowCellView>().ToList();
            // cells[4] shows a green check for its stars. The next cell is unlocked and the one
            // after it locked.
            Assert.Equal("spriteGreenCheck", SceneBuilder.Get<Image>(cells[4], "imageStars").sprite.name);
            Assert.Equal(new[] { "iconUnlock", "iconLock" }, cells.Skip(5).Take(2).Select(c => SceneBuilder.Get<Image>(c, "TopRightIcon").sprite.name));
        }
    }
}
