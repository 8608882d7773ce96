using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// A model with a typed parent. Reports property changes to its subscribers, which are
    /// dropped when the model is disposed.
    /// </summary>
    public abstract class Model<TParent> : Disposable, IBindableModel<TParent> where TParent : IModel
    {
        private TParent _parent;

        protected Model()
        {
        }

        /// <summary>
        /// The parent must not be null.
        /// </summary>
        protected Model([NotNull] TParent parent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }

            _parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The parent is not owned: disposing the model leaves it alone.
        /// </summary>
        public TParent parent
        {
            get => _parent;
            set => _parent = value;
        }

        /// <summary>
        /// A parent of another type than TParent throws.
        /// </summary>
        IModel IModel.parent
        {
            get => _parent;
            set => _parent = (TParent) value;
        }

        /// <summary>
        /// Notifies subscribers that the named property has changed.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Notifies subscribers with a null property name, which stands for every property.
        /// </summary>
        protected void RaiseAllPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }

        /// <summary>
        /// Stores the value and notifies subscribers only when it differs from the current one.
        /// Returns whether it changed.
        /// </summary>
        protected bool SetProperty<TValue>(ref TValue field, TValue value,
            [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<TValue>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// The items listed one by one when intLog is set, otherwise only their type and count,
        /// e.g. "ICharacter[3]". A null sequence gives "null".
        /// </summary>
        protected static string EnumerableToString<TItem>([CanBeNull] IEnumerable<TItem> enumerable, bool intLog = true)
        {
            if (enumerable == null)
            {
                return "null";
            }

            if (intLog)
            {
                return "[" + string.Join(", ", enumerable) + "]";
            }

            var count = 0;
            foreach (var unused in enumerable)
            {
                count++;
            }

            return typeof(TItem).Name + "[" + count + "]";
        }

        /// <summary>
        /// For a call on a model whose parts are already released by Dispose.
        /// </summary>
        protected Exception CreateObjectDisposedException()
        {
            return new ObjectDisposedException(GetType().FullName);
        }

        /// <summary>
        /// Subscribers are released first, so nothing hears of changes made while disposing.
        /// </summary>
        protected override void WillDispose()
        {
            PropertyChanged = null;
            base.WillDispose();
        }
    }
}
