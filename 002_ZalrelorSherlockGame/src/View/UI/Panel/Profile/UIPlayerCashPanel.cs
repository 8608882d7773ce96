#pragma warning disable 108 // It is intentional

using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Player;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    public class UIPlayerCashPanel : UIModelFieldDisplayPanel<IPlayer>, IUIPlayerCashPanel
    {
        /// <summary>
        /// This name must match the one carried by the change event, or cash changes will not
        /// refresh the text.
        /// </summary>
        public UIPlayerCashPanel() : base("cash") {}

        protected override void UpdateDisplay(Component.IPropertyIconPanel display, IPlayer model)
        {
            display.text = model.cash.ToString();
        }

        #region Overrides of Object

        public override string ToString() => $"{nameof(UIPlayerCashPanel)}{{}}";

        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion
    }

    [Serializable]
    public class UIPlayerCashPanelField : SerializableField<UIPlayerCashPanel, IUIPlayerCashPanel> {}
}
