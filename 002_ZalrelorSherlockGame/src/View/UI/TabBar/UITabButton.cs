/*
 * Tab button toggle that plays a click sound only when a pointer click actually changes its on
 * state. The sound goes through the nearest IUISounds found up the parent hierarchy, looked up on
 * first use and cached, and an error is logged when none exists. The explicit IUIToggle.isOn maps
 * onto the toggle's own isOn.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.UI.Control;
using Zalrelor.Sherlock.Game.View.UI.Sound;
using JetBrains.Annotations;
using UnityEngine.EventSystems;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Кнопка вкладки.
    /// </summary>
    public class UITabButton : UIToggle, IUITabButton
    {
        #region Private fields

        private IUISounds _sounds;

        #endregion

        #region Public methods

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Captures the state before the base handler runs, so a click that leaves the toggle
            // unchanged stays silent.
            var isOn = this.isOn;
            base.OnPointerClick(eventData);
            if (this.isOn != isOn) // Статус изменился
            {
                PlaySound(SoundEffect.ButtonClick);
            }
        }

        public override string ToString()
        {
            return $"UITabButton{{name={name}}}";
        }

        #endregion

        #region Private methods

        private void PlaySound(SoundEffect effect)
        {
            // Cached after the first successful lookup. A failed lookup stores null and is retried
            // on the next sound.
            var soundsParent = _sounds ?? (_sounds = GetComponentInParent<IUISounds>());
            if (soundsParent != null)
            {
                soundsParent.Play(effect);
            }
            else
            {
                ULog.Error(this + ": Can't play sound <" + effect + "> - IUISounds are not found.");
            }
        }
        #endregion
        
        #region explicit API
        
        bool IUIToggle.isOn
        {
            get => isOn;
            set => isOn = value;
        }
        
        #endregion
    }
}
