/*
 * Serializable field holding a FillCover, which callers reach through IFillCover.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Поле на основе <see cref="FillCover" />.
    /// </summary>
    [Serializable]
    [UsedImplicitly]
    public class FillCoverField : SerializableField<FillCover, IFillCover>
    {
        public FillCoverField()
        {
        }
    }
}
