/*
 * Downloads an image URL into a Sprite with a centred pivot, inside a coroutine that the caller
 * must start. It reports the result through one of two callbacks. Each successful result is kept
 * per URL in a static dictionary for the life of the process, so a repeat request for that URL
 * finishes without a network call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace TypingPro
{
    // 一个非常简单的头像加载工具。它负责把 url 图片
    // 变成 Sprite，结果按 url 缓存到仅存在于内存里的字典。
    public static class AvatarKit
    {
        private static readonly Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();

        // 通过 url 拿图片
        public static IEnumerator LoadSpriteCo(string url,
            Action<Sprite> onLoaded,
            Action<string> onFailed)
        {
            // The null test also rejects a cached Sprite that has since been destroyed, so that
            // URL is downloaded again. Failures are never cached, so a failed URL is retried on
            // every call.
            if (cache.TryGetValue(url, out var cached) && cached != null)
            {
                onLoaded(cached);
                yield break;
            }

            using UnityWebRequest req = UnityWebRequestTexture.GetTexture(url);
            yield return req.SendWebRequest();
            if (req.result != UnityWebRequest.Result.Success)
            {
                onFailed?.Invoke(req.error);
                yield break;
            }

            var tex = DownloadHandlerTexture.GetContent(req);
            if (tex == null)
            {
                onFailed?.Invoke("头像纹理为空");
                yield break;
            }

            var sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            cache[url] = sprite;
            onLoaded(sprite);
        }
    }
}
