/*
 * Serializable array of UITabButton components exposed as IUITabButton, used by UITabBar.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.TabBar
{
    [Serializable]
    public class UITabButtonArrayField : SerializableArrayField<UITabButton, IUITabButton>
    {
    }
}
