// Stand-in for Unity's UnityEngine.Networking (UnityWebRequest, UnityWebRequestTexture, DownloadHandlerTexture): fetches
// file:// and http(s) URLs for real off the frame loop, finishes the request on a frame, reads a PNG's or JPEG's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient http = new HttpClient();
        static readonly List<UnityWebRequest> pending = new List<UnityWebRequest>();
        static readonly Action hook = FinishDone;

        readonly string url;
        internal readonly DownloadHandlerTexture handler;
        Task<(Result result, string error, byte[] data)> fetch;
        UnityWebRequestAsyncOperation operation;

        internal UnityWebRequest(string url, DownloadHandlerTexture handler)
        {
            this.url = url;
            this.handler = handler;
        }

        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }

        // starts the fetch; the operation is done on the first frame after it ended
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Calling this a second time returns the same operation and starts no new fetch,
            // unlike Unity, which throws an InvalidOperationException when a request is sent
            // again.
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation();
            fetch = Task.Run(() => Fetch(url));
            if (!Engine.HasFrameHook(hook))
            {
                pending.Clear();
                Engine.AddFrameHook(hook);
            }
            pending.Add(this);
            return operation;
        }

        /// <summary>
        /// Dispose only drops the request from the frame list, so its operation is never marked
        /// done and the background fetch keeps running, unlike Unity, which aborts a request still
        /// in progress.
        /// </summary>
        public void Dispose() => pending.Remove(this);

        static async Task<(Result, string, byte[])> Fetch(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    if (!File.Exists(uri.LocalPath)) return (Result.ConnectionError, "Cannot connect to destination host: " + uri.LocalPath, null);
                    return (Result.Success, null, await File.ReadAllBytesAsync(uri.LocalPath));
                }
                using var response = await http.GetAsync(uri);
                if (!response.IsSuccessStatusCode)
                {
                    string reason = response.ReasonPhrase ?? response.StatusCode.ToString();
                    return (Result.ProtocolError, $"HTTP/{response.Version.ToString(2)} {(int)response.StatusCode} {reason}", null);
                }
                return (Result.Success, null, await response.Content.ReadAsByteArrayAsync());
            }
            catch (Exception e)
            {
                return (Result.ConnectionError, e.Message, null);
            }
        }

        static void FinishDone()
        {
            foreach (var req in pending.ToArray())
            {
                if (!req.fetch.IsCompleted && !req.url.StartsWith("file:")) continue; // a local file is read within the frame
                pending.Remove(req);
                (req.result, req.error, byte[] data) = req.fetch.Result;
                if (req.handler != null) req.handler.data = data;
                req.operation.isDone = true;
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, new DownloadHandlerTexture());
    }

    public class DownloadHandlerTexture
    {
        internal byte[] data;

        // a texture of the image's size (from a PNG's IHDR or a JPEG's SOF0/SOF2), null when the data is no such image
        public static Texture2D GetContent(UnityWebRequest www)
        {
            byte[] d = www.handler?.data;
            if (www.result != UnityWebRequest.Result.Success || d == null) return null;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G' && d[12] == 'I' && d[13] == 'H' && d[14] == 'D' && d[15] == 'R')
            {
                return Texture(BigEndian(d, 16, 4), BigEndian(d, 20, 4));
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 3 < d.Length && d[i] == 0xFF)
                {
                    int marker = d[i + 1];
                    if (marker == 0xFF || marker == 0x01 || marker >= 0xD0 && marker <= 0xD8)
                    {
                        i += marker == 0xFF ? 1 : 2;
                        continue;
                    }
                    if (marker == 0xDA || marker == 0xD9) break;
                    if ((marker == 0xC0 || marker == 0xC2) && i + 8 < d.Length)
                    {
                        return Texture(BigEndian(d, i + 7, 2), BigEndian(d, i + 5, 2));
                    }
                    i += 2 + BigEndian(d, i + 2, 2);
                }
            }
            return null;
        }

        static Texture2D Texture(int width, int height) => width > 0 && height > 0 ? new Texture2D(width, height) : null;

        static int BigEndian(byte[] d, int at, int count)
        {
            int v = 0;
            for (int k = 0; k < count; k++) v = v << 8 | d[at + k];
            return v;
        }
    }
}
