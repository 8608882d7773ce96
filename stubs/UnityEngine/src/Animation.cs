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

        public float length => lengthValue;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public AnimatorClipInfo animatorClipInfo { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public bool isLooping { get; set; }

        /// <summary>Nothing is animated, so no event is raised and none is kept.</summary>
        public void AddEvent(AnimationEvent evt)
        {
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>
    /// Holds parameters and the played state. There is no controller asset, so runtimeAnimatorController stays
    /// null unless the code sets one; a state started by Play takes the length of that controller's clip of
    /// the same name. Triggers are not kept: no state machine runs to consume them.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        private readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        private AnimatorStateInfo _state;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Vector3 deltaPosition => Vector3.zero;
        public Quaternion deltaRotation => Quaternion.identity;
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
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0f;
        public void SetBool(string name, bool value) => _bools[StringToHash(name)] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;

        public void SetTrigger(string name)
        {
        }

        public void SetTrigger(int id)
        {
        }

        public void ResetTrigger(string name)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var clip = runtimeAnimatorController?.animationClips?.FirstOrDefault(c => c != null && c.name == stateName);
            _state = new AnimatorStateInfo { lengthValue = clip != null ? clip.length : 0f };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => _state;

        public void Update(float deltaTime)
        {
        }
    }

    public enum AudioType
    {
        MPEG = 13
    }

    /// <summary>A sound: its name and length (read from a WAV header when loaded from bytes).</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromBytes(string name, byte[] data)
        {
            var clip = new AudioClip { name = name };
            // RIFF/WAVE: byte rate at 28, then chunks up to "data".
            if (data != null && data.Length > 44 && data[0] == (byte)'R' && data[8] == (byte)'W')
            {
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
        StopEmitting = 1
    }

    /// <summary>Emits no particles, so stopping and clearing have nothing to do.</summary>
    public sealed class ParticleSystem : Component
    {
        private readonly Settings _settings = new Settings();

        internal sealed class Settings
        {
            public int maxParticles = 1000;
        }

        public MainModule main => new MainModule(_settings);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
        }

        public void Clear()
        {
        }

        public int GetParticles(Particle[] particles) => 0;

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

            public int maxParticles { get => _s.maxParticles; set => _s.maxParticles = value; }
        }
    }
}
