/*
 * Displays the current location's time label over the location screen. The constructor stores the
 * location info, SetupView binds it as the label's source and hands the label to the base task,
 * and OnComplete unbinds it again. DoManagedDispose releases both references.
 */
using System;

using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.LocationTimeLabel;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    /// <summary>
    /// Задача для показа таймера смены локации на экране.
    /// </summary>
    public class ShowLocationTimeTask : ShowInfoOverLocationScreenTask
    {
        /// <summary>
        /// Информация о текущей локации.
        /// </summary>
        private ILocationInfo _locationInfo;
        /// <summary>
        /// Панель.
        /// </summary>
        private IUILocationTimeLabel _label;
        
        /// <summary>
        /// Only locationInfo is checked here; the other services and the fixed settings go straight
        /// to the base task.
        /// </summary>
        public ShowLocationTimeTask([NotNull] IUIController uiController,
            [NotNull] IAudioController audioController,
            [NotNull] IAnimationFactory animationFactory,
            [NotNull] ICoroutineRunner coroutineRunner,
            [NotNull] IAsyncManager asyncManager,
            [NotNull] ILocationInfo locationInfo) : base(uiController, audioController,
                animationFactory, coroutineRunner, asyncManager,
                SoundEffect.None, 1.5f, true, true)
        {
            if (locationInfo == null) throw new ArgumentNullException("locationInfo");

            this._locationInfo = locationInfo;

        }

        protected override IUIInfoOverLocation SetupView()
        {
            // If uiView is null, _label becomes null and that null is returned to the base task as
            // the view.
            this._label = this._uiController.uiView?.locationTimeLabel;
            if (this._label != null) this._label.source = this._locationInfo;

            return this._label;
        }

        protected override void OnComplete()
        {
            base.OnComplete();

            // Unbinds the location info set in SetupView, after base completion runs; the guard
            // covers the case where no label was found.
            if (this._label != null) this._label.source = null;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            // Both references are dropped after base disposal, so the task holds nothing once
            // disposed.
            this._locationInfo = null;
            this._label = null;
        }
    }
}
