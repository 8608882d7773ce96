/*
 * Sets the font size of the sibling UITextMeshPro from the text's character count, using a list of
 * symbolsCount/textSize thresholds. Awake and SetList validate and normalize the list. A
 * zero-count entry with a positive size is removed and becomes the default size, duplicate counts
 * are rejected, and the remaining entries are sorted ascending. GetSizeByCount takes the size of
 * the last threshold not above the text length, or the default when the text is shorter than every
 * threshold. Size is recomputed only on Awake and when the list or default size is set, not when
 * the text changes.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using UnityCoreLib = Zalrelor.UnityCoreLib.Core;
using ULog = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [RequireComponent(typeof(UITextMeshPro))]
    [ExecuteInEditMode] // для корректной работы в редакторе
    public class TextSizeFitter : DisposableEntityBehaviour, ITextSizeFitter
    {
        #region Private fields

        /// <summary>
        /// Found in Awake. Until then, size updates do nothing.
        /// </summary>
        private UITextMeshPro _target;
        [SerializeField] private List<TextSizeSetup> _lenToSize;
        /// <summary>
        /// Used when no threshold applies. A zero-count entry replaces it during validation.
        /// </summary>
        [SerializeField] private int _defaultSize = 36;

        #endregion

        #region Public properties

        public int defaultSize
        {
            get { return _defaultSize; }
            // Setting it reapplies the size at once.
            set
            {
                _defaultSize = value;
                ValidateSize();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Установить новый набор для установки размера в зависимости от длины 
        /// и обновить размер текста.
        /// </summary>
        /// <param name="setupList">Список настроек.</param>
        /// <exception cref="ArgumentNullException">Аргумент равен null.</exception>
        /// <exception cref="ArgumentException">Вторая настройка для одного и того же кол-во символов.</exception>
        public void SetList([NotNull] List<TextSizeSetup> setupList)
        {
            // Validation edits the passed list in place (removal and sorting) before storing it.
            // On duplicates it throws, and _lenToSize and the default size keep their old values,
            // though zero-count entries may already have been removed from the passed list.
            if (setupList == null)
                throw new ArgumentNullException("setupList");

            if (!ValidateList(setupList))
                throw new ArgumentException("Duplicate values of symbols count in text size fitter setup.", "setupList");

            _lenToSize = setupList;
            ValidateSize();
        }

        public override string ToString()
        {
            return $"TextSizeFitter{{name={name}}}";
        }

        #endregion

        #region Private methods

        protected override void DoManagedDispose()
        {
            _target = null;
        }

        private void Awake()
        {
            _target = GetComponent<UITextMeshPro>();
            // The result is ignored here. A duplicate only logs an error, and the list stays
            // unsorted because validation returns before sorting.
            ValidateList(_lenToSize);
            ValidateSize();
        }

        private void ValidateSize()
        {
            // Null text leaves the font size untouched.
            if (_target != null && _target.text != null)
            {
                _target.fontSize = GetSizeByCount(_target.text.Length);
            }
        }

        /// <summary>
        /// Провалидировать список и нормализовать его.
        /// </summary>
        /// <param name="list">Список для проверки.</param>
        /// <returns>True, если список валиден, иначе - false.</returns>
        private bool ValidateList(List<TextSizeSetup> list)
        {
            if (list != null)
            {
                var count = list.Count;
                if (count > 0)
                {
                    // Works on a local copy, so the default changes only when validation reaches
                    // the end.
                    var defaultSize = _defaultSize;
                    var existedSetups = new HashSet<int>();
                    for (var i = 0; i < count; i++)
                    {
                        var setup = list[i];
                        // A count of 0 with a positive size sets the default. For example, {0, 40}
                        // makes 40 the default and is removed from the list.
                        if (setup.symbolsCount == 0 && setup.textSize > 0)
                        {
                            defaultSize = setup.textSize;

                            // Удалить и не продолжать
                            list.Remove(setup);
                            // Steps back so the element that shifted into slot i is checked next.
                            i--;
                            count--;
                            continue;
                        }

                        // Zero-count entries with a non-positive size stay in the list but are not
                        // checked for duplicates.
                        if (setup.symbolsCount > 0)
                        {
                            var notExistedYet = existedSetups.Add(setup.symbolsCount);
                            if (!notExistedYet)
                            {
                                ULog.Error("Duplicate values of symbols count in text size fitter setup.");
                                return false;
                            }
                        }
                    }

                    // Сортировка
                    list.Sort((s1, s2) => s1.symbolsCount.CompareTo(s2.symbolsCount));
                    _defaultSize = defaultSize;
                }
            }

            return true;
        }

        [Pure]
        private int GetSizeByCount(int count)
        {
            // Relies on ascending order. For example, with thresholds 10→30 and 20→24 and default
            // 36, a text of 5 characters gives 36, 15 gives 30, and 25 gives 24.
            var computedSize = _defaultSize;
            if (_lenToSize != null)
            {
                var setupsCount = _lenToSize.Count;
                if (setupsCount > 0)
                {
                    for (var i = 0; i < setupsCount; i++)
                    {
                        var setup = _lenToSize[i];
                        // Stops at the first threshold above the length. A length equal to a
                        // threshold uses that threshold's size.
                        if (count < setup.symbolsCount)
                            break;
                        
                        computedSize = setup.textSize;
                    }
                }
            }

            return computedSize;
        }

        #endregion
    }
}
