/*
 * Serializable field for UICover, exposed as IUICover to code that shows, hides or repositions the
 * cover.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Поле на основе <see cref="UICover" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class UICoverField : SerializableField<UICover, IUICover>
    {
        public UICoverField()
        {
        }
    }
}
