/*
 * Spine skeleton animation whose time is advanced only by explicit ScheduleUpdate calls, not every
 * frame. ScheduleUpdate steps the skeleton and flags a pending LateUpdate, which then runs the
 * base late update once. Initialize and OnEnable also set that flag, so the skeleton is drawn
 * after setup.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Spine;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public class ManualUpdateAnimation : SkeletonAnimation, IManualUpdateAnimation
    {
        private bool _updated;
        private bool _performLateUpdate;

        public ManualUpdateAnimation()
        {
            _performLateUpdate = false;
        }

        public override void Initialize(bool overwrite)
        {
            // will allow LateUpdate to perform after initialize
            _performLateUpdate = true;
            base.Initialize(overwrite);
        }

        public void ScheduleUpdate(float deltaTimeSeconds)
        {
            if (deltaTimeSeconds < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(deltaTimeSeconds), deltaTimeSeconds,
                    $"{nameof(deltaTimeSeconds)} should be greater than or equal to 0.");
            }

            if (state == null)
            {
                LogUtil.Warn($"Attempt to update skeleton animation without current state (deltaTime: {deltaTimeSeconds})!", nameof(ManualUpdateAnimation), "ScheduleUpdate");
            }

            // This runs even when state is null; the warning above does not stop the update.
            base.Update(deltaTimeSeconds);

            // Для работы LateUpdate
            _updated = true;
            _performLateUpdate = true;
        }

        public override void LateUpdate()
        {
            if (_performLateUpdate)
            {
                // If nothing was scheduled since enabling, a zero-length update is applied first
                // so the rendered pose matches the current state. With no state, the late update
                // is postponed, since the flag stays set for the next frame.
                if (!_updated)
                {
                    if (state == null)
                    {
                        return;
                    }

                    ScheduleUpdate(0);
                }

                _performLateUpdate = false;

                base.LateUpdate();
            }
        }

        public override string ToString()
        {
            return $"ManualUpdateAnimation{{name={name}}}";
        }

        private void OnEnable()
        {
            _updated = false;
            _performLateUpdate = true;
        }

        /// <summary>
        /// Hides the base per-frame Update with an empty one, so elapsed time reaches the skeleton
        /// only through ScheduleUpdate.
        /// </summary>
        private new void Update()
        {
        }
    }
}
