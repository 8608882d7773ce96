using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// A list of models. Every change of the contents is reported with a null property name, and
    /// the items are disposed together with the list.
    /// </summary>
    public class ModelList<TItem> : Model, IModelList<TItem>
    {
        private List<TItem> _items;

        public ModelList()
        {
            _items = new List<TItem>();
        }

        /// <summary>
        /// The sequence must not be null; its items are copied.
        /// </summary>
        public ModelList([NotNull] IEnumerable<TItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            _items = new List<TItem>(items);
        }

        public int count => _items.Count;

        int IReadOnlyCollection<TItem>.Count => _items.Count;

        public TItem this[int index]
        {
            get => _items[index];
            set
            {
                _items[index] = value;
                RaiseAllPropertiesChanged();
            }
        }

        public void SetFrom(IEnumerable<TItem> enumerable)
        {
            if (enumerable == null)
            {
                throw new ArgumentNullException(nameof(enumerable));
            }

            // Copied first, so the list itself may be passed in.
            var items = new List<TItem>(enumerable);
            _items.Clear();
            _items.AddRange(items);
            DidSetFrom();
        }

        public void Add(TItem model)
        {
            _items.Add(model);
            RaiseAllPropertiesChanged();
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
            RaiseAllPropertiesChanged();
        }

        public void Remove(TItem model)
        {
            if (_items.Remove(model))
            {
                RaiseAllPropertiesChanged();
            }
        }

        public void Clear()
        {
            _items.Clear();
            DidClear();
        }

        public bool Contains(TItem model) => _items.Contains(model);

        public IEnumerator<TItem> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => "ModelList<" + typeof(TItem).Name + ">{count=" + count + "}";

        /// <summary>
        /// Called after SetFrom has replaced the contents.
        /// </summary>
        protected virtual void DidSetFrom()
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Called after Clear has emptied the list.
        /// </summary>
        protected virtual void DidClear()
        {
            RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Disposes every disposable item and empties the list.
        /// </summary>
        protected override void DoManagedDispose()
        {
            for (int i = 0, n = _items.Count; i < n; i++)
            {
                (_items[i] as IDisposable)?.Dispose();
            }

            _items.Clear();
        }
    }
}
