/*
 * Wraps one Spine skeleton animation. It re-exposes the End, Event and Complete events from
 * AnimationState, sets or clears animations on numbered tracks, and reads a track's current
 * animation id.
 */
using System;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using Spine;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public interface ISpineSkeletonAnimation : IDisposable
    {
        event AnimationState.TrackEntryDelegate      End;
        event AnimationState.TrackEntryEventDelegate Event;
        event AnimationState.TrackEntryDelegate      Complete;

        /// <summary>
        /// flipX is writable, while the initial flip values are read-only.
        /// </summary>
        bool  flipX        { get; set; }
        bool  initialFlipX { get; }
        bool  initialFlipY { get; }
        
        ISkeletonAnimation skeletonAnimation { get; }

        void SetEmptyAnimationState(int trackIndex, float mixDurationSeconds);

        [NotNull]
        TrackEntry SetAnimationState(int trackIndex, string animationName, bool loop);
        
        [NotNull]
        TrackEntry SetAnimationState(int trackIndex, string animationName, bool loop, float mixDurationSeconds);
        
        [NotNull]
        TrackEntry SetAnimationState(int trackIndex, string animationName, float position, bool loop);

        /// <summary>
        /// Null is allowed when the track has no current animation id.
        /// </summary>
        [CanBeNull]
        string GetCurrentAnimationUid(int trackIndex);

        [NotNull]
        string[] GetAnimations();
        void     ImmediateUpdate();
        void     SetSkin([NotNull, NotEmpty] string skinName);
    }
}
