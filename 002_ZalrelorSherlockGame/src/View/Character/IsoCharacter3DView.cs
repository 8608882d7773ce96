/*
 * Iso character view animated by a Unity Animator. Rotation is persisted alongside the base data:
 * assigning it also derives the iso direction from its angle, saving records it, and restoring
 * applies it before the base restore runs. isChanged also compares the current rotation to the
 * saved one within a small tolerance. Root motion produced by the Animator is applied manually in
 * OnAnimatorMove.
 */
using System;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Iso;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
    /// <summary>
    /// Iso Character with Mecanim Unity Animations.
    /// </summary>
    [RequireComponent(typeof(UnityAnimator))]
    public class IsoCharacter3DView : IsoCharacterView<IsoCharacter3DViewSaveData>,
                                      IIsoCharacter3DView
    {
        [SerializeField]
        private UnityAnimatorField _unityAnimator;

        /// <inheritdoc />
        public override Quaternion rotation
        {
            set
            {
                base.rotation = value;
                
                // Keeps isoDirection in step with every rotation assignment, including those made
                // by RestoreFromData.
                isoDirection = IsoDirectionUtil.ByAngle(TransformUtil.IsoAngleByRotation(value));
            }
        }

        /// <inheritdoc />
        public override bool isChanged => base.isChanged || IsSaveDataRotationChanged();

        /// <inheritdoc />
        protected override IAnimator GetAnimator()
        {
            // The base caches the result in its animator property, so this runs again only while
            // the result is still null.
            return AutoSetField(InitField(ref _unityAnimator));
        }

        /// <inheritdoc />
        protected override IsoCharacter3DViewSaveData SetupData(IsoCharacter3DViewSaveData data)
        {
            data.rotation = new RotationSaveData(rotation);

            return base.SetupData(data);
        }

        /// <inheritdoc />
        protected override void RestoreFromData(IsoCharacter3DViewSaveData data)
        {
            var newRotation = data.rotation;
            // The rotation property is assigned, not the transform, so isoDirection is also
            // recomputed; this happens before the base restore, which then resets and restarts
            // animations.
            rotation = new Quaternion(newRotation.x,
                                      newRotation.y,
                                      newRotation.z,
                                      newRotation.w);
            base.RestoreFromData(data);
        }
        
        protected override void DoManagedDispose()
        {
            _unityAnimator?.Dispose();
            _unityAnimator = null;
            
            base.DoManagedDispose();
        }

        /// <summary>
        /// Missing saved data always counts as a change. Otherwise each quaternion component is
        /// compared with a tolerance of 0.00001. Example: a saved w of 1.0 against a current
        /// 0.999995 differs by 0.000005 and counts as unchanged.
        /// </summary>
        private bool IsSaveDataRotationChanged()
        {
            if (_savedData == null)
            {
                return true;
            }
            
            RotationSaveData savedRotation = _savedData.rotation;
            float            epsilon       = 0.00001f;
            Quaternion       r             = rotation;
            
            return Math.Abs(r.x - savedRotation.x) >= epsilon
                || Math.Abs(r.y - savedRotation.y) >= epsilon
                || Math.Abs(r.z - savedRotation.z) >= epsilon
                || Math.Abs(r.w - savedRotation.w) >= epsilon;
        }

        /// <summary>
        /// Having this callback makes the script responsible for applying root motion. The rotation
        /// delta goes straight onto the transform, while the position delta is routed through the
        /// iso position only when some axis moves more than 0.0001, which skips negligible motion.
        /// </summary>
        private void OnAnimatorMove()
        {
            Animator animator = GetComponent<Animator>();

            if (animator != null)
            {
                transform.rotation *= animator.deltaRotation;

                if (Math.Abs(animator.deltaPosition.x) > 0.0001f
                    || Math.Abs(animator.deltaPosition.y) > 0.0001f
                    || Math.Abs(animator.deltaPosition.z) > 0.0001f)
                {
                    ChangeIsoPositionByReal(animator.deltaPosition, true);
                }
            }
        }
    }
}
