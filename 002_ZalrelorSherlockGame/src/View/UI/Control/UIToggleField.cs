/*
 * Serializable field holding a UIToggle, which code works with through the IUIToggle interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Поле на основе <see cref="UIToggle" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class UIToggleField : SerializableField<UIToggle, IUIToggle>
    {
        public UIToggleField()
        {
        }
    }
}
