// Stand-in for the Spine runtime (skeletal animation): skeleton data, skeletons and the animation
// state. Nothing is posed or drawn: a skeleton holds its bones in the setup pose, and the
// animation state holds the animations that the code sets on its tracks, moves their time as it
// is updated, and raises their events, completion and end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = new T[0];
        public int Count;

        public void Add(T item)
        {
            if (Count == Items.Length) Array.Resize(ref Items, Math.Max(4, Count * 2));
            Items[Count++] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (var i = 0; i < Count; i++) yield return Items[i];
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>An event that an animation raises at a time of its timeline.</summary>
    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; }

        public float Time { get; }

        public override string ToString() => Data.Name;
    }

    public class Animation
    {
        internal readonly List<Event> events = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        public float Duration { get; set; }

        public override string ToString() => Name;
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class BoneData
    {
        public BoneData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public float X { get; set; }

        public float Y { get; set; }

        public float Rotation { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;
    }

    public class SkeletonData
    {
        public ExposedList<BoneData> Bones { get; } = new ExposedList<BoneData>();

        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        public Animation FindAnimation(string animationName)
        {
            foreach (var animation in Animations)
                if (animation.Name == animationName) return animation;
            return null;
        }

        public Skin FindSkin(string skinName)
        {
            foreach (var skin in Skins)
                if (skin.Name == skinName) return skin;
            return null;
        }
    }

    /// <summary>A bone in the setup pose, placed in skeleton space.</summary>
    public class Bone
    {
        public Bone(BoneData data, Skeleton skeleton)
        {
            Data = data;
            Skeleton = skeleton;
            var radians = data.Rotation * Math.PI / 180;
            A = (float)Math.Cos(radians) * data.ScaleX;
            C = (float)Math.Sin(radians) * data.ScaleX;
        }

        public BoneData Data { get; }

        public Skeleton Skeleton { get; }

        public float A { get; }

        public float C { get; }

        /// <summary>
        /// In Spine the world values come from UpdateWorldTransform, through the parent bone and
        /// the skeleton's position and scale; here they are the bone's own setup values, so
        /// flipping the skeleton or moving a parent changes none of them.
        /// </summary>
        public float WorldX => Data.X;

        public float WorldY => Data.Y;

        public float WorldRotationX => (float)(Math.Atan2(C, A) * 180 / Math.PI);

        public float ScaleX => Data.ScaleX;

        public float ScaleY => Data.ScaleY;

        public override string ToString() => Data.Name;
    }

    /// <summary>A slot shows its attachment on a bone; here each bone has one, with the skeleton's colour.</summary>
    public class Slot
    {
        public Slot(Bone bone)
        {
            Bone = bone;
        }

        public Bone Bone { get; }

        public float A { get; set; } = 1;
    }

    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
            foreach (var boneData in data.Bones)
            {
                var bone = new Bone(boneData, this);
                Bones.Add(bone);
                Slots.Add(new Slot(bone));
            }
        }

        public SkeletonData Data { get; }

        public ExposedList<Bone> Bones { get; } = new ExposedList<Bone>();

        public ExposedList<Slot> Slots { get; } = new ExposedList<Slot>();

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public float A { get; set; } = 1;

        /// <summary>
        /// As in Spine, an unknown skin name throws; unlike Spine, a skin that is found is not set
        /// on the skeleton, which holds no skin at all.
        /// </summary>
        public void SetSkin(string skinName)
        {
            if (Data.FindSkin(skinName) == null) throw new ArgumentException("Skin not found: " + skinName, nameof(skinName));
        }

        public Bone FindBone(string boneName)
        {
            foreach (var bone in Bones)
                if (bone.Data.Name == boneName) return bone;
            return null;
        }
    }

    public class AnimationStateData
    {
        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }

        public SkeletonData SkeletonData { get; }

        public float DefaultMix { get; set; }
    }

    /// <summary>An animation set on a track: its time, loop and events.</summary>
    public class TrackEntry
    {
        internal TrackEntry(Animation animation, bool loop, float mixDuration)
        {
            Animation = animation;
            Loop = loop;
            MixDuration = mixDuration;
            AnimationEnd = animation.Duration;
        }

        public Animation Animation { get; }

        public bool Loop { get; set; }

        public float TrackTime { get; set; }

        public float AnimationStart { get; set; }

        public float AnimationEnd { get; set; }

        /// <summary>The animation time up to which events were raised; -1 before the first update.</summary>
        public float AnimationLast { get; set; } = -1;

        public float MixDuration { get; set; }

        public float TimeScale { get; set; } = 1;

        public event AnimationState.TrackEntryDelegate Start;
        public event AnimationState.TrackEntryDelegate Interrupt;
        public event AnimationState.TrackEntryDelegate End;
        public event AnimationState.TrackEntryDelegate Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal void OnStart() => Start?.Invoke(this);
        internal void OnInterrupt() => Interrupt?.Invoke(this);
        internal void OnEnd() => End?.Invoke(this);
        internal void OnComplete() => Complete?.Invoke(this);
        internal void OnEvent(Event e) => Event?.Invoke(this, e);

        public override string ToString() => Animation.Name;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        private static readonly Animation EmptyAnimation = new Animation("<empty>", 0);

        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data)
        {
            Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public AnimationStateData Data { get; }

        public float TimeScale { get; set; } = 1;

        public event TrackEntryDelegate Start;
        public event TrackEntryDelegate Interrupt;
        public event TrackEntryDelegate End;
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        /// <summary>Replaces what plays on the track: the entry there is interrupted and ends.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var animation = Data.SkeletonData.FindAnimation(animationName)
                            ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return SetAnimation(trackIndex, animation, loop);
        }

        /// <summary>
        /// Spine keeps a replaced entry that has already been applied as the animation being mixed
        /// out, and raises its End only once that mix is done; here it is interrupted and ended at
        /// once, and nothing is mixed.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));

            var entry = new TrackEntry(animation, loop, Data.DefaultMix);
            var current = GetCurrent(trackIndex);
            while (_tracks.Count <= trackIndex) _tracks.Add(null);
            _tracks[trackIndex] = entry;

            if (current != null)
            {
                current.OnInterrupt();
                Interrupt?.Invoke(current);
                current.OnEnd();
                End?.Invoke(current);
            }

            entry.OnStart();
            Start?.Invoke(entry);
            return entry;
        }

        /// <summary>Sets an animation with nothing in it, which completes at once.</summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            var entry = SetAnimation(trackIndex, EmptyAnimation, false);
            entry.MixDuration = mixDuration;
            return entry;
        }

        /// <summary>
        /// Moves each track's time on: the events whose time is passed are raised, then Complete
        /// each time the end of the animation is reached (each loop, for a looping one).
        /// </summary>
        public void Update(float delta)
        {
            // Spine raises an entry's events and Complete when the state is applied, not when it
            // is updated; this stub raises them here, so they come even if Apply is never called.
            foreach (var entry in _tracks.ToArray())
            {
                if (entry == null) continue;

                var duration = entry.AnimationEnd - entry.AnimationStart;
                var before = entry.AnimationLast < 0 ? -1 : entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                var after = entry.TrackTime;

                RaiseEvents(entry, before, after, duration);

                if (duration <= 0)
                {
                    if (before < 0) RaiseComplete(entry);
                }
                else if (entry.Loop)
                {
                    var loopsBefore = before < 0 ? 0 : (int)(before / duration);
                    for (var i = loopsBefore; i < (int)(after / duration); i++) RaiseComplete(entry);
                }
                else if (after >= duration && (before < duration))
                {
                    RaiseComplete(entry);
                }

                entry.AnimationLast = entry.Loop && duration > 0
                    ? entry.AnimationStart + after % duration
                    : Math.Min(entry.AnimationStart + after, entry.AnimationEnd);
            }
        }

        /// <summary>Poses the skeleton; nothing is posed here, so it only says whether a track plays.</summary>
        public bool Apply(Skeleton skeleton)
        {
            return _tracks.Exists(t => t != null);
        }

        private void RaiseEvents(TrackEntry entry, float before, float after, float duration)
        {
            foreach (var e in entry.Animation.events)
            {
                if (!Passed(e.Time - entry.AnimationStart, before, after, duration, entry.Loop)) continue;
                entry.OnEvent(e);
                Event?.Invoke(entry, e);
            }
        }

        /// <summary>Whether the track time went past the time (in each loop, for a looping one).</summary>
        private static bool Passed(float time, float before, float after, float duration, bool loop)
        {
            if (!loop || duration <= 0) return time > before && time <= after || before < 0 && time <= 0;

            var first = before < 0 ? time : time + duration * (float)Math.Floor((before - time) / duration + 1);
            return first <= after;
        }

        private void RaiseComplete(TrackEntry entry)
        {
            entry.OnComplete();
            Complete?.Invoke(entry);
        }
    }
}
