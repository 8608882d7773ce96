/*
 * Drives the lives store window: it shows whether the player's lives are full, restoring, empty or
 * unlimited, prices the restore and unlimited-lives purchases, and points the countdown displays
 * at the matching timers. Setup must run before the window is used; it stores the products,
 * subscribes to the lives model's PropertyChanged event and then refreshes the window. Every later
 * change on the model triggers UpdateWindow, which picks a LivesWindowState and the timer sources
 * from the model. DoClearOnClosed unsubscribes and forgets the model and products, and
 * DoManagedDispose releases the serialized display wrappers.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Timer;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;
using UnityEngine.Serialization;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Lives
{
    /// <summary>
    /// RequireComponent makes Unity add a LivesWindowStateBehaviour to the same GameObject whenever
    /// this component is added.
    /// </summary>
    [RequireComponent(typeof(LivesWindowStateBehaviour))]
    public class UILivesWindow : UIStoreWindowBase<object>, IUILivesWindow
    {
        /// <summary>
        /// The lives model currently being observed. It is non-null only between Setup and
        /// DoClearOnClosed, and UpdateWindow relies on it being set.
        /// </summary>
        private IPlayerLives _playerLives = null;

        [SerializeField] private UIButtonField _askLivesButtonField = null;
        [SerializeField] private UIButtonWithCostField _buyUnlimitedLivesButtonField = null;
        [SerializeField] private UIButtonWithCostField _restoreLivesButtonField = null;
        [SerializeField] private UICountDownTimerField _restoreLifeTimer = null;
        [SerializeField] private UICountDownTimerField _unlimitedLivesTimer = null;
        [SerializeField] private LivesWindowStateBehaviourField _livesWindowStateField = null;

        /// <summary>
        /// FormerlySerializedAs maps data saved under the field name _motivationText onto this
        /// field, so existing scenes and prefabs keep their assigned text.
        /// </summary>
        [SerializeField, DisposeMode(DisposeModeType.Required)]
        [FormerlySerializedAs("_motivationText")]
        private UITextMeshProField _motivationTextDisplay = null;

        /// <summary>
        /// The unlimited product may stay null, since Setup accepts null for it. The restore
        /// product is always non-null after Setup.
        /// </summary>
        private IUnlimitedLivesProduct _unlimitedLivesProduct = null;
        private IRestoreLivesProduct _restoreLivesProduct = null;

        public override SherlockWindow window => SherlockWindow.Lives;

        /// <summary>
        /// Built on demand from the two current product references, which are null before Setup and
        /// after the window closes.
        /// </summary>
        public override IReadOnlyList<IProduct> products
            => this.GetProducts(this._unlimitedLivesProduct, this._restoreLivesProduct);

        /// <summary>
        /// Each trigger is the button wrapper's value itself, so it is null when that button is not
        /// assigned.
        /// </summary>
        public ITrigger restoreTrigger => _restoreLivesButtonField?.value;
        public ITrigger unlimTrigger => _buyUnlimitedLivesButtonField?.value;

        public IUIButton askLivesButtonDisplay
        {
            get => this._askLivesButtonField?.value;
            // This setter works only once: it creates a wrapper only when the field is null, and
            // any existing wrapper, including one filled by serialization, makes it throw. The
            // same rule applies to each display setter below.
            set
            {
                if (this._askLivesButtonField == null)
                    this._askLivesButtonField = new UIButtonField();
                else
                    throw new InvalidOperationException("Ask button display already set");
                this._askLivesButtonField.value = value;
            }
        }

        public IUIButtonWithCost buyUnlimitedLivesButtonDisplay
        {
            get => _buyUnlimitedLivesButtonField?.value;
            set
            {
                if (this._buyUnlimitedLivesButtonField == null)
                    this._buyUnlimitedLivesButtonField = new UIButtonWithCostField();
                else
                    throw new InvalidOperationException("Buy unlimite button display already set");
                this._buyUnlimitedLivesButtonField.value = value;
            }
        }

        public IUIButtonWithCost restoreLivesButtonDisplay
        {
            get => _restoreLivesButtonField?.value;
            set
            {
                if (this._restoreLivesButtonField == null)
                    this._restoreLivesButtonField = new UIButtonWithCostField();
                else
                    throw new InvalidOperationException("Restore button display already set");
                this._restoreLivesButtonField.value = value;
            }
        }

        public IUICountDownTimer restoreLifeTimerDisplay
        {
            get => _restoreLifeTimer?.value;
            set
            {
                if (this._restoreLifeTimer == null)
                    this._restoreLifeTimer = new UICountDownTimerField();
                else
                    throw new InvalidOperationException("Restore timer display already set");
                this._restoreLifeTimer.value = value;
            }
        }

        public IUICountDownTimer unlimitedLivesDisplay
        {
            get => this._unlimitedLivesTimer?.value;
            set
            {
                if (this._unlimitedLivesTimer == null)
                    this._unlimitedLivesTimer = new UICountDownTimerField();
                else
                    throw new InvalidOperationException("Unlimite timer display already set");
                this._unlimitedLivesTimer.value = value;
            }
        }

        public IStateBehaviour<LivesWindowState> livesWindowStateComponent
        {
            get => this._livesWindowStateField?.value;
            set
            {
                if (this._livesWindowStateField == null)
                    this._livesWindowStateField = new LivesWindowStateBehaviourField();
                else
                    throw new InvalidOperationException("Lives window state component already set");
                this._livesWindowStateField.value = value;
            }
        }

        /// <summary>
        /// Both playerLives and restoreLivesProduct are required and throw ArgumentNullException
        /// when null. unlimitedLivesProduct may be null, which hides the unlimited button and shows
        /// the load-failed motivation text. The product references are replaced on every call.
        /// </summary>
        public void Setup(IPlayerLives playerLives,
            IRestoreLivesProduct restoreLivesProduct,
            IUnlimitedLivesProduct unlimitedLivesProduct)
        {
            if (playerLives == null)
                throw new ArgumentNullException(nameof(playerLives));

            if (restoreLivesProduct == null)
                throw new ArgumentNullException(nameof(restoreLivesProduct));

            this._unlimitedLivesProduct = unlimitedLivesProduct;
            this._restoreLivesProduct = restoreLivesProduct;

            // Resubscribes only when the model changes. Calling Setup twice with the same model
            // therefore never adds the handler twice, and switching models stops updates from the
            // old one.
            if (this._playerLives != playerLives)
            {
                if (this._playerLives != null)
                    this._playerLives.PropertyChanged -= OnPlayerLivesPropertyChanged;

                this._playerLives = playerLives;
                playerLives.PropertyChanged += OnPlayerLivesPropertyChanged;
            }

            var buyUnlimitedButton = this.buyUnlimitedLivesButtonDisplay;
            if (buyUnlimitedButton != null)
            {
                if (unlimitedLivesProduct != null)
                {
                    buyUnlimitedButton.price = unlimitedLivesProduct.purchaseItem.price;
                }
                else
                {
                    // Without an unlimited product there is no price to show, so the buy button is
                    // hidden instead.
                    buyUnlimitedButton.SetActive(false);
                }
            }

            var restoreButton = this.restoreLivesButtonDisplay;
            if (restoreButton != null)
                restoreButton.price = restoreLivesProduct.purchaseItem.price;

            var motivationText = this._motivationTextDisplay?.value;
            if (motivationText != null)
            {
                if (this._unlimitedLivesProduct != null)
                {
                    // timeSeconds is cast to int before formatting, and the formatted duration is
                    // inserted into the localized motivation string.
                    var formatted = FormatterUtil
                        .FormatSeconds((int)this._unlimitedLivesProduct.timeSeconds, true);

                    motivationText.text = Lang.windowLivesUnlimitedMotivation.Format(formatted);
                }
                else
                {
                    motivationText.text = Lang.windowLivesUnlimitedLoadFailed.ToString();
                }
            }

            // This must come after _playerLives is assigned above, because UpdateWindow reads the
            // model without a null check.
            this.UpdateWindow();
        }

        public override string ToString() => $"{nameof(UILivesWindow)}{{name={name}}}";

        /// <summary>
        /// Unsubscribes before dropping the model, so a closed window no longer refreshes on lives
        /// changes. Because _playerLives is then null, the next Setup subscribes afresh.
        /// </summary>
        protected override void DoClearOnClosed()
        {
            if (this._playerLives != null)
                this._playerLives.PropertyChanged -= OnPlayerLivesPropertyChanged;

            this._playerLives = null;
            this._unlimitedLivesProduct = null;
            this._restoreLivesProduct = null;
        }

        protected override void DoManagedDispose()
        {
            _askLivesButtonField?.Dispose();
            this._askLivesButtonField = null;
            _buyUnlimitedLivesButtonField?.Dispose();
            this._buyUnlimitedLivesButtonField = null;
            _restoreLivesButtonField?.Dispose();
            this._restoreLivesButtonField = null;
            _restoreLifeTimer?.Dispose();
            this._restoreLifeTimer = null;
            _unlimitedLivesTimer?.Dispose();
            this._unlimitedLivesTimer = null;
            _livesWindowStateField?.Dispose();
            this._livesWindowStateField = null;
            _motivationTextDisplay?.Dispose();
            this._motivationTextDisplay = null;
        }

        /// <summary>
        /// Any property change, whatever its name, recomputes the whole window.
        /// </summary>
        private void OnPlayerLivesPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.UpdateWindow();
        }

        private void UpdateWindow()
        {
            // More is the default, and it stays when lives are restoring but the count is above
            // zero.
            var state = LivesWindowState.More;
            var livesModel = _playerLives;
            var restoreTimerDisplay = _restoreLifeTimer?.value;
            var unlimitedTimerDisplay = _unlimitedLivesTimer?.value;


            ITimer restoreTimer = null;
            ITimer unlimitedTimer = null;
            // Unlimited takes precedence over restoring. For example, isUnlimited false and
            // isRestoring true with count 0 gives Empty with the restore timer; with count 2 it
            // gives More with the restore timer; when neither flag is set the result is Full with
            // no timer.
            if (livesModel.isUnlimited)
            {
                state = LivesWindowState.Unlim;
                unlimitedTimer = livesModel.unlimitedTimer;
            }
            else if (livesModel.isRestoring)
            {
                if (livesModel.count <= 0)
                    state = LivesWindowState.Empty;

                restoreTimer = livesModel.restoreTimer;
            }
            else
            {
                state = LivesWindowState.Full;
            }
            // The state is applied only when both the state field and its value exist.
            _livesWindowStateField?.value?.SetState(state);

            // Both timer displays are assigned on every update, so the one not relevant to the
            // current state gets a null source rather than keeping the previous timer.
            if (restoreTimerDisplay != null)
                restoreTimerDisplay.source = restoreTimer;
            if (unlimitedTimerDisplay != null)
                unlimitedTimerDisplay.source = unlimitedTimer;
        }
    }
}
