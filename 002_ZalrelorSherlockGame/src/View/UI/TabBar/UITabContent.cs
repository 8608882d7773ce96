/*
 * Tab content component, paired by index with a tab button in UITabBar, plus a serializable array
 * holder for it. The component adds nothing beyond a fixed ToString and an empty dispose step.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    /// <summary>
    /// Контент вкладки.
    /// </summary>
    public class UITabContent : UIComponent, IUITabContent
    {
        #region Public methods

        public override string ToString()
        {
            return $"UITabContent{{}}";
        }

        /// <summary>
        /// Has no state of its own to release and does not call the base method.
        /// </summary>
        protected override void DoManagedDispose()
        {
        }

        #endregion
    }

    /// <summary>
    /// Контент вкладки.
    /// </summary>
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class UITabContentArrayField : SerializableArrayField<UITabContent, IUITabContent>
    {
    }
}
