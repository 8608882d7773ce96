/*
 * Preloader view that forwards a progress value to a UIProgress component, resolved into its field
 * on first use. At Start it resets that progress to zero, or logs a warning when no component is
 * found.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader {
  public class PreloaderWithProgressView : PreloaderView, IPreloaderWithProgressView {
    [SerializeField]
    private UIProgressField _progressDisplay;

    [CanBeNull]
    protected IUIProgress progressDisplay =>
        this.AutoSetField<UIProgress, IUIProgress>(this.InitField(ref _progressDisplay));

    /// <summary>
    /// With no progress component, the getter reports 0 and the setter does nothing.
    /// </summary>
    public float progress {
      get => progressDisplay?.progress ?? 0f;
      set {
        if (progressDisplay != null) {
          progressDisplay.progress = value;
        }
      }
    }

    public override string ToString() {
      return $"PreloaderWithProgressView{{name={name}}}";
    }

    /// <summary>
    /// Runs when Unity calls Start, so progress begins at zero before any caller sets it.
    /// </summary>
    protected virtual void Start() {
      if (progressDisplay == null) {
        ULog.Warn("Can't find IUIProgress for " + this);
      } else {
        progressDisplay.progress = 0f;
      }
    }

    /// <summary>
    /// Base disposal first, then the progress field is disposed and nulled.
    /// </summary>
    protected override void DoManagedDispose() {
      base.DoManagedDispose();

      _progressDisplay?.Dispose();
      _progressDisplay = null;
    }
  }

  [Serializable]
  public class PreloaderWithProgressViewField
      : SerializableField<PreloaderWithProgressView, IPreloaderWithProgressView> {}
}
