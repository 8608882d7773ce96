/*
 * Binds SerializableField to UIInfinityCounter, exposed through IUIInfinityCounter, as
 * PropertyIconPanel uses for its icon counter.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Поле на основе <see cref="UIInfinityCounter" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class UIInfinityCounterField : SerializableField<UIInfinityCounter, IUIInfinityCounter>
    {
        public UIInfinityCounterField()
        {
        }
    }
}
