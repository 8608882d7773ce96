/*
 * Moves a named iso view on the current scene onto a named move point. It copies the point's iso
 * position and, depending on the view's kind, also its iso direction or its destination rotation.
 * The constructor validates and stores the controller and the two names. DoExecute looks both up
 * through the controller's scene view when the task runs and ends the task with Succeed or
 * FailWith. DoManagedDispose then drops the stored references.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Zalrelor.Sherlock.Game.Controller.View
{
    /// <summary>
    /// Задача изменения координат вида с ISO-свойствами на место указанной точки на сцене.
    /// </summary>
    public class SetIsoViewToTask : TaskBase
    {
        /*====================================
         * Поля
         *===================================*/
        private ISceneViewController _sceneViewController;
        /// <summary>
        /// Name of the view that gets moved; like _pointUid it must be non-null and non-empty,
        /// which the constructor enforces by throwing.
        /// </summary>
        private String _viewName;
        private String _pointUid;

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
        public SetIsoViewToTask([NotNull]ISceneViewController sceneViewController,
            [NotNull][NotEmpty]String viewName, [NotNull][NotEmpty]String pointUid)
        {
            if (sceneViewController == null)
            {
                throw new ArgumentNullException("sceneViewController");
            }

            if (String.IsNullOrEmpty(viewName))
            {
                throw new ArgumentNullOrEmptyException("viewName", viewName);
            }

            if (String.IsNullOrEmpty(pointUid))
            {
                throw new ArgumentNullOrEmptyException("pointUid", pointUid);
            }

            _sceneViewController = sceneViewController;
            _viewName = viewName;
            _pointUid = pointUid;
        }

        protected override void DoExecute()
        {
            // The scene view is read at execution time rather than in the constructor, so the task
            // sees whatever scene the controller holds when it runs; null there ends the task with
            // SCENE_VIEW_NOT_FOUND.
            var sceneView = _sceneViewController.view;
            if (sceneView != null)
            {
                var isoView = sceneView.GetView<IIsoView>(_viewName);
                var point = sceneView.GetView<IMovePoint>(_pointUid);

                if (isoView != null && point != null)
                {
                    // Position is copied for any iso view. Orientation is copied only for the two
                    // character kinds: a view implementing both interfaces takes the 2D branch
                    // because of else-if, and any other view keeps its orientation.
                    isoView.isoPosition = point.isoPosition;

                    if (isoView is IIsoCharacter2DView)
                    {
                        isoView.isoDirection = point.isoDirection;
                    }
                    else if (isoView is IIsoCharacter3DView)
                    {
                        isoView.rotation = point.destRotation;
                    }

                    Succeed();
                }
                else
                {
                    // Lists only the names whose lookup returned null. With view "hero" and point
                    // "p1" both missing the text is "Views <hero, p1> not found."; with only the
                    // point missing it is "Views <p1> not found."
                    var sb = new StringBuilder("Views <");

                    if (isoView == null)
                    {
                        sb.Append(_viewName);
                    }

                    if (point == null)
                    {
                        // The separator is written only when the view name was appended just
                        // before, so a lone point name gets no leading comma.
                        if (isoView == null)
                        {
                            sb.Append(", ");
                        }

                        sb.Append(_pointUid);
                    }

                    sb.Append("> not found.");

                    FailWith(ViewErrorCode.VIEW_NOT_FOUND, sb.ToString(),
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
            // Clears the references so a disposed task no longer keeps the controller or the names
            // reachable.
            _sceneViewController = null;
            _viewName = null;
            _pointUid = null;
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
