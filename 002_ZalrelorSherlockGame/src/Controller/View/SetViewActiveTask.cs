/*
 * Shows or hides one named view on the current scene. The constructor checks and stores the
 * controller, the view name and the target state. When the task runs, DoExecute resolves the view
 * through the controller's scene view, calls SetActive with the stored flag and succeeds. It fails
 * with SCENE_VIEW_NOT_FOUND or VIEW_NOT_FOUND, depending on which lookup returned null.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zalrelor.Sherlock.Game.Controller.View
{
    /// <summary>
    /// Задача изменения состояния видимости указанного вида.
    /// </summary>
    public class SetViewActiveTask : TaskBase<Object>
    {
        /*====================================
         * Поля
         *===================================*/
        private ISceneViewController _sceneViewController;
        private String _viewName;
        /// <summary>
        /// Target visibility, passed unchanged to SetActive; true and false go through the same
        /// lookup and failure paths.
        /// </summary>
        private Boolean _active;

        protected override String errorDomain
        {
            get
            {
                return ViewErrorCode.domain;
            }
        }

        protected override LogSection defaultLogSection
        {
            get
            {
                return LogSection.View;
            }
        }

        /*====================================
         * Методы
         *===================================*/
        public SetViewActiveTask([NotNull]ISceneViewController sceneViewController,
            [NotNull]String viewName, Boolean active)
        {
            if (sceneViewController == null)
            {
                throw new ArgumentNullException("sceneViewController");
            }

            // Empty names are rejected along with null, so a blank name fails at construction
            // instead of reaching the lookup in DoExecute.
            if (String.IsNullOrEmpty(viewName))
            {
                throw new ArgumentNullOrEmptyException("viewName", viewName);
            }

            _sceneViewController = sceneViewController;
            _viewName = viewName;
            _active = active;
        }

        protected override void DoExecute()
        {
            var sceneView = _sceneViewController.view;
            if (sceneView != null)
            {
                // Looked up as IView, so this task asks nothing more of the named view than that
                // interface.
                var view = sceneView.GetView<IView>(_viewName);
                if (view != null)
                {
                    view.SetActive(_active);

                    Succeed();
                }
                else
                {
                    // The message embeds the requested name, e.g. "View <door> to modify not
                    // found." for viewName "door".
                    FailWith(ViewErrorCode.VIEW_NOT_FOUND, "View <" + _viewName + "> to modify not found.",
                        message: Lang.viewErrorSetActiveFailedMsg);
                }
            }
            else
            {
                FailWith(ViewErrorCode.SCENE_VIEW_NOT_FOUND, 
                    "Scene view to get view to modify from not found.",
                    message: Lang.viewErrorSetActiveFailedMsg);
            }
        }

        protected override void DoManagedDispose()
        {
            // _active is a value type and needs no clearing; only the references are released.
            _sceneViewController = null;
            _viewName = null;
        }

        /*====================================
         * Методы переопределенных объектов
         *===================================*/
        [ExcludeFromCodeCoverage]
        protected override void DoInterrupt()
        {
        }
    }
}
