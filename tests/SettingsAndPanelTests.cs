/*
 * Checks the me panel and the settings: the language switch, typing being blocked while the panel
 * is open, the volume sliders, the two key statistics keyboards, the clear button and the hand
 * buttons. Clicks go to named handlers as click commands, some with an argument. A Restart checks
 * which of these settings are saved.
 */
using System.Collections.Generic;
using System.Linq;
using TypingPro.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TypingPro.Tests
{
    public class SettingsAndPanelTests
    {
        /// <summary>
        /// Finds the key's StatsKeyItem on one of the panel's two statistics keyboards, picked by
        /// field name, and returns its background color. Single fails the test if the key is
        /// missing or listed twice.
        /// </summary>
        static Color KeyColor(string board, string keyId)
        {
            var sk = SceneBuilder.Get<StatsKeyboard>(Game.Find<MePanel>(), board);
            var item = SceneBuilder.Get<List<StatsKeyItem>>(sk, "keyItems").Single(k => k.keyId == keyId);
            return SceneBuilder.Get<Image>(item, "keyBg").color;
        }

        /// <summary>
        /// Only red and green are compared, to three decimals. Blue and alpha are not checked.
        /// </summary>
        static void AssertColor(float red, float green, Color c)
        {
            Assert.Equal(red, c.r, 3);
            Assert.Equal(green, c.g, 3);
        }

        [Fact]
        public void LanguageSwitchChangesHomeAndLessonTextsAndIsKeptAfterRestart()
        {
            using var game = Game.AtLesson(2);
            Assert.Equal("Press <sprite=32>", game.Text("widgetKeys/txtTips"));
            // The top bar's language button changes the open lesson's tips and the panel texts at
            // once.
            game.Do("click TopBar.onChgLan");
            Assert.Equal("请按 <sprite=32>", game.Text("widgetKeys/txtTips"));
            Assert.Equal("按键正确率", game.Text("MePanel/statsAcc"));
            // Escape goes home, where the course progress also shows in the new language.
            game.Do("escape");
            Assert.Equal("课程进度:3%", game.Text("txtTotalRate"));

            game.Do("wait 2");
            // After Restart on the same data, the splash and home texts are still in the switched
            // language.
            game.Restart();
            Assert.Equal("按空格键进入", game.Text("Splash/txtEnterTips"));
            game.Do("space");
            Assert.Equal("课程进度:3%", game.Text("txtTotalRate"));
        }

        [Fact]
        public void MePanelStopsTypingWhileOpenButTildaAndEscapeStillWork()
        {
            using var game = Game.AtLesson(2);
            // With the panel open, f is not typed, so the tip still asks for the first key.
            game.Do("tilda", "f");
            Assert.Equal("Press <sprite=32>", game.Text("widgetKeys/txtTips"));
            // The second tilda closes the panel, so this f is typed and the tip moves on.
            game.Do("tilda", "f");
            Assert.Equal("Press <sprite=31>", game.Text("widgetKeys/txtTips"));

            // Escape still works with the panel open and leads home.
            game.Do("tilda", "escape");
            Assert.NotNull(Game.Find<PageHome>());
        }

        [Fact]
        public void VolumeSlidersRoundToATenthSetTheMusicAndVideoAndComeBackAfterRestart()
        {
            using var game = new Game();
            // Two spaces go from the splash through home into a video page. The sliders then get
            // 0.46 for music and 0.33 for sound.
            game.Do("space", "space", "tilda", "click MePanel.OnBGMValChged 0.46", "click MePanel.OnSFXValChged 0.33");
            var panel = Game.Find<MePanel>();
            // 0.46 rounds to 0.5 for the music of both games, and 0.33 rounds to 0.3 for the
            // video's direct audio volume.
            Assert.Equal(0.5f, SceneBuilder.Get<AudioSource>(panel, "audioGFloat").volume);
            Assert.Equal(0.5f, SceneBuilder.Get<AudioSource>(panel, "audioGMonster").volume);
            var video = SceneBuilder.Get<UnityEngine.Video.VideoPlayer>(Game.Find<PageVideo>(), "videoPlayer");
            Assert.Equal(0.3f, SceneBuilder.Get<float>(video, "directAudioVolume"));

            game.Do("wait 2");
            game.Restart();
            game.Do("space");
            panel = Game.Find<MePanel>();
            // After Restart, both sliders and the game music come back at their rounded values,
            // and the manager's sfxVolume is 0.3.
            Assert.Equal(0.5f, SceneBuilder.Get<Slider>(panel, "bgmSlider").value);
            Assert.Equal(0.3f, SceneBuilder.Get<Slider>(panel, "sfxSlider").value);
            Assert.Equal(0.5f, SceneBuilder.Get<AudioSource>(panel, "audioGMonster").volume);
            Assert.Equal(0.3f, game.Mgr.sfxVolume);
        }

        [Fact]
        public void StatisticsKeyboardsShowEachKeysAccuracyAndPresses()
        {
            using var game = Game.AtLesson(2);
            // f is right at once. j comes while d is wanted, so it counts as a wrong press of d,
            // and then d is right. That leaves f 1 of 1 right, d 1 of 2, and a never pressed.
            game.Do("f", "j", "d", "tilda");
            // On the accuracy keyboard, all right is pure green, half right is 0.5 red and 0.5
            // green, and a key with no presses is red.
            AssertColor(0f, 1f, KeyColor("statsKeyboardAcc", "f"));
            AssertColor(0.5f, 0.5f, KeyColor("statsKeyboardAcc", "d"));
            AssertColor(1f, 0f, KeyColor("statsKeyboardAcc", "a"));
            // presses against the most pressed key (2), scaled by 0.1 under 100 presses
            AssertColor(0.95f, 0.05f, KeyColor("statsKeyboardTtl", "f"));
            // f has 1 press and d has 2, the most. So f's green is 1/2 × 0.1 = 0.05 and d's is 2/2
            // × 0.1 = 0.1.
            AssertColor(0.9f, 0.1f, KeyColor("statsKeyboardTtl", "d"));
        }

        [Fact]
        public void ClearButtonNeedsTenQuickClicksAndClearsProgressAndKeyStatistics()
        {
            using var game = new Game();
            // Goes past the splash and home, waits 12 seconds, types f and d, goes back home and
            // opens the panel.
            game.Do("space", "space", "wait 12", "f", "d", "escape", "tilda");
            // Saving three stars on lesson 2 raises the course progress from 3% to 6%.
            game.Mgr.userData.setStars(0, 2, 3);
            game.Mgr.SaveUserData();
            Assert.Equal("Course progress:6%", game.Text("txtTotalRate"));
            var clear = SceneBuilder.Get<GameObject>(Game.Find<MePanel>(), "btnClearAllData");
            // Nine head clicks, then a pause over one second before the tenth. The clicks are not
            // quick enough to count as ten, so the button stays hidden.
            for (int i = 0; i < 9; i++) game.Do("click MePanel.OnHeadChg 0");
            game.Do("wait 1.1", "click MePanel.OnHeadChg 0");
            Assert.False(clear.activeSelf);
            // Nine quick clicks after that tenth one make ten in a row, which shows the button.
            for (int i = 0; i < 9; i++) game.Do("click MePanel.OnHeadChg 0");
            Assert.True(clear.activeSelf);
            Assert.Equal("Clear left hand data", game.Text("btnClearAllData/leftDataClearnLabel"));

            // Clearing drops progress back to 3% and turns f's accuracy red. After Restart only
            // lesson 1 is unlocked, and lesson 2's stars and f's right count are 0.
            game.Do("click MePanel.OnLeftHandDataClean");
            Assert.Equal("Course progress:3%", game.Text("txtTotalRate"));
            AssertColor(1f, 0f, KeyColor("statsKeyboardAcc", "f"));
            game.Restart();
            Assert.True(game.Mgr.getLessonData(0, 1).unlocked);
            Assert.False(game.Mgr.getLessonData(0, 2).unlocked);
            Assert.Equal(0, game.Mgr.getLessonData(0, 2).stars);
            Assert.Equal(0, game.Mgr.jsonReader.GetKKeyData("f").right_cnt);
        }

        [Fact]
        public void HandButtonsChangeTheHandImageAndKeyboardAndAreSavedAtOnce()
        {
            using var game = Game.AtLesson(2);
            var keys = Game.Find<KeyboardKeys>();
            var hand = SceneBuilder.Get<Image>(keys, "imgHand");
            Assert.Equal("f", hand.sprite.name);
            // Right, both and left each change the hand type at once but keep the f hand image.
            foreach (var (button, type) in new[] { ("OnHandRight", HandType.right), ("OnHandBoth", HandType.both), ("OnHandLeft", HandType.left) })
            {
                game.Do("click HandBtn." + button);
                Assert.Equal(type, game.Mgr.GetHandType());
                Assert.Equal("f", hand.sprite.name);
            }
            // Hide shows the empty image and keeps the keyboard. Nothing also hides the keyboard.
            game.Do("click HandBtn.OnHandHide");
            Assert.Equal("empty", hand.sprite.name);
            Assert.True(keys.rectKeyboard.gameObject.activeSelf);
            game.Do("click HandBtn.OnNothing");
            Assert.Equal("empty", hand.sprite.name);
            Assert.False(keys.rectKeyboard.gameObject.activeSelf);

            // After Restart the hand type is still nothing and the last lesson id is 2. Reopening
            // that lesson shows no keyboard.
            game.Restart();
            Assert.Equal(HandType.nothing, game.Mgr.GetHandType());
            Assert.Equal(2, game.Mgr.lessonId);
            game.Do("space");
            game.Mgr.userData.setUnlock(0, 2);
            game.Mgr.OpenLesson(2);
            game.Do("wait 0.2");
            Assert.False(Game.Find<KeyboardKeys>().rectKeyboard.gameObject.activeSelf);
        }
    }
}
