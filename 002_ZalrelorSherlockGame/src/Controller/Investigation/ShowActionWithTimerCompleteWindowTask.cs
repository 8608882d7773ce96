/*
 * Shows the window that appears when a mission's timed action ends, and offers a purchase that
 * speeds up that action's timer. CreatePrepareTask builds a sequence that loads two things only if
 * they are not already available: the speed-up product for the mission's current action and the
 * character sprite. DoSetupWindow then looks the product up again and fills the window with the
 * action, the product and the sprite reference kept in _characterImage. The buy button's callback
 * is added at setup and removed in OnComplete, and a click starts a purchase of that product
 * through the purchase controller.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Investigation {
  public class ShowActionWithTimerCompleteWindowTask :
    ShowWindowTask<IUIActionTimerCompleteWindow, object> {
    private IResourceController _resourceController;
    private IPurchaseController _purchaseController;
    private IProductStorageController _productStorageController;
    private ICommonTaskFactory _commonTaskFactory;
    private IMission _mission;
    private IChapter _chapter;
    /// <summary>
    /// Set only in DoSetupWindow and read by the buy handler, so a purchase always uses the product
    /// the window was filled with.
    /// </summary>
    private ISpeedUpActionTimerProduct _product;
    /// <summary>
    /// Kept from CreatePrepareTask so DoSetupWindow can pass the same resource to the window. It
    /// may still be unloaded when assigned, because its load task is only queued into the sequence.
    /// </summary>
    private IResource<ISprite> _characterImage;

    public ShowActionWithTimerCompleteWindowTask(
        [NotNull] IWindowController windowController,
        [NotNull] IAudioController audioController,
        [NotNull] IPurchaseController purchaseController,
        [NotNull] IResourceController resourceController,
        [NotNull] IProductStorageController productStorageController,
        [NotNull] ICommonTaskFactory commonTaskFactory,
        [NotNull] IUIAnimationFactory uiAnimationFactory) : base(
      windowController, audioController, uiAnimationFactory) {
      if (purchaseController == null) {
        throw new ArgumentNullException("purchaseController");
      }
      if (resourceController == null) {
        throw new ArgumentNullException("resourceController");
      }
      if (productStorageController == null) {
        throw new ArgumentNullException("productStorageController");
      }
      if (commonTaskFactory == null) {
        throw new ArgumentNullException("commonTaskFactory");
      }
      this._resourceController = resourceController;
      this._purchaseController = purchaseController;
      this._productStorageController = productStorageController;
      this._commonTaskFactory = commonTaskFactory;
    }

    protected override string errorDomain {
      get { return InvestigationErrorCode.domain; }
    }

    protected override LogSection defaultLogSection {
      get { return LogSection.Investigation; }
    }

    /// <summary>
    /// CreatePrepareTask needs the mission and chapter for the current action, mission number,
    /// season and chapter number, so they are checked here. The window goes on to SetupComplete
    /// without a check in this class.
    /// </summary>
    public void Setup([NotNull] IUIActionTimerCompleteWindow window,
                      [NotNull] IMission mission,
                      [NotNull] IChapter chapter) {
      if (mission == null) {
        throw new ArgumentNullException("mission");
      }
      if (chapter == null) {
        throw new ArgumentNullException("chapter");
      }

      this._mission = mission;
      this._chapter = chapter;
      SetupComplete(window);
    }

    protected override ITask<object> CreatePrepareTask() {
      // Steps are added only for missing data, so the returned sequence has no steps when both the
      // product and the sprite are already present.
      var sequence = _commonTaskFactory.CreateSequence<object>();

      var product = this._productStorageController.GetProduct<ISpeedUpActionTimerProduct, IMissionAction>(
        PurchaseItemType.SpeedUpAction, _mission.currentAction);

      WindowExtTrace("Prepare, product = " + product);

      // A missing product is loaded for the single current action. DoSetupWindow looks it up again
      // afterwards instead of using this local value.
      if (product == null) {
        WindowExtTrace("Prepare, add load product task");
        sequence.Add(this._productStorageController.CreateLoadProductsWithTargets<ISpeedUpActionTimerProduct, IMissionAction>(
          PurchaseItemType.SpeedUpAction, new IMissionAction[] { _mission.currentAction }), 1f);
      }

      var characterImageAsset = Asset.GetTimerWindowCharacterImage(_mission.num, _chapter.season, _chapter.num);
      _characterImage = _resourceController.GetResource<ISprite>(characterImageAsset);
      if (!_characterImage.IsResourceLoaded()) {
        sequence.Add(_resourceController.CreateLoadResource<ISprite>(characterImageAsset), 1f);
      }

      return sequence;
    }

    protected override void DoSetupWindow() {
      // Looked up again because the prepare sequence may have loaded the product after the earlier
      // lookup returned null.
      _product = _productStorageController.GetProduct<ISpeedUpActionTimerProduct, IMissionAction>(
        PurchaseItemType.SpeedUpAction, _mission.currentAction);

      WindowExtTrace("DoSetup, _product = " + _product);

      if (_product != null) {
        _window.Setup(_mission.currentAction, _product, _characterImage);
        // The buy button is optional. Without one the window still shows, but no purchase can
        // start.
        _window.buyButton?.AddTriggerCallback(OnBuyButtonClick);
      }
      else {
        // Reached when no product exists for the current action even after preparation, so the
        // window cannot be filled.
        FailByDataNotLoadedWindow();
      }
    }

    protected override void OnComplete() {
      base.OnComplete();

      // Uses the same null-conditional as setup, so a window without a buy button completes
      // without error.
      _window.buyButton?.RemoveTriggerCallback(OnBuyButtonClick);
    }

    protected override void DoManagedDispose() {
      _resourceController = null;
      _purchaseController = null;
      _productStorageController = null;
      _commonTaskFactory = null;

      _mission = null;
      _chapter = null;
      _product = null;

      _characterImage = null;
    }

    private void OnBuyButtonClick(ITrigger trigger) {
      // Clicks that arrive after the task has left its working phase are ignored, so a late click
      // cannot start a purchase.
      if (isWorkingPhase) {
        _purchaseController.Purchase(_product);
      }
    }
  }
}
