/*
 * Abstract localized UI element that holds a localization key and asks the shared localization
 * manager to apply it, leaving the actual apply step to subclasses via DoTranslate. Translation
 * runs on Awake and OnEnable when the flag allows, and again every time the key is set. It is
 * skipped silently while no manager instance exists, and logs an error when the key is empty.
 */
using System.Diagnostics;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.View.Component;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Component.Localization
{
    /// <summary>
    /// Представление локализации.
    /// </summary>
    [ExecuteInEditMode]
    public abstract class UILocalization : UIComponent, IUILocalization
    {
        /// <summary>
        /// When true, Awake and OnEnable translate; the editor runs them too, since the class executes in
        /// edit mode.
        /// </summary>
        [SerializeField]
        private bool _translateOnEnabled = true;

        [SerializeField]
        private string _key;

        public string currentKey
        {
            get
            {
                return this._key;
            }
            set
            {
                // Setting the key always retranslates, regardless of translateOnEnabled.
                this._key = value;
                this.Translate();
            }
        }

        public bool translateOnEnabled
        {
            get
            {
                return this._translateOnEnabled;
            }
            set
            {
                this._translateOnEnabled = value;
            }
        }

        /// <summary>
        /// Reads and writes the world rotation of this object's transform.
        /// </summary>
        public Quaternion rotation
        {
            get
            {
                return this.transform.rotation;
            }

            set
            {
                this.transform.rotation = value;
            }
        }

        [CanBeNull]
        private ILocalizationManager localizationManager
        {
            get
            {
                return LocalizationManager.instance;
            }
        }

        public void Translate()
        {
            ILocalizationManager manager = this.localizationManager;
            if (manager == null)
            {
                // With no manager, nothing happens and no error is logged; a later Translate call
                // or re-enable can apply the key.
                return;
            }

            if (!string.IsNullOrEmpty(this.currentKey))
            {
                // DoTranslate is reached only with a non-null manager and a non-empty key.
                this.DoTranslate(manager);
            }
            else
            {
                ULog.Error($"Missing currentKey ({this.name}).");
            }
        }

        /// <summary>
        /// Translation happens in Awake and again in OnEnable, so re-enabling the object refreshes
        /// it.
        /// </summary>
        public virtual void Awake()
        {
            if (this.translateOnEnabled)
            {
                this.Translate();
            }
        }

        public virtual void OnEnable()
        {
            if (this.translateOnEnabled)
            {
                this.Translate();
            }
        }

        public override string ToString()
        {
            // Example: a UILocalizationText on an object named Title gives
            // "UILocalizationText{name=Title}".
            return $"{this.GetType().Name}" + "{" + $"name={this.name}" + "}";
        }

        [Conditional("DEBUG")]
        protected void ExtTrace(string message)
        {
        }

        protected abstract void DoTranslate([NotNull] ILocalizationManager manager);
    }
}
