/*
 * A button that shows a price text and blocks itself for a short time after each click. The text
 * is stored in _costText as well as written to the linked text field. Assigning a price subscribes
 * to its PropertyChanged, so the text is reformatted when the value or currency changes. On click,
 * if auto-block is on and a CoroutineRunnerComponent exists in the scene, a coroutine turns
 * interactability off for _autoBlockTimeSeconds before base click handling runs.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    public class UIButtonWithCost : UIButton, IUIButtonWithCost
    {
        public const float DEFAULT_BLOCK_TIME_SECONDS = 3f;
        
        [SerializeField][SuppressMessage("ReSharper", "InconsistentNaming")]
        private UITextMeshProField _cost;
        
        [SerializeField] private float _autoBlockTimeSeconds = DEFAULT_BLOCK_TIME_SECONDS;
        [SerializeField] private bool _useAutoBlock = true;
        
        /// <summary>
        /// Last assigned text. It lets a costDisplay attached later show it, and lets the getter
        /// answer while there is no display.
        /// </summary>
        private string _costText;
        private IPrice _price;

        private ICoroutineRunner _coroutineRunner;
        private ICoroutine _routine;

        public string cost
        {
            // Falls back from the displayed text, to the stored text, to an empty string.
            get => _cost?.value?.text ?? _costText ?? string.Empty;

            set
            {
                // Stored even when no display exists, so that assigning costDisplay later applies
                // it.
                _costText = value;
                
                if (_cost?.value != null)
                {
                    // A new cost ends any running click block and makes the button interactable
                    // again.
                    CancelAutoBlock(true);
                    _cost.value.text = value;
                }
                else
                {
                    ULog.Error($"{this}: Trying to set text, while textDisplay is not defined.");
                }
            }
        }

        public IPrice price
        {
            get => _price;

            set
            {
                // Unsubscribes from the previous price so that it no longer rewrites this button's
                // text.
                if (_price != null) _price.PropertyChanged -= OnPriceChanged;

                _price = value;

                if (value != null) value.PropertyChanged += OnPriceChanged;

                // A null price clears the shown cost.
                cost = value == null ? string.Empty : value.Format();
            }
        }

        public IUITextMeshPro costDisplay
        {
            get => _cost?.value;

            set
            {
                // Created on first assignment, because the serialized field may be absent.
                _cost ??= new UITextMeshProField();

                if (_costText != null && value != null) value.text = _costText;

                _cost.value = value;
            }
        }

        protected override void OnClick()
        {
            if (_coroutineRunner == null)
            {
                // Looked up in the scene on the first click and then cached. The search repeats
                // only while none is found.
                _coroutineRunner = FindObjectOfType<CoroutineRunnerComponent>();
            }
            
            if (_coroutineRunner == null)
            {
                ULog.Warn("CoroutineRunnerComponent not found!");
            }
            
            // Without a runner no block is applied, and the click still proceeds.
            if(_useAutoBlock && _coroutineRunner != null)
                _routine = _coroutineRunner.InvokeCoroutine(NotEnabledProceed());
            
            base.OnClick();
        }

        protected override void DoManagedDispose()
        {
            if (_cost != null)
            {
                _cost.Dispose();
                _cost = null;
            }

            if (_price != null)
            {
                // нужно так как отваливаются ссылки после анимации
                _price.PropertyChanged -= OnPriceChanged;
            }
            
            if(_routine != null) _coroutineRunner?.InterruptCoroutine(_routine);
            _routine = null;

            _autoBlockTimeSeconds = 0f;
            _costText = null;
            _price = null;
            _coroutineRunner = null;
        }

        /// <summary>
        /// Any interactability change reported here stops a pending block without forcing
        /// interactable back on.
        /// </summary>
        protected override void InteractabilityDidChange(bool newInteractable)
        {
            base.InteractabilityDidChange(newInteractable);
            
            CancelAutoBlock();
        }

        private void OnPriceChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to "value" or "currency" rewrite the text; other property changes are
            // ignored.
            if (e.Has("value", "currency")) cost = _price == null ? string.Empty : _price.Format();
        }

        // Выдерживаем паузу перед возобновлением доступа к кнопке. Используется для предотвращения спам-нажатий.
        // Используется вместо блокировки от анимаций, чтобы не создавать лишнюю зависимость кода этого класса
        // от анимационного репозитория
        private IEnumerator NotEnabledProceed()
        {
            interactable = false;
            yield return new WaitForSeconds(_autoBlockTimeSeconds);
            // Cleared before re-enabling, so that CancelAutoBlock no longer sees a running block.
            _routine = null;
            interactable = true;
        }

        /// <summary>
        /// Does nothing when no block is running. resetInteractable restores interactability only
        /// when a block was actually cut short.
        /// </summary>
        private void CancelAutoBlock(bool resetInteractable = false)
        {
            if (_routine != null)
            {
                _coroutineRunner?.InterruptCoroutine(_routine);
                
                _routine = null;

                if (resetInteractable)
                {
                    interactable = true;
                }
            }
        }
    }

    /// <summary>
    /// Serializable field type for holding a UIButtonWithCost behind IUIButtonWithCost.
    /// </summary>
    [Serializable]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class UIButtonWithCostField : SerializableField<UIButtonWithCost, IUIButtonWithCost>
    {
    }
}
