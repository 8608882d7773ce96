/*
 * Drives the main loading screen. ShowLoading checks its arguments, fills the loading and version
 * labels, shows the progress bar and starts a hint cycle; HideLoading reverses this. The hint
 * cycle is a chain of coroutines on the supplied runner. The first link waits the initial timeout
 * and shows the first hint of a shuffled list. Each later link waits the interval, shows the next
 * hint and starts the following link. _preloaderHintRoutine holds the newest link, so
 * StopShowHints can interrupt it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  public class MainPreloaderView : PreloaderWithProgressView, IMainPreloaderView {
    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UITextMeshProField _hintDisplay;

    [FormerlySerializedAs("_textDisplay")]
    [DisposeMode(DisposeModeType.Required)]
    [SerializeField]
    private UITextMeshProField _textProgressDisplay;

    [SerializeField]
    [DisposeMode(DisposeModeType.Required)]
    private UITextMeshProField _versionDisplay;

    private ICoroutineRunner _coroutineRunner;
    private ICoroutine _preloaderHintRoutine;
    /// <summary>
    /// Seconds between hint changes; ShowLoading requires a positive value.
    /// </summary>
    private int _showHintIntervalSeconds;

    /// <summary>
    /// Seconds before the first hint appears; zero is accepted.
    /// </summary>
    private int _showHintTimeoutSeconds;

    [CanBeNull]
    private IUIText hintDisplay => _hintDisplay?.value;

    [CanBeNull]
    private IUIText versionDisplay => _versionDisplay?.value;

    public void ShowLoading(ICoroutineRunner coroutineRunner,
        int showHintTimeoutSeconds,
        int showHintIntervalSeconds,
        string version) {
      if (coroutineRunner == null) {
        throw new ArgumentNullException("coroutineRunner");
      }

      if (showHintTimeoutSeconds < 0) {
        throw new ArgumentOutOfRangeException("showHintTimeoutSeconds less than zero.",
            "showHintTimeoutSeconds");
      }

      if (showHintIntervalSeconds <= 0) {
        throw new ArgumentOutOfRangeException("showHintIntervalSeconds equal to or less than zero.",
            "showHintIntervalSeconds");
      }

      if (string.IsNullOrEmpty(version)) {
        throw new ArgumentNullOrEmptyException("version", version);
      }

      // Stored only after every check passes, so a rejected call leaves the previous configuration
      // unchanged.
      _coroutineRunner = coroutineRunner;

      _showHintTimeoutSeconds = showHintTimeoutSeconds;
      _showHintIntervalSeconds = showHintIntervalSeconds;

      if (_textProgressDisplay?.value is IUITextMeshPro text) {
        text.text = Lang.mainPreloaderLoading.ToString();
      }

      if (versionDisplay != null) {
        versionDisplay.text = Lang.versionLabel.Format(version);
        versionDisplay.SetActive(true);
      }

      progressDisplay?.Show();

      StartShowHints();
    }

    public void HideLoading() {
      progressDisplay?.Hide();

      // Stopping the hints also hides the hint label.
      StopShowHints();

      versionDisplay?.SetActive(false);
    }

    public override string ToString() {
      return $"MainPreloaderView{{name={name}}}";
    }

    protected override void DoManagedDispose() {
      base.DoManagedDispose();

      _hintDisplay?.Dispose();
      _hintDisplay = null;
      _textProgressDisplay?.Dispose();
      _textProgressDisplay = null;
      _versionDisplay?.Dispose();
      _versionDisplay = null;

      // StopShowHints uses _coroutineRunner, so it must run before the runner is cleared.
      StopShowHints();
      _coroutineRunner = null;
      _showHintIntervalSeconds = 0;
      _showHintTimeoutSeconds = 0;
    }

    private void StartShowHints() {
      hintDisplay?.SetActive(true);

      // The hint label becomes active now but gets its first text only after the timeout.
      _preloaderHintRoutine = _coroutineRunner.InvokeCoroutine(WaitAndStartShowHint());
    }

    private void StopShowHints() {
      if (_preloaderHintRoutine != null) {
        // Interrupts whichever link is current, then clears the handle that WaitForNextHintShow
        // checks.
        _coroutineRunner.InterruptCoroutine(_preloaderHintRoutine);
        _preloaderHintRoutine = null;
      }

      hintDisplay?.SetActive(false);
    }

    private IEnumerator WaitAndStartShowHint() {
      // Отдельная задержка для показа подсказки (если загрузка начнется раньше, чем появится
      // подсказка, то она так и не появится)
      yield return new WaitForSeconds(_showHintTimeoutSeconds);

      // Начинаем отображать подсказку
      var hints = LangUtil.preloaderHints.Shuffle();
      if (hintDisplay != null) {
        hintDisplay.text = hints[0].ToString();
      }

      _preloaderHintRoutine = _coroutineRunner.InvokeCoroutine(WaitForNextHintShow(hints, 0));
    }

    private IEnumerator WaitForNextHintShow(IList<ILocalizedString> hints, int current) {
      yield return new WaitForSeconds(_showHintIntervalSeconds);

      // A null handle means the cycle was stopped, so no further link is started.
      if (_preloaderHintRoutine != null) {
        ++current;

        // Wraps to the start: with three hints the index runs 0, 1, 2, 0 and so on.
        if (current == hints.Count) {
          current = 0;
        }

        if (hintDisplay != null) {
          hintDisplay.text = hints[current].ToString();
        }

        _preloaderHintRoutine = _coroutineRunner.InvokeCoroutine(WaitForNextHintShow(hints,
            current));
      }
    }
  }

  [Serializable]
  public class MainPreloaderViewField
      : SerializableField<MainPreloaderView, IMainPreloaderView> {}
}
