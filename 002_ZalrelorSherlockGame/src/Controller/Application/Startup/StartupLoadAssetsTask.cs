/*
 * Startup task that loads the asset bundles for the running platform and hands the manifest and
 * the content bundle to the resource controller. It first loads the bundle named after the
 * platform, reads its AssetBundleManifest, and queues the manifest entries named "assets".
 * LoadNextAssetBundle then loads queued bundles one at a time and, once the queue is empty, calls
 * SetBundles and succeeds. The platform bundle fills the first 0.1 of progress and the queued
 * bundles share the remaining 0.9. Progress never moves backwards, and child errors complete this
 * task through CompleteByChild.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;
using IResult=Zalrelor.UnityCoreLib.Core.Result.IResult;

namespace Zalrelor.Sherlock.Game.Controller.Application.Startup {
  public class StartupLoadAssetsTask : ProgressTask<object> {
    // 90% - assets bundle with data
    // 10% - other bundles
    private const float MAIN_BUNDLE_PROGRESS_PART = 0.1f;
    /// <summary>
    /// 1 - 0.1 = 0.9, split evenly across the queued bundles.
    /// </summary>
    private const float ASSETS_BUNDLE_PROGRESS_PART = 1 - MAIN_BUNDLE_PROGRESS_PART;
    
    /// <summary>
    /// Only manifest entries whose name equals this string exactly are queued.
    /// </summary>
    private const string MAIN_BUNDLE_NAME = "assets";
    
    private IResourceController _resourceController;
    private ICoroutine _loadBundleCoroutine;

    // Для того, чтобы зафиксировать передний план прогресса при загрузе бандлов с сервера,
    // т.к. у нас первый бандл с основным контентом всегда по размер очень маленький.
    private List<string> _bundlesToLoad;
    /// <summary>
    /// Captured once after the queue is built, so each bundle's share stays fixed while the list
    /// shrinks.
    /// </summary>
    private int _bundlesCount;
    private AssetBundleManifest _manifest;
    private AssetBundle _assets;
    private string _platform;
    /// <summary>
    /// Progress reached at the last finished step; the current bundle's progress is added on top of
    /// it.
    /// </summary>
    private float _fixedProgress;
    /// <summary>
    /// Highest progress reported so far, used to drop lower values.
    /// </summary>
    private float _progress;
    
    private ICoroutine _attemptCoroutine;

    public StartupLoadAssetsTask(
        [NotNull] IResourceController resourceController) {
      _resourceController = resourceController ?? throw new ArgumentNullException(nameof(resourceController));
    }

    protected override void DoExecute() {
      TmpDoExecute();
    }

    protected override void DoInterrupt() {
    }

    protected override void DoManagedDispose() {
      _resourceController = null;
      _assets = null;
      _manifest = null;
      _bundlesToLoad = null;
      _platform = null;
      _progress = 0f;
    }

    private void TmpDoExecute() {
      // Only iOS and Android are handled; the platform string is also the name of the bundle
      // loaded first, and any other platform fails at once.
      switch (UnityEngine.Application.platform) {
        case RuntimePlatform.IPhonePlayer: {
          _platform = "iOS";
          break;
        }
        
        case RuntimePlatform.Android: {
          _platform = "Android";
          break;
        }
        
        default: {
          FailWith(ApplicationErrorCode.UNKNOWN, "Unsupported platform: " +UnityEngine.Application.platform, Lang.applicationErrorStart);
          return;
        }
      }
      
      // The cast yields null when the child does not report progress; the bar then moves only when
      // loading finishes.
      var loadTask = TmpLoadAssetBundle(_platform, OnLoadMainAssetBundle) as IProgressTask<AssetBundle>;
      loadTask?.AddOnProgressChangedCallback(TmpLoadMainBundleProgressChanged);
    }
    
    private void LoadNextAssetBundle() {
      if (_bundlesToLoad.Count > 0) {
        // Bundles are taken from the front of the list, one per call, each loaded only after the
        // previous one finished.
        var name = _bundlesToLoad[0];
        _bundlesToLoad.RemoveAt(0);
            
        var loadTask = TmpLoadAssetBundle(name, TmpOnLoadAssetBundle) as IProgressTask<AssetBundle>;
        loadTask?.AddOnProgressChangedCallback(TmpLoadBundleProgressChanged);
      } else {
        // Initialize resource controller with loaded assets 
        _resourceController.SetBundles(_manifest, _assets);
        base.Succeed();
      } 
    }

    private ITask<AssetBundle> TmpLoadAssetBundle(string name,
                                                  TaskDidExecuteCallback<ITask<AssetBundle>, AssetBundle> onComplete) {
      var assetsTask = _resourceController.CreateLoadAssetBundle(name, true);
      ExecuteChildTask(assetsTask, onComplete);

      return assetsTask;
    }

    private void TmpLoadMainBundleProgressChanged(IProgressTask<AssetBundle> task, float progressValue) {
      // Example: the platform bundle at 50% reports 0.1 * 0.5 = 0.05 overall.
      SetProgress(MAIN_BUNDLE_PROGRESS_PART * progressValue, false);
    }

    private void TmpLoadBundleProgressChanged(IProgressTask<AssetBundle> task, float progressValue) {
      SetProgressByBundles(progressValue);
    }

    private void OnLoadMainAssetBundle(ITaskResult<ITask<AssetBundle>, AssetBundle> taskResult) {
      // Results arriving after the working phase has ended are ignored.
      if (!isWorkingPhase) return;

      if (taskResult.task is IProgressTask<AssetBundle> progressTask) {
        // Removing the listener keeps late reports from the finished child away from the progress
        // value.
        progressTask.RemoveOnProgressChangedCallback(TmpLoadMainBundleProgressChanged);
      }

      if (taskResult.error == null) {
        // fix = true stores 0.1 as the base that SetProgressByBundles adds to.
        SetProgress(MAIN_BUNDLE_PROGRESS_PART, true);

        var manifest = taskResult.data.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

        var allAssetBundles = manifest.GetAllAssetBundles();
        _manifest = manifest;
        _bundlesToLoad = new List<string>();
        // Walks the manifest from the last entry to the first; with one matching name, the order
        // has no effect.
        for (var i = allAssetBundles.Length; --i >= 0;) {
          var bundle = allAssetBundles[i];
          if (bundle == MAIN_BUNDLE_NAME) {
            _bundlesToLoad.Add(bundle);
          }
        }

        _bundlesCount = _bundlesToLoad.Count;
        // Two or more entries named "assets" fail the task. With none, the queue is empty and the
        // next call hands over the manifest with no content bundle and succeeds.
        if (_bundlesCount > 1) {
          FailWith(ApplicationErrorCode.UNKNOWN, "More then one main bundle found in load list.", Lang.applicationErrorStart);
        }

        LoadNextAssetBundle();
        
      } else {
        CompleteByChild(taskResult);
      }
    }
    
    private void TmpOnLoadAssetBundle(ITaskResult<ITask<AssetBundle>, AssetBundle> taskResult) {
      if (!isWorkingPhase) return;

      if (taskResult.task is IProgressTask<AssetBundle> progressTask) {
        progressTask.RemoveOnProgressChangedCallback(TmpLoadBundleProgressChanged);
      }

      if (taskResult.error == null) {
        var bundle = taskResult.data;
        // Only one content bundle is accepted; a second one fails the task.
        if (_assets != null) {
          FailWith(ApplicationErrorCode.UNKNOWN, "Assets bundle already defined (" +_assets.name +"), but got another: " +bundle.name, Lang.applicationErrorStart);
          return;
        }
        
        _assets = bundle;
        // With one bundle: 0.1 + 0.9 / 1 * 1 = 1.0, fixed as the new base.
        SetProgressByBundles(1, true);
        LoadNextAssetBundle();
        
      } else {
        CompleteByChild(taskResult);
      }
    }

    //Для того, чтобы зафиксировать прогресс при загрузе бандлов
    private void SetProgress(float value, bool fix) {
      // A value below the last one reported is dropped. For example, a late 0.05 from the platform
      // bundle after the fix at 0.1 is ignored.
      if (_progress > value) {
        return;
      }
      
      if (fix) {
        _fixedProgress = value;
      }
      
      SetProgress(value);
      _progress = value;
    }

    private void SetProgressByBundles(float bundleProgress, bool done = false) {
      // Example with one queued bundle at half way: 0.9 / 1 * 0.5 = 0.45, so the task reports 0.1
      // + 0.45 = 0.55.
      var bundleValue = ASSETS_BUNDLE_PROGRESS_PART / _bundlesCount * bundleProgress;
      SetProgress(_fixedProgress + bundleValue, done);
    }
    
    private void FailWith(int errorCode,
                          string description,
                          ILocalizedString message,
                          IError parentError = null,
                          Exception exception = null,
                          System.Collections.IDictionary errorData = null) {
      // Wraps the failure in the application error domain, with the localized message as its text.
      Fail(new Error(ApplicationErrorCode.domain,
                     errorCode,
                     description,
                     message.ToString(),
                     parentError,
                     exception,
                     errorData));
    }
  }
}
