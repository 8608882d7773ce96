/*
 * Binds SerializableField to PropertyIconPanel as the component type and IPropertyIconPanel as the
 * interface that panel users work through.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Поле на основе <see cref="PropertyIconPanel" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class PropertyIconPanelField : SerializableField<PropertyIconPanel, IPropertyIconPanel>
    {
        public PropertyIconPanelField()
        {
        }
    }
}
