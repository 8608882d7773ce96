#pragma warning disable 108 // It is intentional

using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.UI.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Profile
{
    public class UIPlayerStarsPanel : UIModelFieldDisplayPanel<IPlayer>, IUIPlayerStarsPanel
    {
        /// <summary>
        /// This name must match the one carried by the change event, or star changes will not
        /// refresh the text.
        /// </summary>
        public UIPlayerStarsPanel() : base("stars") {}

        protected override void UpdateDisplay(IPropertyIconPanel display, IPlayer model)
        {
            display.text = model.stars.ToString();
        }

        #region Overrides of Object

        public override string ToString() => $"{nameof(UIPlayerStarsPanel)}{{}}";

        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion
    }

    [Serializable]
    public class UIPlayerStarsPanelField : SerializableField<UIPlayerStarsPanel, IUIPlayerStarsPanel> {}
}
