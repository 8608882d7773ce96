/*
 * Shows a prize window with a header title, optional text and a list of prizes, and closes through
 * a continue button. Setup validates its input, writes the title and text to whichever displays
 * exist, and hands the prize list to the data group. The continue callback is added in
 * OnInitialize and removed on dispose, before the button field is released. Each display setter
 * throws once its field already exists, so code can assign a display only while none is held.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    using System;
    using Zalrelor.Sherlock.Game.Model;
    using Zalrelor.Sherlock.Game.Model.Prize;
    using Zalrelor.Sherlock.Game.View.UI.Button;
    using Zalrelor.Sherlock.Game.View.UI.Interaction;
    using Zalrelor.Sherlock.Game.View.UI.Text;
    using Zalrelor.Sherlock.Support.Attribute;
    using Zalrelor.UnityCoreLib.Core.Exception;
    using Zalrelor.UnityCoreLib.Core.Logger;
    using JetBrains.Annotations;
    using UnityEngine;

    public class UIPrizeWindow : UIWindow<object>, IUIPrizeWindow
    {
        /// <summary>
        /// Above this count Setup only logs a warning; the list is still shown in full.
        /// </summary>
        private const int MAX_RECOMMENDED_PRIZE_COUNT = 3;

        [DisposeMode(DisposeModeType.Required)]
        [SerializeField]
        UIWindowHeaderField _headerDisplay;

        [SerializeField]
        UITextMeshProField _textDisplay;
        [SerializeField]
        UIButtonField _continueButton;

        [SerializeField]
        PrizeDataGroupField _prizeDataGroup;
        
        public override SherlockWindow window => SherlockWindow.Prize;

        public IUITextMeshPro textDisplay
        {
            get => _textDisplay?.value;
            set 
            {
                if (_textDisplay == null)
                {
                    _textDisplay = new UITextMeshProField();
                }
                else
                {
                    // A second assignment throws instead of replacing the display that is already
                    // held.
                    throw new InvalidOperationException("Text display already set");
                }

                _textDisplay.value = value;
            }
        }

        public IUIButton continueButton
        {
            get => _continueButton?.value;
            set 
            {
                if (_continueButton == null)
                {
                    _continueButton = new UIButtonField();
                }
                else
                {
                    throw new InvalidOperationException("Continue button already set");
                }

                _continueButton.value = value;
            }
        }

        public IPrizeDataGroup prizeDataGroup
        {
            get => _prizeDataGroup?.value;
            set
            {
                if (_prizeDataGroup == null)
                {
                    _prizeDataGroup = new PrizeDataGroupField();
                }
                else
                {
                    throw new InvalidOperationException("Title display already set");
                }

                _prizeDataGroup.value = value;
            }
        }

        public void Setup(
            [NotNull] IModelList<IPrize> prizeList, 
            [NotNull] string title,
            string text = null)
        {
            // A null or empty list and a null or empty title both throw before anything is shown.
            if (prizeList == null || prizeList.count == 0) throw new ArgumentNullOrEmptyException(nameof(prizeList), prizeList);
            if (string.IsNullOrEmpty(title)) throw new ArgumentNullOrEmptyException(nameof(title), title);

            var prizeCount = prizeList.count;
            // For example, 5 prizes log a warning and all 5 are still passed on.
            if (prizeCount > MAX_RECOMMENDED_PRIZE_COUNT)
            {
                ULog.Warn($"{nameof(UIPrizeWindow)}: prize count ({prizeCount}) exceeds recommended maximum of {MAX_RECOMMENDED_PRIZE_COUNT} elements.");
            }

            var headerDisplay = _headerDisplay?.value;
            if (headerDisplay != null)
            {
                headerDisplay.title = title;
            }

            var textDisplay = this.textDisplay;
            if (textDisplay != null)
            {
                // Null or empty text hides the text display instead of showing a blank line.
                if (string.IsNullOrEmpty(text))
                {
                    textDisplay.SetActive(false);
                }
                else
                {
                    textDisplay.SetActive(true);
                    textDisplay.text = text;
                }
            }

            // Without a prize data group, the validated list is not shown.
            prizeDataGroup?.SetDataProvider(prizeList);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return $"{nameof(UIPrizeWindow)}{{name={name}}}";
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The callback is registered once at initialization rather than in Setup, so repeated
            // Setup calls do not add it again.
            continueButton?.AddTriggerCallback(OnCloseButtonClicked);
        }

        /// <summary>
        /// Closing clears nothing; the next Setup overwrites the title, text and prizes on the
        /// displays that exist.
        /// </summary>
        protected override void DoClearOnClosed() { }

        protected override void DoManagedDispose()
        {
            // The callback is removed first, while the getter can still reach the button through
            // its field.
            continueButton?.RemoveTriggerCallback(OnCloseButtonClicked);

            _headerDisplay?.Dispose();
            _headerDisplay = null;

            _textDisplay?.Dispose();
            _textDisplay = null;

            _continueButton?.Dispose();
            _continueButton = null;

            _prizeDataGroup?.Dispose();
            _prizeDataGroup = null;
        }

    }
}
