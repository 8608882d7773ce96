// Stands in for the Unity engine (UnityEngine.Video): a plain replacement that lets the project's code run outside Unity.
// Nothing is decoded or shown. Prepare succeeds in a later frame when the clip or the url's file exists (and
// reports an error otherwise); a started video has no frames, so it reaches its end in the next frame.
using System;
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }

    public enum VideoRenderMode
    {
        CameraNearPlane = 1
    }

    public enum VideoAudioOutputMode
    {
        Direct = 2
    }

    public enum VideoAspectRatio
    {
        FitHorizontally = 2,
        FitInside = 3
    }

    public sealed class VideoClip : Object
    {
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private bool _playing;
        private int _playToken;

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public VideoSource source { get; set; }
        public string url { get; set; } = "";
        public VideoClip clip { get; set; }
        public VideoRenderMode renderMode { get; set; }
        public Camera targetCamera { get; set; }
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool waitForFirstFrame { get; set; } = true;
        public bool isLooping { get; set; }
        public bool isPrepared { get; private set; }

        /// <summary>Runs action in the next frame (through an operation that the loop completes).</summary>
        private static void NextFrame(Action action) => new AsyncOperation(() => true).completed += _ => action();

        private bool SourceExists()
        {
            if (source == VideoSource.VideoClip) return clip != null;
            if (string.IsNullOrEmpty(url)) return false;
            var path = Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : url;
            return File.Exists(path);
        }

        private void Fail() => errorReceived?.Invoke(this, "Cannot read file " + (source == VideoSource.Url ? url : "(no clip)"));

        public void Prepare()
        {
            NextFrame(() =>
            {
                if (!IsAlive(this)) return;
                if (!SourceExists())
                {
                    Fail();
                    return;
                }
                isPrepared = true;
                prepareCompleted?.Invoke(this);
            });
        }

        public void Play()
        {
            if (!isPrepared && !SourceExists())
            {
                NextFrame(Fail);
                return;
            }
            isPrepared = true;
            if (_playing) return;
            _playing = true;
            var token = ++_playToken;
            NextFrame(() =>
            {
                if (!IsAlive(this) || token != _playToken) return;
                if (!isLooping) _playing = false;
                loopPointReached?.Invoke(this);
            });
        }

        /// <summary>Nothing is shown, so there is nothing to pause.</summary>
        public void Pause()
        {
        }

        public void Stop()
        {
            _playing = false;
            isPrepared = false;
            _playToken++;
        }
    }
}
