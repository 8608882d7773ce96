/*
 * Pairs an inspector-serialized array of Unity objects with an array of the same items typed as an
 * interface, and on Dispose disposes any disposable items held in either array.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;


namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Сериализуемое поле, одновременно позволяет хранить целевой объект (MonoBehaviour),
    /// и ссылку на его интерфейс, который задается отдельным типом-параметром.
    /// 
    /// Используется для возможности доступа к значению как из инспектора (target),
    /// так из код.
    /// </summary>
    [Serializable]
    public class SerializableArrayField<TField, TInterface> : Disposable
        where TField: UnityEngine.Object, TInterface
        where TInterface: class
    {
        public TField[] targets;

        private TInterface[] _values;
        /// <summary>
        /// The getter builds the interface array from targets on first read and caches it, so later
        /// edits to targets are not seen while the cache exists. With targets null it returns null.
        /// </summary>
        public TInterface[] values
        {
            get
            {
                if (_values == null && targets != null)
                {
                    var selfLength = targets.Length;
                    var val = new TInterface[selfLength];

                    for (var i = 0; i < selfLength; i++)
                    {
                        val[i] = targets[i];
                    }
                    _values = val;
                }

                return _values;
            }
            // Setting replaces both arrays. An element that is not a TField becomes null in
            // targets, so only the interface array keeps it. Setting null clears both arrays.
            set
            {
                _values = value;
                if (_values == null)
                {
                    targets = null;
                    return;
                }

                var _valuesLength = _values.Length;
                targets = new TField[_valuesLength];
                for (var i = 0; i < _valuesLength; i++)
                {
                    targets[i] = _values[i] as TField;
                }
            }
        }

        /// <summary>
        /// An object held in both arrays, as happens after the getter copies targets, gets Dispose
        /// called once per array.
        /// </summary>
        protected override void DoManagedDispose()
        {
	        if (_values != null)
	        {
		        for (int i = 0, n = _values.Length; i < n; i++)
		        {
			        var item = _values[i];
			        if (item != null)
			        {
				        (item as IDisposable)?.Dispose();
			        }
		        }
	        }

	        if (targets != null)
	        {
		        for (int i = 0, n = targets.Length; i < n; i++)
		        {
			        (targets[i] as IDisposable)?.Dispose();
		        }
	        }
        }
    }
}
