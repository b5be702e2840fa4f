// Stand-in for the PubAuth sign-in service's client (the service is not rebuilt, nothing leaves this machine): the signed-in
// token and avatar kept in a file of persistentDataPath, a device sign-in, and avatar answers given a few frames later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UnityEngine;

namespace PubAuth
{
    // the signed-in token (null when signed out) and avatar, kept in pubauth.dat (token, avatar, device id; a line each)
    public static class PubAuthGlobalData
    {
        const string FileName = "pubauth.dat";
        static string loadedFrom;
        static string pit;
        static string avatar;
        static string deviceId;

        public static string PIT
        {
            get
            {
                Load();
                return pit;
            }
            set
            {
                Load();
                pit = value;
                Save();
            }
        }

        public static string Avatar
        {
            get
            {
                Load();
                return avatar;
            }
            set
            {
                Load();
                avatar = value;
                Save();
            }
        }

        // made once for this device, then kept in the file
        internal static string DeviceId
        {
            get
            {
                Load();
                if (string.IsNullOrEmpty(deviceId))
                {
                    deviceId = Guid.NewGuid().ToString("N");
                    Save();
                }
                return deviceId;
            }
        }

        // reads the file on first use, and again when the data folder changed
        static void Load()
        {
            string dir = Application.persistentDataPath;
            if (dir == loadedFrom) return;
            loadedFrom = dir;
            string file = Path.Combine(dir, FileName);
            string[] lines = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            pit = Line(lines, 0);
            avatar = Line(lines, 1);
            deviceId = Line(lines, 2);
        }

        static string Line(string[] lines, int i) => i < lines.Length && lines[i].Length > 0 ? lines[i] : null;

        static void Save() => File.WriteAllLines(Path.Combine(loadedFrom, FileName), new[] { pit ?? "", avatar ?? "", deviceId ?? "" });
    }

    public class AvatarResult
    {
        public bool IsAvatarOk { get; set; }
        public string avatar { get; set; }
        public string msg { get; set; }
    }

    public class AuthDlg : MonoBehaviour
    {
        const int ReplyFrames = 30;

        static readonly List<(int frame, TaskCompletionSource<AvatarResult> answer, AvatarResult result)> replies =
            new List<(int, TaskCompletionSource<AvatarResult>, AvatarResult)>();
        static readonly Action hook = Reply;

        // signs this device in at once: the token is made from the device id
        public Task DoTryDeviceLoginAsync()
        {
            PubAuthGlobalData.PIT = "device-" + PubAuthGlobalData.DeviceId;
            return Task.CompletedTask;
        }

        // answers "preset:N"; the caller keeps it in PubAuthGlobalData.Avatar
        public Task<AvatarResult> SetAvatarPresetAsync(int idx)
        {
            if (string.IsNullOrEmpty(PubAuthGlobalData.PIT)) return Later(Refused("未登录"));
            return Later(new AvatarResult { IsAvatarOk = true, avatar = "preset:" + idx, msg = "" });
        }

        // keeps the image as a file named by its hash and answers its file:// URL
        public Task<AvatarResult> UploadAvatarAsync(byte[] image)
        {
            if (string.IsNullOrEmpty(PubAuthGlobalData.PIT)) return Later(Refused("未登录"));
            if (image == null || image.Length == 0) return Later(Refused("图片为空"));
            string hash = Convert.ToHexString(SHA256.HashData(image)).Substring(0, 16).ToLowerInvariant();
            string path = Path.Combine(Application.persistentDataPath, "avatar_" + hash + ".png");
            File.WriteAllBytes(path, image);
            return Later(new AvatarResult { IsAvatarOk = true, avatar = new Uri(path).AbsoluteUri, msg = "" });
        }

        static AvatarResult Refused(string msg) => new AvatarResult { IsAvatarOk = false, avatar = "", msg = msg };

        // the answer comes ReplyFrames frames later, on the frame loop, as a round trip to the service would
        static Task<AvatarResult> Later(AvatarResult result)
        {
            if (!Engine.HasFrameHook(hook))
            {
                replies.Clear();
                Engine.AddFrameHook(hook);
            }
            var answer = new TaskCompletionSource<AvatarResult>();
            replies.Add((Time.frameCount + ReplyFrames, answer, result));
            return answer.Task;
        }

        static void Reply()
        {
            foreach (var r in replies.ToArray())
            {
                if (Time.frameCount < r.frame) continue;
                replies.Remove(r);
                r.answer.SetResult(r.result);
            }
        }
    }
}
