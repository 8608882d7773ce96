/*
 * Shows a timer's remaining seconds as formatted text on a TextMesh Pro target. Changing the
 * source or calling Update reads valueSeconds and passes it to SetTimerValue. SetTimerValue caches
 * the last value and rewrites the text only when that value differs; replacing the target forces a
 * rewrite. Disposal clears the source first, then releases the target field.
 */
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.View.UI.Timer
{
    public class UICountDownTimer : UIComponent, IUICountDownTimer
    {
        [UnityEngine.SerializeField]
        private UITextMeshProField _targetTextField;

        private ITimerValue _source;

        /// <summary>
        /// Last seconds value handled, where null means no source or no value; it is kept even when
        /// no target exists yet.
        /// </summary>
        private int? _timerValueSeconds;

        public ITimerValue source
        {
            get => _source;
            set
            {
                if (!object.Equals(_source, value))
                {
                    _source = value;

                    Update();
                }
            }
        }

        public IUITextMeshPro targetText
        {
            get => _targetTextField?.value;
            set
            {
                if (_targetTextField == null)
                    _targetTextField = new UITextMeshProField();

                if (_targetTextField.value != value)
                {
                    _targetTextField.value = value;

                    // Forced because the cached seconds may equal the current value while the new
                    // target has never received the text.
                    SetTimerValue(source?.valueSeconds, true);
                }
            }
        }

        public void Update() => SetTimerValue(source?.valueSeconds);

        public override string ToString() => "UICountDownTimer{}";

        protected override void DoManagedDispose()
        {
            // When a source was set, nulling it through the setter runs Update, which blanks the
            // text on the still-attached target before its field is disposed.
            source = null;

            _targetTextField?.Dispose();
            _targetTextField = null;
        }

        private void SetTimerValue(int? seconds, bool force = false)
        {
            if (force || _timerValueSeconds != seconds)
            {
                _timerValueSeconds = seconds;
                var textMeshPro = _targetTextField?.value;
                if (textMeshPro == null) return;

                var text = seconds == null ? string.Empty : FormatterUtil.FormatSeconds(seconds.Value);
                if (textMeshPro.text != text)
                    textMeshPro.text = text;
            }
        }
    }
}
