/*
 * Debug component that plays a named animation on the IAnimatedView of the same GameObject. While
 * that plays, Update passes Time.deltaTime to any IManualUpdateAnimation found there. Play stores
 * that updater, and Stop or a one-shot completion clears it, which ends the per-frame updates.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.UnityCoreLib.Core.Result;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [ExcludeFromCodeCoverage]
    public class DebugAnimatedViewPlay : MonoBehaviour
    {
        public string animationName;
        public bool   cycled, @break;

        private IManualUpdateAnimation _manualUpdateAnimation;

        public void Play()
        {
            // Null when there is no such component, and then Update does nothing.
            _manualUpdateAnimation = GetComponent<IManualUpdateAnimation>();

            var animatedView = GetComponent<IAnimatedView>();

            if (!cycled)
            {
                animatedView?.Play(animationName, OnPlayCompleted);
            }
            else
            {
                // Looped play passes no completion callback, so the per-frame updates go on until
                // Stop.
                animatedView?.Play(animationName, true);
            }
        }

        public void Stop()
        {
            GetComponent<IAnimatedView>()?.Stop();
            _manualUpdateAnimation = null;
        }

        private void OnPlayCompleted(IResult result)
        {
            // Logs the error taken from the result.
            UnityEngine.Debug.Log("OnPlayCompleted: " + result.error);
            _manualUpdateAnimation = null;
        }

        private void Update()
        {
            _manualUpdateAnimation?.ScheduleUpdate(Time.deltaTime);
        }
    }
}
