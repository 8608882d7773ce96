/*
 * Task that blocks player interaction for a set number of seconds and then succeeds. Setup
 * validates and stores the delay, and execution stops through CheckIsSetupCompletedOrFail if Setup
 * was skipped. DoExecute disables interaction with this task as the key and starts a coroutine
 * that waits through the async manager. When the wait ends, the coroutine clears its own handle
 * and calls Succeed, and OnComplete lifts the interaction lock with the same key.
 */
using System;
using System.Collections;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Game.Controller.Animation {
  public class AnimationDelayTask : AnimationTaskBase {
    //from other domain
    private IAsyncManager _asyncManager;
    private IInputController _inputController;
    private ICoroutineRunner _coroutineRunner;
    
    //local
    private ICoroutine _waitForSecondsCoroutine;
    /// <summary>
    /// Seconds to wait, set only by Setup; zero is accepted.
    /// </summary>
    private float _delaySeconds;

    public AnimationDelayTask(
        [NotNull] IInputController inputController,
        [NotNull] IAsyncManager asyncManager,
        [NotNull] ICoroutineRunner coroutineRunner) {
      _asyncManager = asyncManager ?? throw new ArgumentNullException(nameof(asyncManager));
      _inputController = inputController ?? throw new ArgumentNullException(nameof(inputController));
      _coroutineRunner = coroutineRunner ?? throw new ArgumentNullException(nameof(coroutineRunner));
    }
    
    public void Setup(float delaySeconds) {
      // Negative delays are rejected; 0 passes and still waits one WaitForSeconds call.
      if (delaySeconds < 0) {
        throw new ArgumentOutOfRangeException(nameof(delaySeconds), delaySeconds, null);
      }

      _delaySeconds = delaySeconds;
      SetupComplete();
    }

    protected override void DoExecute() {
      if (!CheckIsSetupCompletedOrFail()) return;

      // Passing this as the key pairs the lock with the EnableInteraction call in OnComplete.
      _inputController.DisableInteraction(this);
      _waitForSecondsCoroutine = _coroutineRunner.InvokeCoroutine(Delay());

      // A null handle means the runner did not start the coroutine, so the task fails rather than
      // waiting forever.
      if (_waitForSecondsCoroutine == null) {
        Fail(new Error(AnimationErrorCode.domain,
                       AnimationErrorCode.COROUTINE_INVOCATION_FAILED,
                       "AnimationDelayTask coroutine execution failed.",
                       Lang.animationErrorCoroutineInvocationFailedMsg.ToString()));
      }
    }

    protected override void DoInterrupt() {
      _coroutineRunner.InterruptCoroutine(_waitForSecondsCoroutine);
    }

    protected override void DoManagedDispose() {
      _asyncManager = null;
      _coroutineRunner = null;
      _inputController = null;
      _waitForSecondsCoroutine = null;
    }

    protected override void OnComplete() {
      _inputController.EnableInteraction(this);
      base.OnComplete();
    }

    private IEnumerator Delay() {
      yield return _asyncManager.WaitForSeconds(_delaySeconds);
      
      // The handle is cleared before Succeed so that nothing later refers to a coroutine that has
      // already ended.
      _waitForSecondsCoroutine = null;
      Succeed();
    }
  }
}
