/*
 * Plays, stops and positions Spine animations for an iso direction and an optional skeleton
 * variant. It also reports durations, available animation ids and the current animation name.
 * Events can be routed to the settable eventDispatcher, and the skin is switched by name. Being
 * IDisposable, it must be disposed by its owner.
 */
using System;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Отвечает за управление анимацией.
    /// Предоставляет доступ к текущей анимации и скелетам для отдельных направлений.
    /// </summary>
    [PublicAPI]
    public interface ISpineDirector : IDisposable
    {
        /// <summary>
        /// Nullable and settable, so the event target can be swapped or cleared at runtime.
        /// </summary>
        [CanBeNull]
        ISpineEventDispatcher eventDispatcher { get; set; }

        [CanBeNull]
        string currentAnimationName { get; }

        /// <summary>
        /// null - default skeleton
        /// </summary>
        [CanBeNull]
        string currentSkeletonVariant { get; set; }

        float GetAnimationDuration([NotNull, NotEmpty] string animationName, IsoDirection direction, [CanBeNull] string skeletonVariant);

        /// <summary>
        /// loop has no default here, while speed defaults to 1 and animationPosition to -1.
        /// </summary>
        void Play(
            [NotNull, NotEmpty] string animationName,
            IsoDirection             direction,
            bool                     loop,
            float                    speedMultiply    = 1f,
            bool                     ignoreMixing     = false,
            float                    animationPosition       = -1f
        );
        
        /// <summary>
        /// This overload takes a DidComplete&lt;string&gt; callback in place of the loop flag.
        /// </summary>
        void Play(
            [NotNull, NotEmpty] string animationName,
            IsoDirection             direction,
            DidComplete<string>      onComplete,
            float                    speedMultiply    = 1f,
            bool                     ignoreMixing     = false,
            float                    animationPosition       = -1f
        );
        /// <summary>
        /// mixDurationSeconds defaults to 0.
        /// </summary>
        void Stop(float mixDurationSeconds = 0f);

        bool HasAnimation(string animationName, IsoDirection direction);

        /// <summary>
        /// Unlike Play, both loop and skeletonVariant must be given explicitly.
        /// </summary>
        void SetAnimationPosition(
            [NotNull, NotEmpty] string animationName,
            IsoDirection direction,
            bool loop,
            string skeletonVariant,
            float animationPosition
        );

        [NotNull]
        string[] GetAnimationUids();

        void SetSkin([NotNull, NotEmpty] string skinName);
    }
}
