/*
 * Serializable field type holding a UILimitedOfferComponent exposed as IUILimitedOfferComponent.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    [Serializable]
    public class UILimitedOfferComponentField :
        SerializableField<UILimitedOfferComponent, IUILimitedOfferComponent>
    {
    }
}
