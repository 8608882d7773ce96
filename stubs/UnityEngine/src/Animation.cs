// Stands in for the Unity engine (Animator, animation clips, audio, particles): a plain replacement that lets the project's code run outside Unity.
// Nothing is animated, played or emitted: these are holders of the values the code sets and reads, with time
// advancing where the code steps or waits on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        public string name { get; set; } = "";
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal float lengthValue;
        internal bool looping;

        public float length => lengthValue;
        public bool loop => looping;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length { get; set; }
        public bool isLooping { get; set; }
        public bool empty => length <= 0f;
        public AnimationEvent[] events => _events.ToArray();

        public void AddEvent(AnimationEvent evt) => _events.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>
    /// Holds parameters and the played state. There is no controller asset, so runtimeAnimatorController stays
    /// null unless the code sets one; a state started by Play takes the length of that controller's clip of
    /// the same name. Update(dt), called by the code, consumes the set triggers.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private readonly HashSet<int> _triggers = new HashSet<int>();
        private AnimatorStateInfo _state;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
        public bool isInitialized => true;
        public AnimatorControllerParameter[] parameters { get; set; } = new AnimatorControllerParameter[0];

        public static int StringToHash(string name)
        {
            unchecked
            {
                var hash = (int)2166136261;
                foreach (var ch in name ?? "") hash = (hash ^ ch) * 16777619;
                return hash;
            }
        }

        public void SetFloat(string name, float value) => _floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => _bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => _bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;
        public void SetTrigger(string name) => _triggers.Add(StringToHash(name));
        public void SetTrigger(int id) => _triggers.Add(id);
        public void ResetTrigger(string name) => _triggers.Remove(StringToHash(name));
        public void ResetTrigger(int id) => _triggers.Remove(id);

        public void Play(string stateName) => Play(stateName, -1, 0f);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var clip = runtimeAnimatorController?.animationClips?.FirstOrDefault(c => c != null && c.name == stateName);
            _state = new AnimatorStateInfo { lengthValue = clip != null ? clip.length : 0f, looping = clip != null && clip.isLooping };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _state;

        public void Update(float deltaTime) => _triggers.Clear();
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        MPEG = 13,
        OGGVORBIS = 14,
        WAV = 20
    }

    /// <summary>A sound: its name and length (read from a WAV header when loaded from bytes).</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int frequency { get; private set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };

        internal static AudioClip FromBytes(string name, byte[] data)
        {
            var clip = new AudioClip { name = name };
            // RIFF/WAVE: sample rate at 24, byte rate at 28, then chunks up to "data".
            if (data != null && data.Length > 44 && data[0] == (byte)'R' && data[8] == (byte)'W')
            {
                clip.frequency = BitConverter.ToInt32(data, 24);
                var byteRate = BitConverter.ToInt32(data, 28);
                for (var i = 12; i + 8 <= data.Length;)
                {
                    var size = BitConverter.ToInt32(data, i + 4);
                    if (data[i] == (byte)'d' && data[i + 1] == (byte)'a' && data[i + 2] == (byte)'t' && data[i + 3] == (byte)'a')
                    {
                        clip.length = byteRate > 0 ? (float)size / byteRate : 0f;
                        break;
                    }
                    i += 8 + Math.Max(0, size);
                }
            }
            return clip;
        }
    }

    /// <summary>Plays nothing; isPlaying stays true for the clip's length (game time) unless looping or stopped.</summary>
    public sealed class AudioSource : Behaviour
    {
        private float _startedAt = -1f;
        private bool _paused;
        private float _pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public int priority { get; set; } = 128;

        private float Length => clip != null ? clip.length : 0f;

        public float time
        {
            get
            {
                if (_startedAt < 0f) return 0f;
                var t = (_paused ? _pausedAt : Time.time) - _startedAt;
                return loop && Length > 0f ? t % Length : Math.Min(t, Length);
            }
            set
            {
                if (_startedAt >= 0f) _startedAt = (_paused ? _pausedAt : Time.time) - value;
            }
        }

        public bool isPlaying => _startedAt >= 0f && !_paused && clip != null && (loop || Time.time - _startedAt < Length);

        public void Play()
        {
            _startedAt = Time.time;
            _paused = false;
        }

        public void Stop()
        {
            _startedAt = -1f;
            _paused = false;
        }

        public void Pause()
        {
            if (_startedAt < 0f || _paused) return;
            _paused = true;
            _pausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _startedAt += Time.time - _pausedAt;
            _paused = false;
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear = 0,
        StopEmitting = 1
    }

    /// <summary>
    /// Emits no particles. Play starts it, Stop ends it; without looping it stops by itself after the
    /// duration (game time).
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private float _startedAt = -1f;
        private readonly Settings _settings = new Settings();

        internal sealed class Settings
        {
            public float duration = 5f;
            public bool loop = true;
            public int maxParticles = 1000;
        }

        public MainModule main => new MainModule(_settings);

        public bool isPlaying => _startedAt >= 0f && (_settings.loop || Time.time - _startedAt < _settings.duration);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            _startedAt = Time.time;
            if (withChildren) ForChildren(p => p.Play(false));
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            _startedAt = -1f;
            if (withChildren) ForChildren(p => p.Stop(false, stopBehavior));
        }

        public void Clear()
        {
        }

        public int GetParticles(Particle[] particles) => 0;

        private void ForChildren(Action<ParticleSystem> action)
        {
            if (gameObject == null) return;
            foreach (var p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
            {
                if (!ReferenceEquals(p, this)) action(p);
            }
        }

        public struct Particle
        {
            public float remainingLifetime { get; set; }
        }

        public struct MainModule
        {
            private readonly Settings _s;

            internal MainModule(Settings s)
            {
                _s = s;
            }

            public float duration { get => _s.duration; set => _s.duration = value; }
            public bool loop { get => _s.loop; set => _s.loop = value; }
            public int maxParticles { get => _s.maxParticles; set => _s.maxParticles = value; }
        }
    }
}
