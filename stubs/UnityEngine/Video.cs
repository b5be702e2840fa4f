// Stand-in for Unity's UnityEngine.Video (VideoClip, VideoPlayer): no decoding and no picture, a blank clip of a fixed
// size and length, and a player whose clock follows the frame loop and tells when the clip's end is reached.
using System;

namespace UnityEngine.Video
{
    // a blank placeholder clip: 1280 x 720, 30 frames a second, 10 seconds
    public class VideoClip : Object
    {
        public uint width { get; } = 1280;
        public uint height { get; } = 720;
        public double length { get; } = 10.0;
        public double frameRate { get; } = 30.0;
        public ulong frameCount => (ulong)Math.Round(length * frameRate);
    }

    public class VideoPlayer : Behaviour, IFrameTick
    {
        public delegate void EventHandler(VideoPlayer source);

        [field: NonSerialized]
        public event EventHandler loopPointReached;

        public RenderTexture targetTexture;
        VideoClip clipAsset;
        [NonSerialized] double clock;
        [NonSerialized] bool playing;
        [NonSerialized] internal float directAudioVolume = 1f;

        public VideoClip clip
        {
            get => clipAsset;
            set
            {
                clipAsset = value;
                clock = 0.0;
            }
        }

        public bool isPlaying => playing;
        public double time => clock;
        public ulong frameCount => clipAsset == null ? 0UL : clipAsset.frameCount;

        public long frame
        {
            get => clipAsset == null ? 0L : (long)Math.Floor(clock * clipAsset.frameRate + 1e-6);
            set => clock = clipAsset == null ? 0.0 : Math.Clamp(value / clipAsset.frameRate, 0.0, clipAsset.length);
        }

        public void Play()
        {
            if (clipAsset == null) return;
            if (clock >= clipAsset.length) clock = 0.0;
            playing = true;
        }

        public void Pause() => playing = false;

        public void Stop()
        {
            playing = false;
            clock = 0.0;
        }

        public void SetDirectAudioVolume(ushort trackIndex, float volume) => directAudioVolume = volume;

        void IFrameTick.Tick()
        {
            if (!playing || !enabled || clipAsset == null) return;
            clock += Time.deltaTime;
            if (clock >= clipAsset.length - 1e-6)
            {
                clock = clipAsset.length;
                playing = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
