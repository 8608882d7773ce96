/*
 * Configures and shows an alert window whose task result is an IResult of AlertOption. The window
 * gets text, a title, a set of answer options and button captions. The constructor only forwards
 * the three services to the window-showing base task. Setup must be called next to validate and
 * store the alert data and then pass the window to SetupComplete. DoSetupWindow later hands the
 * stored data to the window, and CreatePrepareTask contributes no preparation task.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.UnityCoreLib.Core.Error;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Window.Alert
{
    public class ShowAlertWindowTask : ShowWindowTask<IUIAlertWindow, IResult<AlertOption>>
    {
        /*====================================
         * Поля
         *===================================*/
        private string _localizedText;
        private string _localizedTitle;
        private AlertOption _availableOptions;
        /// <summary>
        /// Held as passed rather than copied, so the caller and this task share one dictionary
        /// instance.
        /// </summary>
        private IDictionary<AlertOption, string> _buttonCaptions;

        protected override string errorDomain
        {
            get
            {
                return WindowErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.Window;
            }
        }
        
        /*====================================
         * Методы
         *===================================*/
        public ShowAlertWindowTask([NotNull]IWindowController windowController,
            [NotNull]IAudioController audioController,
            [NotNull]IUIAnimationFactory uiAnimationFactory)
            : base(windowController, audioController, uiAnimationFactory)
        {
        }

        public void Setup([NotNull]IUIAlertWindow window,
            [NotNull]string localizedText, [NotNull]string localizedTitle, 
            AlertOption availableOptions,
            [NotNull]IDictionary<AlertOption, string> buttonCaptions)
        {
            // Empty text and title are rejected along with null; availableOptions is not checked
            // here, so AlertOption.None is accepted.
            if (String.IsNullOrEmpty(localizedText))
            {
                throw new ArgumentNullOrEmptyException("localizedText", localizedText);
            }

            if (String.IsNullOrEmpty(localizedTitle))
            {
                throw new ArgumentNullOrEmptyException("localizedTitle", localizedTitle);
            }

            if (buttonCaptions == null)
            {
                throw new ArgumentNullException("buttonCaptions");
            }

            _localizedText = localizedText;
            _localizedTitle = localizedTitle;
            _availableOptions = availableOptions;
            _buttonCaptions = buttonCaptions;

            // Runs only after every field is set, so if any check above throws, SetupComplete is
            // never reached.
            SetupComplete(window);
        }

        protected override void DoSetupWindow()
        {
            // Reads the fields stored by Setup, so it depends on Setup having run first.
            _window.Setup(_localizedText, _localizedTitle, _availableOptions, _buttonCaptions);
        }

        protected override ITask<Object> CreatePrepareTask()
        {
            // Returning null means this task supplies no preparation step of its own.
            return null;
        }

        protected override void DoManagedDispose()
        {
            // _availableOptions is a value type and is left as is; only the reference fields are
            // cleared.
            _localizedText = null;
            _localizedTitle = null;
            _buttonCaptions = null;
        }
    }
}
