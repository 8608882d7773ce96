/*
 * Keeps a Unity transform on a named bone of a Spine skeleton every frame. Subclasses supply the
 * skeleton, its transforms, rebuild events and the rotation math. Initialize caches validity, the
 * skeleton transform and whether that transform is this object's parent, and then resolves the
 * bone. LateUpdate retries Initialize while the follower is invalid and looks the bone up when
 * needed. It then copies the bone's slot alpha to optional renderers and writes position, rotation
 * and scale. Local values are written when the skeleton is the direct parent, and world values
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public abstract class SpineBoneFollowerBase<TTransform> : MonoBehaviour where TTransform : Transform
    {
        public Renderer alphaRenderer;

        public global::Spine.Unity.SkeletonRenderer alphaSkeletonRenderer;
        public bool followSlotAlpha = true; //!!not implemented
        public bool followZPosition = true;
        public bool followBoneRotation = true;
        /// <summary>
        /// When set, the component destroys itself once LateUpdate gets past the bone lookup.
        /// Destroy is deferred, so that frame's positioning still runs.
        /// </summary>
        public bool isRemoveOnLateUpdate;

        [Tooltip(
            "Follows the target bone's local "
            + "scale. BoneFollower cannot inherit world/skewed scale "
            + "because of UnityEngine.Transform property limitations.")]
        public bool followLocalScale;

        [Tooltip("Follows the skeleton's flip state by controlling this Transform's local scale.")]
        public bool followSkeletonFlip = true;

        [FormerlySerializedAs("resetOnAwake")]
        public bool initializeOnAwake = true;

        /// <summary>
        /// Not serialized. Initialize recomputes it, and LateUpdate keeps calling Initialize while
        /// it is false.
        /// </summary>
        [System.NonSerialized]
        public bool valid;
        [System.NonSerialized]
        public global::Spine.Bone bone;

        private Transform _skeletonTransform;
        /// <summary>
        /// Set by Initialize. Chooses between local-space and world-space updates in LateUpdate.
        /// </summary>
        private bool _skeletonTransformIsParent;

        public abstract void SetBoneName(string value);
        protected abstract string GetBoneName();

        protected abstract global::Spine.Skeleton GetSkeleton();

        protected abstract bool IsRendererValid();
        protected abstract Transform GetSkeletonTransform();
        protected abstract TTransform GetThisTransform();

        protected abstract void AddRebuildListener();

        protected abstract void RemoveRebuildListener();

        protected abstract float GetScale();

        protected abstract Quaternion GetLocalRotation();

        protected abstract void SetWorldPositionAndRotation(
            TTransform thisTransform, Vector3 targetWorldPosition, float boneWorldRotation);

        /// <summary>
        /// Resolves and stores a bone by name. If the skeleton has no such bone, it logs, leaves
        /// bone null and returns false.
        /// </summary>
        public bool SetBone(string targetName)
        {
            bone = GetSkeleton().FindBone(targetName);
            if (bone == null)
            {
                UnityEngine.Debug.LogError("Bone not found: " + targetName, this);
                return false;
            }

            SetBoneName(targetName);
            return true;
        }

        #region Initialization

        public void Awake()
        {
            if (initializeOnAwake)
            {
                Initialize();
            }
        }

        public void Initialize()
        {
            // Cleared first so a failed initialization leaves no bone from an earlier skeleton.
            bone = null;

            valid = IsRendererValid();
            if (!valid) return;

            _skeletonTransform = GetSkeletonTransform();
            AddRebuildListener();
            // Decides whether bone coordinates can be written straight into the local position.
            _skeletonTransformIsParent = _skeletonTransform == transform.parent;

            var targetName = GetBoneName();
            if (!string.IsNullOrEmpty(targetName))
            {
                bone = GetSkeleton().FindBone(targetName);
            }
        }

        #endregion

        public virtual void LateUpdate()
        {
            // The frame that re-initializes writes nothing, so following starts on the next
            // LateUpdate.
            if (!valid)
            {
                Initialize();
                return;
            }

            if (bone == null)
            {
                var targetName = GetBoneName();
                // With no bone name set, nothing is followed.
                if (string.IsNullOrEmpty(targetName))
                {
                    return;
                }

                bone = GetSkeleton().FindBone(targetName);
                if (!SetBone(targetName))
                {
                    return;
                }
            }

            // Alpha from the first slot attached to the bone is applied to the renderer's material
            // color and to the alpha skeleton. Renderer.material returns a per-renderer material
            // instance. If no slot matches, nothing changes.
            if (GetSlotAlpha(out var alpha))
            {
                var material = alphaRenderer != null ? alphaRenderer.material : null;
                var skeleton = alphaSkeletonRenderer != null ? alphaSkeletonRenderer.skeleton : null;
                if (material)
                {
                    var color = material.color;
                    color.a = alpha;
                    material.color = color;
                }

                if (skeleton != null)
                {
                    skeleton.A = alpha;
                }
            }

            if (isRemoveOnLateUpdate && gameObject != null)
            {
                Object.Destroy(this);
            }

            // Unity's overloaded null check also catches a destroyed skeleton object.
            if (_skeletonTransform == null
                || _skeletonTransform.gameObject == null)
            {
                return;
            }

            var thisTransform = GetThisTransform();
            if (thisTransform == null)
            {
                return;
            }

            // Bone WorldX and WorldY are in skeleton space and are multiplied by this factor. For
            // example, WorldX 2 with scale 1 places the follower 2 units along the skeleton's x
            // axis.
            var targetScale = GetScale();

            // Apply scale.
            if (_skeletonTransformIsParent)
            {
                // Recommended setup: Use local transform properties if Spine GameObject is the immediate parent
                thisTransform.localPosition = new Vector3(bone.WorldX * targetScale,
                    bone.WorldY * targetScale,
                    followZPosition ? 0f : thisTransform.localPosition.z);

                // Local rotation comes from the subclass's bone-angle quaternion.
                if (followBoneRotation)
                {
                    thisTransform.localRotation = GetLocalRotation();
                }
            }
            else
            {
                // For special cases: Use transform world properties if transform relationship is complicated
                var targetWorldPosition = _skeletonTransform.TransformPoint(
                    new Vector3(bone.WorldX * targetScale, bone.WorldY * targetScale, 0f));

                // With followZPosition off, the follower keeps its own world z.
                if (!followZPosition)
                {
                    targetWorldPosition.z = thisTransform.position.z;
                }

                var boneWorldRotation = bone.WorldRotationX;
                var parent = thisTransform.parent;
                if (parent != null)
                {
                    var parentMatrix = parent.localToWorldMatrix;
                    // A negative 2D determinant means the parent mirrors the plane, so the angle
                    // is negated to turn the same way on screen. Example: a parent with x scale -1
                    // gives m00*m11 = -1.
                    if (parentMatrix.m00 * parentMatrix.m11 - parentMatrix.m01 * parentMatrix.m10 < 0)
                    {
                        boneWorldRotation = -boneWorldRotation;
                    }
                }

                if (followBoneRotation)
                {
                    SetWorldPositionAndRotation(thisTransform, targetWorldPosition, boneWorldRotation);
                }
                else
                {
                    thisTransform.position = targetWorldPosition;
                }
            }

            // Note: zScale will affect children like Colliders.
            // Should not be used until A) Colliders2D can specify axis of translation, and B) it is
            // decided Spine# does not have to accommodate "Scene Scaling" in projects like SlingShotY.
            var localScale = followLocalScale
                ? new Vector3(bone.ScaleX, bone.ScaleY, 1f)
                : new Vector3(1f, 1f, 1f);

            if (followSkeletonFlip)
            {
                // The y scale is flipped when the skeleton is mirrored on exactly one axis. For
                // example, ScaleX -1 and ScaleY 1 give Sign(-1) = -1, and Mathf.Sign returns 1 for
                // zero.
                localScale.y *= Mathf.Sign(bone.Skeleton.ScaleX * bone.Skeleton.ScaleY);
            }

            // Written every frame, so any scale set on this transform elsewhere is overwritten.
            thisTransform.localScale = localScale;
        }

        private void OnDestroy()
        {
            // Unsubscribes from the renderer's rebuild event so it no longer calls into a
            // destroyed follower.
            this.RemoveRebuildListener();
        }

        #region Helpers

        /// <summary>
        /// Scans every skeleton slot and returns the first whose bone is the followed bone.
        /// Otherwise it returns alpha 1 and false, and a null skeleton or slot list also counts as
        /// no match.
        /// </summary>
        protected bool GetSlotAlpha(out float alpha)
        {
            var slots = GetSkeleton()?.Slots?.Items;
            if (slots != null)
            {
                var slotsCount = slots.Length;
                for (var i = 0; i < slotsCount; i++)
                {
                    var slot = slots[i];
                    if (slot.Bone == bone)
                    {
                        alpha = slot.A;
                        return true;
                    }
                }
            }

            alpha = 1f;
            return false;
        }

        #endregion
    }
}
