/*
 * Tab bar that pairs toggle buttons with content objects by array index, so button i shows or
 * hides content i. Start subscribes to every button and finds the one button already on; it throws
 * if there are two, and turns on the first button when none is on. It also records the selected
 * index. Afterwards each button value change updates the selected index, re-sorts when sorting is
 * enabled, and sets that content's active flag. Buttons and contents can each be assigned once
 * from code.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Control;
using JetBrains.Annotations;
using UnityEngine;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Базовая реализация вкладок.
    /// 
    /// Должен быть добавлен компонент ToggleGroupBehaviour для валидации значений кнопок.
    /// </summary>
    [RequireComponent(typeof(ToggleGroupBehaviour))]
    public class UITabBar : UIComponent, IUITabBar
    {
        #region Private fields

        [SerializeField] private UITabButtonArrayField _buttons;
        [SerializeField] private UITabContentArrayField _contents;
        [SerializeField] private bool _isSortable;

        /// <summary>
        /// Index into buttons. It is 0 until Start or the setter runs, and as a ushort it cannot
        /// exceed 65535.
        /// </summary>
        private ushort _selectedTabIndex;

        #endregion

        #region Public properties

        /// <summary>
        /// Индекс выбранной вкладки.
        /// </summary>
        public ushort selectedTabIndex
        {
            get { return _selectedTabIndex; }
            set
            {
                // Rejects an unset button array and any index at or above the button count. For
                // example, with 3 buttons the value 3 throws, while 2 selects the last tab.
                var bs = this.buttons;
                if (bs == null)
                {
                    throw new InvalidOperationException("You should set buttons first.");
                }

                var count = bs.Length;
                if (count <= value)
                {
                    throw new ArgumentOutOfRangeException(nameof(selectedTabIndex), value,
                        "Selected tab index can't be greater than or equal to buttons count (" + count + ")");
                }

                _selectedTabIndex = value;
                // Only turns the chosen button on. Other buttons are not switched off here.
                this.buttons[this.selectedTabIndex].isOn = true;
            }
        }

        /// <summary>
        /// Возможно ли изменение порядка кнопок.
        /// </summary>
        public bool isSortable
        {
            get { return _isSortable; }
            set { _isSortable = value; }
        }

        [CanBeNull]
        public IUITabButton[] buttons
        {
            get { return _buttons?.values; }
            set
            {
                // Write-once: the first assignment creates the holder, and any later assignment
                // throws, even one with null.
                if (_buttons == null)
                {
                    _buttons = new UITabButtonArrayField();
                }
                else
                {
                    throw new InvalidOperationException("Buttons already set");
                }

                _buttons.values = value;
            }
        }

        [CanBeNull]
        public IUITabContent[] contents
        {
            get { return _contents?.values; }
            set
            {
                // Same write-once rule as buttons: a second assignment throws.
                if (_contents == null)
                {
                    _contents = new UITabContentArrayField();
                }
                else
                {
                    throw new InvalidOperationException("Contents already set");
                }

                _contents.values = value;
            }
        }

        #endregion

        #region Public methods

        public void Start()
        {
            var buttons = this.buttons;
            var contents = this.contents;
            // Does nothing unless both arrays are present.
            if (buttons != null && contents != null)
            {
                var buttonsLength = buttons.Length;
                var contentsLength = contents.Length;

                // Loops to the longer length so surplus buttons or contents are still visited. For
                // example, 3 buttons and 4 contents give 4 passes, the last with no button.
                var count = contentsLength > buttonsLength ? contentsLength : buttonsLength;
                var activeTabIndex = -1;
                for (var i = 0; i < count; i++)
                {
                    var button = i < buttonsLength ? buttons[i] : null;
                    var content = i < contentsLength ? contents[i] : null;

                    var isActive = false;
                    // A content with no matching button only triggers a warning and is hidden,
                    // since isActive stays false.
                    if (button == null)
                    {
                        ULog.Warn("There is excess tabs in " + this);
                    }
                    else
                    {
                        button.AddValueChangedCallback(ButtonActiveDidChange);
                        isActive = button.isOn;

                        if (isActive)
                        {
                            // A second button that is already on aborts Start with an exception,
                            // and later tabs are left unprocessed.
                            if (activeTabIndex != -1)
                            {
                                throw new InvalidOperationException("Only one tab can be active.");
                            }

                            activeTabIndex = i;
                        }
                    }

                    if (content != null)
                        content.SetActive(isActive);
                }

                // When no button was on, the first button is turned on and index 0 is recorded.
                // With zero buttons the index is still set to 0.
                if (activeTabIndex == -1)
                {
                    if (buttonsLength > 0)
                        buttons[0].isOn = true;

                    _selectedTabIndex = 0;
                }
                else
                {
                    _selectedTabIndex = (ushort) activeTabIndex;
                }

                if (_isSortable)
                    SortTabs();
            }
        }

        public override string ToString()
        {
            return $"UITabBar{{name={name}}}";
        }

        protected override void DoManagedDispose()
        {
            _buttons?.Dispose();
            _buttons = null;

            _contents?.Dispose();
            _contents = null;

            _selectedTabIndex = 0;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Value-changed handler for every subscribed button. Toggles that are not tab buttons are
        /// ignored.
        /// </summary>
        private void ButtonActiveDidChange([NotNull] IUIToggle button)
        {
            if (!(button is IUITabButton tavButton))
                return;

            // The button's position becomes the selected index, whether the button turned on or
            // off.
            var tavButtonIndex = Array.IndexOf(buttons, tavButton);

            _selectedTabIndex = (ushort) tavButtonIndex;

            if (_isSortable)
                SortTabs();

            var contentsCount = this.contents.Length;
            // Only a content at the same index is toggled, and it follows the button's new isOn
            // value.
            if (contentsCount > tavButtonIndex)
            {
                this.contents[tavButtonIndex].SetActive(tavButton.isOn);
            }
        }

        /// <summary>
        /// Gives the selected button the highest order index, and the farther another button is
        /// from it the lower its index. For example, with 5 buttons and tab 2 selected, the order
        /// indexes become 0, 1, 4, 1, 0.
        /// </summary>
        private void SortTabs()
        {
            var buttons = this.buttons;
            if (buttons == null)
                return;

            int currentIndex = this._selectedTabIndex;
            var lastOrderIndex = buttons.Length - 1;

            SetButtonIndex(buttons[currentIndex], lastOrderIndex);
            // Индексы вправо (увеличиваются)
            for (currentIndex++; currentIndex <= lastOrderIndex; currentIndex++)
                SetButtonIndex(buttons[currentIndex], (lastOrderIndex - currentIndex));

            currentIndex = this._selectedTabIndex;
            // Индексы влево (уменьшаются)
            for (currentIndex--; currentIndex >= 0; currentIndex--)
                SetButtonIndex(buttons[currentIndex], currentIndex);
        }

        private void SetButtonIndex([NotNull] IUITabButton button, int index)
        {
            button.orderIndex = index;
        }

        #endregion
    }
}
