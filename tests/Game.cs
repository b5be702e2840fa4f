// A game started through the example's scene, with its saved data in a temporary folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TypingPro.Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TypingPro.Tests
{
    public sealed class Game : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "typingpro-" + Guid.NewGuid().ToString("N"));
        public Host Host { get; private set; }

        public Game(bool start = true)
        {
            Directory.CreateDirectory(Dir);
            // The variable is process-wide, so two games must not run at once. The assembly
            // attribute above turns off parallel tests for that reason.
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Dir);
            Host = new Host();
            if (start) Host.Start();
        }

        // A started game on the home page with that lesson unlocked and open.
        public static Game AtLesson(int id)
        {
            var game = new Game();
            game.Do("space");
            // The lesson is unlocked before it is opened, so any lesson id can be used.
            game.Mgr.userData.setUnlock(0, id);
            game.Mgr.OpenLesson(id);
            game.Do("wait 0.2");
            return game;
        }

        // A new start of the program on the same saved data.
        public void Restart()
        {
            // The folder and the environment variable stay the same, so the new host reads the
            // saved data.
            Host = new Host();
            Host.Start();
        }

        public List<string> Do(params string[] commands) => commands.SelectMany(c => Host.Command(c)).ToList();

        // The text of the first active text whose path ends with the given part, or null.
        public string Text(string pathEnd) => Host.Texts().Where(t => t.path.EndsWith(pathEnd)).Select(t => t.text).FirstOrDefault();

        public static T Find<T>() where T : Component => Host.Find<T>();

        public SystemMgr Mgr => SystemMgr.Singleton;

        public void Dispose()
        {
            // Only an IOException from the delete is ignored, so a locked leftover file does not
            // fail the test.
            Engine.Reset();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
