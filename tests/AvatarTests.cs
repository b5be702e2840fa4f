/*
 * xUnit tests that drive a Game harness through scripted steps (key names, clicks on panel methods
 * given by name, waits in seconds) and then check three things: the avatar value kept in
 * PubAuthGlobalData, the sprite on MePanel's head image and the tip text. Each test builds its own
 * Game in a using block, so the game is disposed at the end. Restart is used to show that a saved
 * choice or upload comes back without any further click. Uploads go through SystemMgr.UploadAvatar
 * with MePanel.ShowHeadTip as the callback that reports the outcome as a tip.
 */
using System;
using System.IO;
using PubAuth;
using TypingPro.Example;
using UnityEngine.UI;
using Xunit;

namespace TypingPro.Tests
{
    public class AvatarTests
    {
        // a 4 x 3 PNG as far as GetContent reads it: signature and IHDR
        static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 4, 0, 0, 0, 3, 8, 2, 0, 0, 0 };

        /// <summary>
        /// Looks up the panel registered under "mePanel" and then its "imgHead" image. The sprite's
        /// name tells which preset is on show.
        /// </summary>
        static Image Head(Game game) => SceneBuilder.Get<Image>(SceneBuilder.Get<MePanel>(game.Mgr, "mePanel"), "imgHead");

        static string Tip(Game game) => game.Text("MePanel/headTips");

        [Fact]
        public void ChosenPresetIsSavedShownAndThereAfterRestart()
        {
            using var game = new Game();
            // A PIT is present from the start. The signed-out test clears it to null to undo this.
            Assert.StartsWith("device-", PubAuthGlobalData.PIT);
            game.Do("space", "tilda", "click MePanel.OnHeadChg 2", "wait 1");
            Assert.Equal("preset:2", PubAuthGlobalData.Avatar);
            Assert.Equal("head2", Head(game).sprite.name);
            // Both choices go out in one step, and the assertion checks that the later choice is
            // the one that ends up stored.
            game.Do("click MePanel.OnHeadChg 1", "click MePanel.OnHeadChg 2", "wait 1");   // back to 2 while 1 is sent
            Assert.Equal("preset:2", PubAuthGlobalData.Avatar);

            // After the restart the preset is shown again without any click.
            game.Restart();
            Assert.Equal("head2", Head(game).sprite.name);
        }

        [Fact]
        public void QuickChoicesSendOnlyTheLast()
        {
            using var game = new Game();
            var log = new StringWriter();
            var err = Console.Error;
            // Console.Error is captured so the test can see which presets were written there. It
            // is restored in finally so that a failing step does not leave later tests writing
            // into this StringWriter.
            Console.SetError(log);
            try
            {
                game.Do("space", "tilda", "click MePanel.OnHeadChg 1", "click MePanel.OnHeadChg 2", "click MePanel.OnHeadChg 3", "wait 2");
            }
            finally
            {
                Console.SetError(err);
            }
            // The first choice reaches the log and the middle one does not, while the last one is
            // what ends up saved and shown.
            Assert.Contains("preset:1", log.ToString());
            Assert.DoesNotContain("preset:2", log.ToString());
            Assert.Equal("preset:3", PubAuthGlobalData.Avatar);
            Assert.Equal("head3", Head(game).sprite.name);
        }

        [Fact]
        public void NotSignedInTipsAndSavesNothing()
        {
            using var game = new Game();
            game.Do("space", "tilda");
            // The PIT is cleared only after the opening steps, so every later click runs without
            // it.
            PubAuthGlobalData.PIT = null;
            game.Do("click MePanel.OnHeadChg 3", "wait 1");
            Assert.Equal("未登录，头像更换不会被保存", Tip(game));
            Assert.Null(PubAuthGlobalData.Avatar);

            game.Do("click MePanel.OnUploadHeadClick");
            Assert.Equal("请先登录后再上传头像", Tip(game));

            // Calls the upload directly, with bytes and the tip callback and no file picker, so
            // the signed-out reply becomes the tip.
            game.Mgr.UploadAvatar(Png, Game.Find<MePanel>().ShowHeadTip);
            game.Do("wait 1");
            Assert.Equal("未登录", Tip(game));
            Assert.Null(PubAuthGlobalData.Avatar);
        }

        [Fact]
        public void UploadedImageIsSavedLoadedShownAndStartsTheCooldown()
        {
            using var game = new Game();
            string png = Path.Combine(game.Dir, "picked.png");
            File.WriteAllBytes(png, Png);
            // The upload starts through a click step that passes the file path and the callback. A
            // click on the upload button while that upload runs shows the in-progress tip.
            game.Do("space", "tilda", "click SystemMgr.UploadAvatar " + png + " MePanel.ShowHeadTip");
            game.Do("click MePanel.OnUploadHeadClick");
            Assert.Equal("正在上传头像，请稍候…", Tip(game));

            game.Do("wait 0.5");
            Assert.Equal("头像上传成功", Tip(game));
            // Avatar holds a file URI, and the file it points to holds exactly the uploaded bytes.
            // The texture size matches the 4 x 3 named for Png.
            var url = new Uri(PubAuthGlobalData.Avatar);
            Assert.Equal(Png, File.ReadAllBytes(url.LocalPath));
            Assert.Equal(4, Head(game).sprite.texture.width);
            Assert.Equal(3, Head(game).sprite.texture.height);

            game.Do("click MePanel.OnUploadHeadClick");
            Assert.Equal("两次上传至少间隔 10 秒，请 10 秒后再试", Tip(game));
            // The cooldown counts down in whole seconds: 10 right after success, 10 - 3 = 7 after
            // three seconds, and after seven more the default tip returns.
            game.Do("wait 3");
            Assert.Equal("两次上传至少间隔 10 秒，请 7 秒后再试", Tip(game));
            game.Do("wait 7");
            Assert.Equal("当前使用账号头像（点击 + 可更换）", Tip(game));

            // signed in on this machine the picker can't open: its err is the tip
            game.Do("click MePanel.OnUploadHeadClick");
            Assert.Equal("无法打开选择图片的窗口（仅支持 Windows）", Tip(game));

            game.Restart();
            // A short wait after the restart lets the uploaded image load again before its size is
            // checked.
            game.Do("wait 0.1");
            Assert.Equal(3, Head(game).sprite.texture.height);
        }

        [Fact]
        public void UploadThatCannotBeShownTipsSo()
        {
            using var game = new Game();
            game.Do("space", "tilda");
            // Three bytes that are no image: the upload still reports success, but display fails
            // and the head sprite stays null.
            game.Mgr.UploadAvatar(new byte[] { 1, 2, 3 }, Game.Find<MePanel>().ShowHeadTip);
            game.Do("wait 1");
            Assert.Equal("头像已上传，但加载显示失败", Tip(game));
            Assert.Null(Head(game).sprite);
        }
    }
}
