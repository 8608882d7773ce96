/*
 * Moves one named scene view to the iso position of another named view. Setup stores the mover's
 * name, the target's name and a non-negative duration. Execution then looks both up in the current
 * scene view. If both exist, it asks the scene view controller for a move task and completes with
 * that task; otherwise it fails with a message naming whichever objects were missing. MoveToView
 * and GetSceneMovableObject are virtual, so subclasses can change how the mover is found or moved.
 */
using System;
using System.Text;

using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.View {
  public class ViewMoveToAnotherViewTask : ViewTask<object> {
    protected ISceneViewController _sceneViewController;

    protected string _viewName;
    protected string _entityName;
    protected float _timeSeconds;

    /// <summary>
    /// No coroutine runner is passed to the base, because the movement runs in the child task that
    /// the scene view controller creates.
    /// </summary>
    public ViewMoveToAnotherViewTask(ISceneViewController sceneViewController)
      : base(null) {
      if (sceneViewController == null) {
        throw new ArgumentNullException(nameof(sceneViewController));
      }

      _sceneViewController = sceneViewController;
    }

    public void Setup(string viewName, string entityName, float timeSeconds = 0f) {
      if (string.IsNullOrEmpty(viewName)) {
        throw new ArgumentNullOrEmptyException(nameof(viewName),
                                               viewName);
      }

      if (string.IsNullOrEmpty(entityName)) {
        throw new ArgumentNullOrEmptyException(nameof(entityName),
                                               entityName);
      }

      if (timeSeconds < 0) {
        throw new ArgumentOutOfRangeException($"{nameof(timeSeconds)} less then zero.",
                                              nameof(timeSeconds));
      }

      _viewName = viewName;
      _entityName = entityName;
      _timeSeconds = timeSeconds;

      // Without this call, DoExecute fails its setup check.
      SetupComplete();
    }

    protected override string errorDomain => ViewErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.View;

    protected override void DoExecute() {
      if (CheckIsSetupCompletedOrFail()) {
        var sceneView = _sceneViewController.view;
        if (sceneView == null) {
          var errMsg = "Scene view to get view to modify from not found.";
          FailWith(ViewErrorCode.SCENE_VIEW_NOT_FOUND,
                   errMsg,
                   Lang.viewErrorSceneViewNotFoundMsg);
          return;
        }

        var isoMovable = GetSceneMovableObject(sceneView);
        var targetView = sceneView.GetView<IIsoView>(_entityName);

        if (isoMovable != null && targetView != null) {
          MoveToView(isoMovable, targetView);
          return;
        }

        // Example: with names a and b and both lookups failing, the message reads "Target scene
        // objects <a, b> not found.". With only the target missing, it names just <b>.
        var sb = new StringBuilder("Target scene objects <");

        if (isoMovable == null) {
          sb.Append(_viewName);
        }

        if (targetView == null) {
          if (isoMovable == null) {
            sb.Append(", ");
          }

          sb.Append(_entityName);
        }

        sb.Append("> not found.");

        FailWith(ViewErrorCode.TARGET_SCENE_OBJECT_NOT_FOUND,
                 sb.ToString(),
                 Lang.viewErrorObjectOnSceneNotFoundMsg);
      }
    }

    protected override void DoInterrupt() { }

    protected override void DoManagedDispose() {
      base.DoManagedDispose();

      _sceneViewController = null;
      _viewName = null;
      _entityName = null;
    }

    protected virtual void MoveToView([NotNull] IIsoMovable isoMovable, [NotNull] IIsoView targetView) {
      // The move is requested by _viewName rather than with the isoMovable found above. The
      // target's isoPosition is copied now, so later movement of the target is not followed.
      var moveTask = _sceneViewController.CreateMoveTo(_viewName,
                                                       targetView.isoPosition,
                                                       _timeSeconds);

      ExecuteChildTaskAndComplete(moveTask);
    }

    protected virtual IIsoMovable GetSceneMovableObject([NotNull] Game.View.Scene.ISceneView sceneView) {
      // A null result makes DoExecute fail with TARGET_SCENE_OBJECT_NOT_FOUND.
      return sceneView.GetView<IIsoView>(_viewName);
    }
  }
}
