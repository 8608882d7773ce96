/*
 * Binds the generic bone follower to a Spine SkeletonRenderer. The renderer supplies the skeleton,
 * its transform, its validity and its rebuild event, and the bone is chosen by name. Setting the
 * renderer through the property, or a renderer rebuild, re-runs Initialize so the cached bone and
 * transform match the current skeleton.
 */
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    [ExecuteAlways]
    [AddComponentMenu("Spine/SpineBoneFollower")]
    public class SpineBoneFollower : SpineBoneFollowerBase<UnityEngine.Transform>
    {
        public SkeletonRenderer skeletonRenderer;

        /// <summary>
        /// Editor bone picker that reads its bones from the skeletonRenderer field.
        /// </summary>
        [SpineBone("", "skeletonRenderer", true)]
        [SerializeField]
        public string boneName;

        public SkeletonRenderer SkeletonRenderer
        {
            get { return this.skeletonRenderer; }
            set
            {
                this.skeletonRenderer = value;
                Initialize();
            }
        }

        #region Initialization

        /// <summary>
        /// The argument is ignored, and state is refreshed from the skeletonRenderer field.
        /// </summary>
        public void HandleRebuildRenderer(SkeletonRenderer value)
        {
            Initialize();
        }

        #endregion

        #region Overrides of SpineBoneFollowerBase

        protected override UnityEngine.Transform GetSkeletonTransform()
        {
            return skeletonRenderer.transform;
        }

        protected override UnityEngine.Transform GetThisTransform()
        {
            return transform;
        }

        protected override global::Spine.Skeleton GetSkeleton()
        {
            return skeletonRenderer.skeleton;
        }

        protected override string GetBoneName()
        {
            return boneName;
        }

        /// <summary>
        /// Only stores the name. A cached bone stays in place until Initialize runs or LateUpdate
        /// finds no bone cached.
        /// </summary>
        public override void SetBoneName(string value)
        {
            this.boneName = value;
        }

        protected override bool IsRendererValid()
        {
            return skeletonRenderer != null && skeletonRenderer.valid;
        }

        protected override void AddRebuildListener()
        {
            // Removing first keeps repeated Initialize calls from subscribing twice.
            skeletonRenderer.OnRebuild -= this.HandleRebuildRenderer;
            skeletonRenderer.OnRebuild += this.HandleRebuildRenderer;
        }

        protected override void RemoveRebuildListener()
        {
            if (skeletonRenderer != null)
            {
                skeletonRenderer.OnRebuild -= this.HandleRebuildRenderer;
            }
        }

        /// <summary>
        /// Bone coordinates are used unscaled.
        /// </summary>
        protected override float GetScale()
        {
            // Does transform scale affects on bone scale in Spine?
            return 1;
        }

        protected override Quaternion GetLocalRotation()
        {
            // Builds a z-axis quaternion from half the bone's world angle, where atan2(C, A) gives
            // the angle in radians, z = sin(a/2) and w = cos(a/2). Adding π/2 to the half angle
            // turns it 180 degrees for a negative X scale. Example: A = 0 and C = 1 give 90
            // degrees, so z and w are both about 0.707.
            var halfRotation = Mathf.Atan2(bone.C, bone.A) * 0.5f;
            if (followLocalScale && bone.ScaleX < 0)
            {
                halfRotation += 1.5707964f;
            }

            // Avoid Quaternion.Euler calculation.
            return new Quaternion(0, 0, 0, 0)
            {
                z = Mathf.Sin(halfRotation),
                w = Mathf.Cos(halfRotation)
            };
        }

        protected override void SetWorldPositionAndRotation(
            UnityEngine.Transform thisTransform,
            Vector3 targetWorldPosition, float boneWorldRotation)
        {
            // Keeps the skeleton object's own rotation and adds the bone's world angle, in
            // degrees, around z. Another 180 degrees is added when X scale is negative under
            // followLocalScale.
            var boneRotation = GetSkeletonTransform().rotation.eulerAngles;
            if (followLocalScale && bone.ScaleX < 0)
            {
                boneWorldRotation += 180f;
            }

            thisTransform.SetPositionAndRotation(
                targetWorldPosition,
                Quaternion.Euler(boneRotation.x, boneRotation.y, boneRotation.z + boneWorldRotation));
        }

        #endregion
    }
}
