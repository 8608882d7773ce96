/*
 * Declares a bindable list that is read-only in shape but mutable through its own members. Its
 * count and indexer hide the IReadOnlyList versions, and the indexer adds a setter.
 */
using System.Collections.Generic;

using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    public interface IModelList<TItem> : IReadOnlyList<TItem>, IBindableModel
    {
        new int count { get; }
        new TItem this[int index] { get; set; }

        void SetFrom([NotNull] IEnumerable<TItem> enumerable);
        void Add(TItem model);
        void RemoveAt(int index);
        void Remove(TItem model);
        void Clear();
        bool Contains(TItem model);
    }
}
