/*
 * Moves a named scene view to a fixed iso position, either at once or over a set time. Setup
 * stores the position, the name and a non-negative duration, and execution finds the view in the
 * current scene view. When the duration is within TOLERANCE of zero, it assigns the position and
 * succeeds immediately. Otherwise it starts a coroutine that, each frame, interpolates from the
 * view's starting position toward the target. Interrupt and dispose stop a running coroutine,
 * leaving the view wherever it was.
 */
using System;
using System.Collections;

using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

using Math = System.Math;

namespace Zalrelor.Sherlock.Game.Controller.View {
  public class ViewMoveToTask : ViewTask<object> {
    ISceneViewController _sceneViewController;

    Vector3 _position;
    string _viewName;
    float _timeSeconds;
    IEngineTimeManager _timeManager;

    /// <summary>
    /// Holds the running move coroutine so that interrupt and dispose can stop it; it is cleared
    /// when the move finishes.
    /// </summary>
    ICoroutine _coroutine;

    public ViewMoveToTask([NotNull] ISceneViewController sceneViewController,
                          [NotNull] IEngineTimeManager timeManager,
                          [NotNull] ICoroutineRunner coroutineRunner)
      : base(coroutineRunner) {
      if (sceneViewController == null) {
        throw new ArgumentNullException(nameof(sceneViewController));
      }

      if (timeManager == null) {
        throw new ArgumentNullException(nameof(timeManager));
      }

      _sceneViewController = sceneViewController;
      _timeManager = timeManager;
    }

    protected override string errorDomain => ViewErrorCode.domain;

    protected override LogSection defaultLogSection => LogSection.View;

    public void Setup(Vector3 position, [NotNull, NotEmpty] string viewName, float timeSeconds) {
      if (string.IsNullOrEmpty(viewName)) {
        throw new ArgumentNullOrEmptyException(nameof(viewName),
                                               viewName);
      }

      if (timeSeconds < 0) {
        throw new ArgumentOutOfRangeException($"{nameof(timeSeconds)} less then zero.",
                                              nameof(timeSeconds));
      }

      _position = position;
      _viewName = viewName;
      _timeSeconds = timeSeconds;

      SetupComplete();
    }

    protected override void DoExecute() {
      if (CheckIsSetupCompletedOrFail()) {
        var sceneView = _sceneViewController.view;
        if (sceneView == null) {
          var errMsg = "Scene view to get view to modify from not found.";
          FailWith(ViewErrorCode.SCENE_VIEW_NOT_FOUND,
                   errMsg,
                   Lang.viewErrorSetActiveFailedMsg);
          return;
        }

        var view = GetSceneMovableObject(sceneView);
        if (view == null) {
          FailWith(ViewErrorCode.TARGET_SCENE_OBJECT_NOT_FOUND,
                   $"Target object on scene <{_viewName}> not found.",
                   Lang.viewErrorSetActiveFailedMsg);
          return;
        }

        MoveViewToPoint(view);
      }
    }

    protected override void DoInterrupt() {
      if (_coroutine != null) {
        StopCoroutine(_coroutine);
        _coroutine = null;
      }
    }

    protected override void DoManagedDispose() {
      _sceneViewController = null;
      _timeManager = null;
      _viewName = null;

      if (_coroutine != null) {
        StopCoroutine(_coroutine);
        _coroutine = null;
      }

      // Base disposal runs last, after the coroutine has been stopped.
      base.DoManagedDispose();
    }

    protected virtual IIsoMovable GetSceneMovableObject([NotNull] Game.View.Scene.ISceneView sceneView) {
      return sceneView.GetView<IIsoView>(_viewName);
    }

    void MoveViewToPoint(IIsoMovable view) {
      // Durations are already non-negative, so this catches zero and tiny positive values, and the
      // move then completes synchronously inside DoExecute.
      if (Math.Abs(_timeSeconds) <= TOLERANCE) {
        view.isoPosition = _position;

        Succeed();
        return;
      }

      _coroutine = StartCoroutine(MoveProceed(view));
    }

    IEnumerator MoveProceed(IIsoMovable isoMovable) {
      var elapsedTime = 0f;
      var seconds = _timeSeconds;
      // The start is sampled when the coroutine body begins, not at Setup, so it reflects where
      // the view is at that time.
      var startPos = isoMovable.isoPosition;
      var endPos = _position;

      // Example: with seconds 0.5 and a steady delta of 0.2, three frames get lerp factors 0, 0.4
      // and 0.8. Elapsed then reaches 0.6, the loop ends, and the final assignment puts the view
      // exactly at the end.
      while (elapsedTime < seconds) {
        isoMovable.isoPosition = Vector3.Lerp(startPos,
                                              endPos,
                                              elapsedTime / seconds);

        // Elapsed time advances by the time manager's delta each frame, not by a fixed step.
        elapsedTime += _timeManager.deltaTimeSeconds;

        yield return null;
      }

      isoMovable.isoPosition = endPos;

      // Cleared before Succeed, so an interrupt or dispose after completion does not try to stop a
      // finished coroutine.
      _coroutine = null;

      Succeed();
    }
  }
}
