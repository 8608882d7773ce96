/*
 * Shows a location caption and a localized time from an ILocationInfo model in two text fields,
 * and fades the label through a CanvasGroup. The texts are copied only when source is assigned, so
 * later changes in the model appear only after source is set again. Alpha is also cached in a
 * field, so a value survives when no canvas group is available.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.LocationTimeLabel
{
    /// <summary>
    /// Представление лейбла для локации и времени.
    /// </summary>
    public class UILocationTimeLabel : UIComponent, IUILocationTimeLabel
    {
        /// <summary>
        /// Модель с информацией о локации и времени.
        /// </summary>
        private ILocationInfo _source;

        /// <summary>
        /// Прозрачность.
        /// </summary>
        private float _alpha;

        #region - Public -

        /// <summary>
        /// Компонент текста локации.
        /// </summary>
        [SerializeField]
        private UITextMeshProField _locationDisplay;

        /// <summary>
        /// Компонент текста времени.
        /// </summary>
        [SerializeField]
        private UITextMeshProField _timeDisplay;

        /// <summary>
        /// Группа компонентов холста.
        /// </summary>
        [SerializeField]
        private CanvasGroup _canvasGroup;

        public ILocationInfo source
        {
            get => _source;
            // Assigning null clears both texts to empty. Either text field may be missing, and
            // then only the other one is updated.
            set
            {
                _source = value;
                if (_source != null)
                {
                    if (_locationDisplay?.value != null)
                    {
                        _locationDisplay.value.text = _source.locationCaption;
                    }

                    if (_timeDisplay?.value != null)
                    {
                        _timeDisplay.value.text = _source.localizedTime;
                    }
                }
                else
                {
                    if (_locationDisplay?.value != null)
                    {
                        _locationDisplay.value.text = string.Empty;
                    }

                    if (_timeDisplay?.value != null)
                    {
                        _timeDisplay.value.text = string.Empty;
                    }
                }
            }
        }

        public float alpha
        {
            // When CheckRequiredComponent passes, the canvas group's live alpha is returned.
            // Otherwise the getter returns the last value written through the setter, which starts
            // at 0.
            get => this.CheckRequiredComponent(ref _canvasGroup) ? _canvasGroup.alpha : _alpha;
            set
            {
                // The value is cached first, so the getter can still return it when the canvas
                // group check fails.
                _alpha = value;
                if (this.CheckRequiredComponent(ref _canvasGroup))
                {
                    _canvasGroup.alpha = value;
                }
            }
        }

        /// <summary>
        /// Only the two text fields are disposed and dropped. The source model and the canvas group
        /// reference are left as they are.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _locationDisplay?.Dispose();
            _locationDisplay = null;

            _timeDisplay?.Dispose();
            _timeDisplay = null;
        }

        #endregion
    }

    /// <summary>
    /// Поле компонента представления лейбла для локации и времени.
    /// </summary>
    [Serializable]
    public class UILocationTimeLabelField : SerializableField<UILocationTimeLabel, IUILocationTimeLabel>
    {
    }
}
