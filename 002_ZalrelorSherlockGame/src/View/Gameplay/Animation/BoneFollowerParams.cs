using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// A view that follows a bone of the animated view while the animation plays.
    /// </summary>
    public struct BoneFollowerParams
    {
        public readonly IGameObject view;
        public readonly string boneName;

        /// <summary>
        /// Whether the view also turns with the bone.
        /// </summary>
        public readonly bool followBoneRotation;

        /// <summary>
        /// Position, scale and rotation given back to the view once the animation is over; null
        /// leaves the view where the bone took it.
        /// </summary>
        public readonly BoneFollowerOriginalViewParams? originalViewParams;

        public BoneFollowerParams(IGameObject view, string boneName, bool followBoneRotation = false,
            BoneFollowerOriginalViewParams? originalViewParams = null)
        {
            if (string.IsNullOrEmpty(boneName))
                throw new ArgumentException("Bone name should be specified", nameof(boneName));

            this.view = view ?? throw new ArgumentNullException(nameof(view));
            this.boneName = boneName;
            this.followBoneRotation = followBoneRotation;
            this.originalViewParams = originalViewParams;
        }
    }

    /// <summary>
    /// Transform of a view before it started to follow a bone.
    /// </summary>
    public struct BoneFollowerOriginalViewParams
    {
        public readonly Vector3 position;
        public readonly Vector3 localScale;
        public readonly Vector3 rotation;

        public BoneFollowerOriginalViewParams(Vector3 position, Vector3 localScale, Vector3 rotation)
        {
            this.position = position;
            this.localScale = localScale;
            this.rotation = rotation;
        }
    }
}
