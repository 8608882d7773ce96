/*
 * Base class for panels that show one field of a bindable model in a property icon panel.
 * Assigning source moves the PropertyChanged subscription to the new model. An event naming the
 * constructor's field triggers a refresh. A refresh calls the subclass's UpdateDisplay only when
 * both a source and a display are present.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    [DisallowMultipleComponent]
    public abstract class UIModelFieldDisplayPanel<TSource> : UIGroupComponent where TSource : class, IBindableModel
    {
        private string _fieldName;

        [SerializeField]
        private PropertyIconPanelField _valueDisplay;

        private TSource _source;

        protected UIModelFieldDisplayPanel(string fieldName = null)
        {
            _fieldName = fieldName;
        }

        public TSource source
        {
            get => _source;
            set
            {
                // Unsubscribing the old model first stops it from calling into this panel after
                // replacement. Reassigning the same model ends with exactly one subscription.
                if (_source != null)
                    _source.PropertyChanged -= OnSourcePropertyChange;

                _source = value;

                if (_source != null)
                    _source.PropertyChanged += OnSourcePropertyChange;

                SourceChanged();
            }
        }

        public IPropertyIconPanel valueDisplay
        {
            get => _valueDisplay?.value;
            set
            {
                // The display can be injected only once, and only while no serialized field
                // exists; a second assignment throws.
                if (_valueDisplay == null)
                    _valueDisplay = new PropertyIconPanelField();
                else
                    throw new InvalidOperationException("Value display already set");

                _valueDisplay.value = value;
                SourceChanged();
            }
        }


        /// <summary>
        /// Unsubscribes from the model so a disposed panel receives no further change events.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _fieldName = null;
            _valueDisplay?.Dispose();
            _valueDisplay = null;
            if (_source != null)
                _source.PropertyChanged -= OnSourcePropertyChange;
            _source = null;
        }
		protected abstract void UpdateDisplay([NotNull] IPropertyIconPanel display, [NotNull] TSource model);

        protected virtual void OnSourcePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.Has(_fieldName))
                SourceChanged();
        }

        protected void SourceChanged()
        {
            if (source != null && valueDisplay != null)
                UpdateDisplay(valueDisplay, source);
        }
    }
}
